// Stand-in for Unity's uGUI (UnityEngine.UI): Button holds its onClick event and Text its text; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
