// Stand-in of the Unity engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) for running the game's scripts outside Unity.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }

	/// <summary>Listeners called in the order added.</summary>
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	/// <summary>The current selection and whether the pointer is over UI (set by the host as pointerOverUI).</summary>
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>Stand-in: true while the host's pointer is on a UI element.</summary>
		public bool pointerOverUI;
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		public bool IsPointerOverGameObject() { return pointerOverUI; }
		internal override void Live(bool on)
		{
			if (on && current == null) current = this;
			else if (!on && current == this) current = null;
		}
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	/// <summary>A drawn UI element: a colour.</summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		Sprite _override;
		float _fill = 1f;
		public Sprite sprite;
		public Sprite overrideSprite { get { return _override != null ? _override : sprite; } set { _override = value; } }
		public float fillAmount { get { return _fill; } set { _fill = Mathf.Clamp01(value); } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	/// <summary>Base of controls: interactable unless an enabled CanvasGroup on it or a parent forbids it.</summary>
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } }

		public bool IsInteractable()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
					if (g.enabled && !g.interactable) return false;
			return interactable;
		}

		internal bool Click(Action action)
		{
			if (!gameObject.activeInHierarchy || !enabled || !IsInteractable()) return false;
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>Stand-in: a click by the host; returns whether it fired.</summary>
		public bool Press() { return Click(onClick.Invoke); }
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool _on;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public bool isOn { get { return _on; } set { if (_on == value) return; _on = value; onValueChanged.Invoke(value); } }
		/// <summary>Stand-in: a click by the host (flips isOn); returns whether it fired.</summary>
		public bool Press() { return Click(() => isOn = !isOn); }
	}

	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float> { }
		float _value;
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float value
		{
			get { return _value; }
			set
			{
				value = Mathf.Clamp01(value);
				if (_value == value) return;
				_value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	/// <summary>Holds its horizontal scrollbar; the scrollbar's value is the horizontal position.</summary>
	public class ScrollRect : UIBehaviour
	{
		public Scrollbar horizontalScrollbar;
	}

	public class Shadow : UIBehaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Mask : UIBehaviour { }
}
