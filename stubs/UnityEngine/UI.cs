// Stands in for UnityEngine.Events (UnityEvent, UnityAction), UnityEngine.UI (Text, Image, Button, Toggle, InputField,
// Scrollbar, Mask) and UnityEngine.Canvas. They hold their values and draw nothing; Button.Press, Toggle.isOn and
// InputField.text raise their events as a click or an edit would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		public abstract void RemoveAllListeners();
		public abstract int GetListenerCount();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) => calls.Add(a);
		public void RemoveListener(UnityAction a) => calls.Remove(a);
		public override void RemoveAllListeners() => calls.Clear();
		public override int GetListenerCount() => calls.Count;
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
		public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
		public override void RemoveAllListeners() => calls.Clear();
		public override int GetListenerCount() => calls.Count;
		public void Invoke(T0 arg)
		{
			foreach (var c in calls.ToArray())
				try { c(arg); } catch (Exception ex) { Engine.LogException(ex); }
		}
	}
}

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public float planeDistance = 100, scaleFactor = 1;
		public int sortingOrder;
		public Camera worldCamera;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite, overrideSprite;
		public Type type;
		public float fillAmount = 1;
		public bool preserveAspect;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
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
		public Graphic graphic;
		bool m_isOn = true;
		public bool isOn
		{
			get => m_isOn;
			set
			{
				if (m_isOn == value) return;
				m_isOn = value;
				if (graphic != null) graphic.enabled = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public Text textComponent;
		public Graphic placeholder;
		public int characterLimit;
		string m_text = "";
		public string text
		{
			get => m_text;
			set
			{
				value ??= "";
				if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
				if (m_text == value) return;
				m_text = value;
				if (textComponent != null) textComponent.text = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		public ScrollEvent onValueChanged = new ScrollEvent();
		float m_value;
		public float size = 0.2f;
		public float value { get => m_value; set { value = Mathf.Clamp01(value); if (m_value == value) return; m_value = value; onValueChanged.Invoke(value); } }
	}

	[RequireComponent(typeof(RectTransform))]
	public class Mask : Behaviour
	{
		public bool showMaskGraphic = true;
	}
}
