// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.EventSystems): Button holds its onClick event and Text its text; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Selectable : EventSystems.UIBehaviour { }

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public abstract class Graphic : EventSystems.UIBehaviour { }

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}
}
