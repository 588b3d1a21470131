// Stand-in for UnityEngine.Component and Behaviour: the parts of a GameObject, and their enabled switch.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Alive;

		// A part that is not a script comes alive each time its object becomes active in the scene.
		internal virtual void OnAlive() { }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			// Destroying a Transform here destroys its whole object; Unity refuses to destroy a
			// Transform, logs an error and keeps the object.
			if (this is Transform) { m_GameObject.DestroyNow(); return; }
			var mb = this as MonoBehaviour;
			if (mb != null) {
				if (mb.m_EnableCalled) Engine.CallDisable(mb);
				Engine.CallDestroy(mb);
			}
			m_Destroyed = true;
			m_GameObject.m_Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.m_Awoken && gameObject.activeInHierarchy) {
					if (value) Engine.CallEnable(mb); else Engine.CallDisable(mb);
				}
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute { }
}
