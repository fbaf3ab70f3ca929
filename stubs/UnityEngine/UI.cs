// Stands in for UnityEngine.Events (UnityEvent, UnityAction), UnityEngine.UI (Text, Image, Button, Toggle, InputField,
// Scrollbar, Mask) and UnityEngine.Canvas. They hold their values and draw nothing; Button.Press and Toggle.isOn
// raise their events as a click would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		public abstract void RemoveAllListeners();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) => calls.Add(a);
		public override void RemoveAllListeners() => calls.Clear();
		public void Invoke()
		{
			foreach (var c in calls.ToArray())
				try { c(); } catch (Exception ex) { Engine.LogException(ex); }
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) => calls.Add(a);
		public override void RemoveAllListeners() => calls.Clear();
		public void Invoke(T0 arg)
		{
			foreach (var c in calls.ToArray())
				try { c(arg); } catch (Exception ex) { Engine.LogException(ex); }
		}
	}
}

namespace UnityEngine
{

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public float planeDistance = 100, scaleFactor = 1;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public bool IsInteractable() => interactable && isActiveAndEnabled;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		// What a click does (the start's "click NAME").
		public void Press() { if (IsInteractable()) onClick.Invoke(); }
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_isOn = true;
		public bool isOn
		{
			get => m_isOn;
			set
			{
				if (m_isOn == value) return;
				m_isOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class InputField : Selectable
	{
		/// <summary>
		/// Setting the text raises no event here, where Unity's InputField sends onValueChanged.
		/// </summary>
		public string text = "";
	}

	public class Scrollbar : Selectable
	{
		/// <summary>
		/// A plain field here, neither clamped nor raising an event, where Unity keeps the value
		/// between 0 and 1 and sends onValueChanged.
		/// </summary>
		public float value;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Mask : Behaviour
	{
		public bool showMaskGraphic = true;
	}
}
