// Stand-in for Unity's UI and event system: the components keep their values; the host prints
// the texts and calls the buttons' handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A UI object's rectangle (a plain component here).</summary>
	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : Behaviour
	{
		public Vector2 velocity;
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize;
		public Vector2 spacing;
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
