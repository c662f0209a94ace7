// Stand-in for the Unity engine (not Unity itself): UI images, texts and buttons, and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		string value = "";

		public int fontSize = 14;

		// A new text is shown to the player, so it is printed.
		public string text
		{
			get { return value; }
			set
			{
				if (this.value == value) return;
				this.value = value;
				if (Engine.Live(gameObject)) Engine.Show(gameObject, "\"" + value + "\"");
			}
		}
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public bool interactable = true;

		[NonSerialized]
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// A player's press: it reaches the listeners only on a shown, enabled, interactable button.
		public void Press()
		{
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}
}
