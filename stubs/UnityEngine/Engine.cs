// The frame loop of the Unity engine stand-in: life-cycle calls by reflection, coroutines, Invoke,
// deferred Destroy and scene loads. The host and the tests drive it with RunFrames/RunSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// One frame's length in unscaled seconds.
		public static float Step = 1f / 60f;
		// Raised once a frame after every Update, for stand-ins that are not components.
		public static event Action Ticked;
		// Every exception a script threw inside the frame loop (Unity logs them and goes on).
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested { get; internal set; }

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static float s_FixedTime;
		internal static AsyncOperation s_Loading;
		internal static string s_LoadingName;

		public static void RunSeconds(float seconds)
		{
			RunFrames(Mathf.Max(1, Mathf.CeilToInt(seconds / Step - 0.001f)));
		}

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
		}

		static void RunFrame()
		{
			Time.BeginFrame(Step);
			Input.NewFrame();
			AdvanceSceneLoad();
			for (int pass = 0; pass < 10; pass++) {
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (!mb.m_Started && mb.m_Awoken && !mb.m_Destroyed && mb.isActiveAndEnabled) {
						mb.m_Started = true;
						any = true;
						Call(mb, "Start");
					}
				if (!any) break;
			}
			s_FixedTime += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && s_FixedTime >= Time.fixedDeltaTime) {
				s_FixedTime -= Time.fixedDeltaTime;
				Time.s_InFixedUpdate = true;
				CallAll("FixedUpdate");
				Time.s_InFixedUpdate = false;
			}
			CallAll("Update");
			foreach (Invocation inv in Invokes.ToArray()) {
				if (inv.owner.m_Destroyed) { Invokes.Remove(inv); continue; }
				if (Time.time < inv.due) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else Invokes.Remove(inv);
				Send(inv.owner, inv.method);
			}
			RunCoroutines(false);
			if (Ticked != null) Ticked();
			CallAll("LateUpdate");
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
				if (Time.time >= d.Value) { s_Destroys.Remove(d); Object.DestroyImmediate(d.Key); }
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
			Coroutines.RemoveAll(co => co.m_Done);
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Call(mb, method);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in Coroutines.ToArray()) {
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
				if (co.WaitsForEndOfFrame == endOfFrame && co.Ready) co.Resume();
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void Register(GameObject go)
		{
			if (!s_Objects.Contains(go)) s_Objects.Add(go);
			foreach (Component c in go.m_Components)
				if (c is MonoBehaviour) Register((MonoBehaviour)c);
		}

		internal static void Register(MonoBehaviour mb)
		{
			if (!s_Behaviours.Contains(mb)) s_Behaviours.Add(mb);
		}

		internal static void Unregister(GameObject go) { s_Objects.Remove(go); }

		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.ToArray(); }

		// The object and its children became active in the hierarchy: Awake (once) and OnEnable.
		internal static void Activate(GameObject root)
		{
			foreach (GameObject go in GameObject.Descendants(root))
				foreach (Component c in go.m_Components.ToArray()) {
					var mb = c as MonoBehaviour;
					if (mb == null && !c.m_Alive && !c.m_Destroyed && go.activeInHierarchy) { c.m_Alive = true; c.OnAlive(); }
					if (mb == null || mb.m_Destroyed || !go.activeInHierarchy) continue;
					if (!mb.m_Awoken) Awaken(mb);
					else if (mb.m_Enabled && !mb.m_EnableCalled) CallEnable(mb);
				}
		}

		internal static void Deactivate(GameObject root)
		{
			foreach (GameObject go in GameObject.Descendants(root))
				foreach (Component c in go.m_Components.ToArray()) {
					var mb = c as MonoBehaviour;
					if (go.activeInHierarchy) continue;
					if (mb == null) { c.m_Alive = false; continue; }
					CallDisable(mb);
					mb.StopAllCoroutines();
				}
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.m_Awoken) return;
			mb.m_Awoken = true;
			Call(mb, "Awake");
			if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) CallEnable(mb);
		}

		internal static void CallEnable(MonoBehaviour mb)
		{
			if (mb.m_EnableCalled) return;
			mb.m_EnableCalled = true;
			Call(mb, "OnEnable");
		}

		internal static void CallDisable(MonoBehaviour mb)
		{
			if (!mb.m_EnableCalled) return;
			mb.m_EnableCalled = false;
			Call(mb, "OnDisable");
		}

		internal static void CallDestroy(MonoBehaviour mb)
		{
			if (!mb.m_Awoken || mb.m_DestroyCalled) return;
			mb.m_DestroyCalled = true;
			Call(mb, "OnDestroy");
		}

		// A life-cycle method: declared on the script or a base script, any access, no parameters.
		static void Call(MonoBehaviour mb, string method)
		{
			string key = mb.GetType().FullName + "." + method;
			MethodInfo m;
			if (!s_Methods.TryGetValue(key, out m)) {
				m = FindMethod(mb.GetType(), method, null);
				if (m != null && m.GetParameters().Length != 0) m = null;
				s_Methods[key] = m;
			}
			if (m != null) Invoke(mb, m, null);
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try {
				object r = m.Invoke(mb, args);
				if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethod) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
					if (ps.Length == 0 && best == null) best = m;
				}
			return best;
		}

		// SendMessage: the named method on every script of an active object; true when one had it.
		internal static bool Send(GameObject go, string method, object value)
		{
			bool found = false;
			if (!go.activeInHierarchy) return false;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) found |= Send((MonoBehaviour)c, method, value);
			return found;
		}

		static bool Send(MonoBehaviour mb, string method, object value = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, value);
			if (m == null) return false;
			Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}

		static void AdvanceSceneLoad()
		{
			AsyncOperation op = s_Loading;
			if (op == null) return;
			if (op.m_Progress < 0.9f) { op.m_Progress = Mathf.Min(0.9f, op.m_Progress + 0.3f); return; }
			if (!op.allowSceneActivation) return;
			s_Loading = null;
			foreach (GameObject go in SceneObjects())
				if (go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) Object.DestroyImmediate(go);
			Application.s_LoadedLevelName = s_LoadingName;
			Time.s_LevelLoadTime = Time.time;
			op.m_Progress = 1f;
			op.m_IsDone = true;
		}

		// A new start of the player (for tests): every object gone, time and timers back to the start,
		// PlayerPrefs to be read again from the file.
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (go.transform.m_Parent == null) Object.DestroyImmediate(go);
			s_Objects.Clear();
			s_Behaviours.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			s_Destroys.Clear();
			Exceptions.Clear();
			s_Loading = null;
			QuitRequested = false;
			Application.s_LoadedLevelName = "";
			Time.Reset();
			PlayerPrefs.Reload();
		}

		// The player quits: OnApplicationQuit to every script, and PlayerPrefs written to disk.
		internal static void Quit()
		{
			if (QuitRequested) return;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed) Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
			QuitRequested = true;
		}
	}
}
