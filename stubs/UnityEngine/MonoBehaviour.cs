// Stand-in for UnityEngine.MonoBehaviour: life-cycle state, coroutines and Invoke (run by Engine's frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_EnableCalled, m_DestroyCalled;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Engine.Coroutines.Add(co);
			co.Resume();
			return co;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
			// As in Unity, an argument given for a method that takes none starts nothing.
			if (m == null || value != null && m.GetParameters().Length == 0) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			Coroutine co = StartCoroutine(routine);
			if (co != null) co.m_MethodName = methodName;
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Engine.Coroutines) if (co.m_Owner == this && co.m_Routine == routine) co.m_Done = true;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Engine.Coroutines) if (co.m_Owner == this && co.m_MethodName == methodName) co.m_Done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.Coroutines) if (co.m_Owner == this) co.m_Done = true;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		/// <summary>
		/// Invoke comes through here with a rate of -1. This stub accepts any repeat rate, while
		/// Unity's InvokeRepeating throws when the rate is 0.00001 or less.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.Invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.Invokes.Exists(i => i.owner == (object)this && i.method == methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		float m_WakeTime;
		int m_WakeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_Stack.Push(routine);
		}

		internal bool WaitsForEndOfFrame { get { return m_Wait is WaitForEndOfFrame; } }

		internal bool Ready
		{
			get {
				if (m_Wait == null) return Time.frameCount >= m_WakeFrame;
				if (m_Wait is WaitForSeconds) return Time.time >= m_WakeTime;
				if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
				if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
				if (m_Wait is WWW) return ((WWW)m_Wait).isDone;
				return true;
			}
		}

		internal void Resume()
		{
			m_Wait = null;
			try {
				while (!m_Done && m_Stack.Count > 0) {
					IEnumerator top = m_Stack.Peek();
					if (!top.MoveNext()) { m_Stack.Pop(); continue; }
					object cur = top.Current;
					if (cur is IEnumerator) { m_Stack.Push((IEnumerator)cur); continue; }
					m_Wait = cur is YieldInstruction || cur is WWW ? cur : null;
					m_WakeFrame = Time.frameCount + 1;
					if (cur is WaitForSeconds) m_WakeTime = Time.time + ((WaitForSeconds)cur).m_Seconds;
					return;
				}
			} catch (Exception e) {
				Debug.LogException(e);
			}
			m_Done = true;
		}
	}
}
