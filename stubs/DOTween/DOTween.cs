// Stand-in for DOTween (DG.Tweening): the transform shortcuts tween over their duration on the frame loop (Engine.Ticked, scaled time).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum AxisConstraint { None = 0, Y = 4 }
	public enum Ease { Linear = 1, OutQuad = 6, OutBounce = 30 }
	public enum LoopType { Restart = 0 }
	public enum PathMode { Full3D = 1 }
	public enum PathType { Linear = 0 }
	public enum RotateMode { Fast = 0 }

	public abstract class Tween
	{
		static readonly List<Tween> active = new List<Tween>();

		internal Transform target;
		internal float duration, delay, elapsed;
		internal int loops = 1, completedLoops;
		internal Ease ease = Ease.OutQuad;
		internal AnimationCurve curve;
		internal TweenCallback onComplete, onStepComplete;
		internal bool killed;
		// Called once the delay is over: takes the start value and gives what sets the value at a point of the way (0..1).
		internal Func<Action<float>> startup;
		Action<float> apply;

		static Tween() { Engine.Ticked += TickAll; }

		internal Tween Run(Transform t, float d, Func<Action<float>> s)
		{
			target = t; duration = d; startup = s;
			active.Add(this);
			return this;
		}

		static void TickAll()
		{
			foreach (Tween t in active.ToArray()) t.Tick(Time.deltaTime);
			active.RemoveAll(t => t.killed);
		}

		void Tick(float dt)
		{
			if (killed) return;
			if (target == null) { killed = true; return; }
			if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
			if (apply == null) apply = startup();
			elapsed += dt;
			if (elapsed < duration) { apply(Eased(elapsed / duration)); return; }
			apply(Eased(1f));
			completedLoops++;
			if (onStepComplete != null) onStepComplete();
			if (loops >= 0 && completedLoops >= loops) { killed = true; if (onComplete != null) onComplete(); return; }
			if (duration <= 0f) { elapsed = 0f; return; }
			elapsed %= duration;
			apply(Eased(elapsed / duration));
		}

		float Eased(float t)
		{
			if (curve != null) return curve.Evaluate(t);
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutBounce:
					if (t < 1f / 2.75f) return 7.5625f * t * t;
					if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
				default: return -t * (t - 2f);
			}
		}

		internal void Kill(bool complete)
		{
			if (killed) return;
			killed = true;
			if (!complete || target == null) return;
			if (apply == null) apply = startup();
			apply(Eased(1f));
			if (onComplete != null) onComplete();
		}
	}

	public abstract class Tweener : Tween { }

	sealed class TransformTweener : Tweener { }

	public static class ShortcutExtensions
	{
		// A tween of some axes of a vector (x, y, z picked by mask), read and written through get and set.
		static Tweener To(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool x, bool y, bool z)
		{
			return (Tweener)new TransformTweener().Run(t, duration, () =>
			{
				Vector3 start = get();
				return f =>
				{
					Vector3 v = get();
					if (x) v.x = start.x + (end.x - start.x) * f;
					if (y) v.y = start.y + (end.y - start.y) * f;
					if (z) v.z = start.z + (end.z - start.z) * f;
					set(v);
				};
			});
		}

		// Turns the world rotation to the end angles by the shortest way round on each axis.
		static Tweener RotateTo(Transform t, Func<Vector3> end, float duration)
		{
			return (Tweener)new TransformTweener().Run(t, duration, () =>
			{
				Vector3 start = t.rotation.eulerAngles, e = end();
				Vector3 d = new Vector3(Delta(start.x, e.x), Delta(start.y, e.y), Delta(start.z, e.z));
				return f => t.rotation = Quaternion.Euler(start + d * f);
			});
		}

		static float Delta(float a, float b) { return Mathf.Repeat(b - a + 180f, 360f) - 180f; }

		/// <summary>
		/// snapping is ignored in this stub, as in the other move shortcuts; in DOTween, true
		/// rounds the tweened values to whole numbers.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.position, v => target.position = v, endValue, duration, true, true, true);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.position, v => target.position = v, new Vector3(0f, endValue, 0f), duration, false, true, false);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, 0f, 0f), duration, true, false, false);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, () => target.localPosition, v => target.localPosition = v, new Vector3(0f, endValue, 0f), duration, false, true, false);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, true, true, true);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, 0f, 0f), duration, true, false, false);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return RotateTo(target, () => endValue, duration);
		}

		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
		{
			return RotateTo(target, () =>
			{
				Vector3 dir = towards - target.position;
				if (axisConstraint == AxisConstraint.Y) dir.y = 0f;
				return Quaternion.LookRotation(dir, up ?? Vector3.up).eulerAngles;
			}, duration);
		}

		// A linear path: from where the transform is through each waypoint, at an even speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// resolution and gizmoColor are ignored in this stub; in DOTween gizmoColor sets the
			// colour the editor draws the path in.
			return (Tweener)new TransformTweener().Run(target, duration, () =>
			{
				List<Vector3> pts = new List<Vector3> { target.position };
				pts.AddRange(path);
				float total = 0f;
				for (int i = 1; i < pts.Count; i++) total += Vector3.Distance(pts[i - 1], pts[i]);
				return f =>
				{
					float left = f * total;
					for (int i = 1; i < pts.Count; i++)
					{
						float len = Vector3.Distance(pts[i - 1], pts[i]);
						if (left <= len || i == pts.Count - 1) { target.position = Vector3.Lerp(pts[i - 1], pts[i], len > 0f ? left / len : 1f); return; }
						left -= len;
					}
				};
			});
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

		// As in DOTween, 0 loops means 1 and -1 loops for ever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }

		public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false) { if (t != null) t.Kill(complete); }
	}
}
