// Stand-in for Unity's UI, EventSystems and Events (not Unity's code): plain components that keep
// what the scripts set, UnityEvent listeners, and a pointer that is "over UI" when it is over an
// active Image in an enabled Canvas.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();

		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		static EventSystem instance = new EventSystem();
		public static EventSystem current { get { return instance; } set { instance = value; } }

		public bool IsPointerOverGameObject(int pointerId)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if (t.fingerId != pointerId) continue;
				foreach (Image image in Engine.ActiveComponents<Image>())
				{
					Canvas canvas = image.enabled ? image.gameObject.GetComponentInParent<Canvas>() : null;
					if (canvas != null && canvas.enabled && RectTransformUtility.RectangleContainsScreenPoint(image.rectTransform, t.position)) return true;
				}
			}
			return false;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}
