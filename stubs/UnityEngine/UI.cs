// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.Events) and immediate-mode GUI: components
// that keep their state, events that the host fires when a person clicks, toggles or types, GUI.Button
// answering true once after the host's `gui LABEL`, and GUI.HorizontalSlider taking the host's `slide N VALUE`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		/// <summary>Listeners set in the scene: a target object, a method name and its fixed arguments (none: the event's value).</summary>
		internal List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

		/// <summary>A listener set in the scene; a copy of the object gets it pointed at the copy of the target.</summary>
		public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add((target, method, args));

		internal UnityEventBase CloneWith(Func<Object, Object> map)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (var (target, method, args) in persistent) copy.persistent.Add((map(target), method, args));
			return copy;
		}

		protected void InvokePersistent(object value)
		{
			foreach (var (target, method, args) in persistent.ToList())
			{
				if (!target) continue;
				var m = Engine.FindMethod(target.GetType(), method);
				var a = args.Length > 0 ? args : m.GetParameters().Length > 0 ? new[] { value } : null;
				if (target is Component c) Engine.Call(c, m, a); else m.Invoke(target, a);
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] Action runtime;
		public void AddListener(UnityAction call) => runtime += () => call();
		public void Invoke()
		{
			InvokePersistent(null);
			runtime?.Invoke();
		}
	}

	public class UnityEvent<T> : UnityEventBase
	{
		[NonSerialized] Action<T> runtime;
		public void AddListener(UnityAction<T> call) => runtime += v => call(v);
		public void Invoke(T value)
		{
			InvokePersistent(value);
			runtime?.Invoke(value);
		}
	}

	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg0);
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public void SetNativeSize()
		{
			if (sprite != null && transform is RectTransform r && sprite.rect.width > 0) r.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public struct SpriteState
	{
		public Sprite disabledSprite { get; set; }
	}

	public class Selectable : Behaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public bool interactable { get; set; } = true;
		public Transition transition { get; set; } = Transition.ColorTint;
		public SpriteState spriteState { get; set; }
		/// <summary>Whether a person can use it now: active, enabled and interactable.</summary>
		public bool IsUsable() => isActiveAndEnabled && interactable;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool on = true;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		float current;
		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		string current = "";
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public string text
		{
			get => current;
			set
			{
				if (current == value) return;
				current = value ?? "";
				onValueChanged.Invoke(current);
			}
		}
	}
}

namespace UnityEngine
{
	public static class GUI
	{
		static string pressed;
		/// <summary>Labels of the buttons and sliders drawn last frame, for the host to show.</summary>
		public static List<string> drawn = new List<string>();
		static List<string> drawing = new List<string>();
		static Dictionary<int, float> slid = new Dictionary<int, float>();
		static int sliders;

		/// <summary>The host's `gui LABEL`: that button answers true once.</summary>
		public static void Press(string label) => pressed = label;

		/// <summary>The host's `slide N VALUE`: the Nth slider drawn in a frame (from 1) returns VALUE once.</summary>
		public static void Slide(int number, float value) => slid[number] = value;

		public static bool Button(Rect position, string text)
		{
			drawing.Add(text);
			if (pressed != text) return false;
			pressed = null;
			return true;
		}
		public static void Label(Rect position, string text) { }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			sliders++;
			if (slid.Remove(sliders, out float set)) value = Mathf.Clamp(set, leftValue, rightValue);
			drawing.Add(string.Format(CultureInfo.InvariantCulture, "slider {0} = {1} ({2}..{3})", sliders, value, leftValue, rightValue));
			return value;
		}

		internal static void EndFrame()
		{
			sliders = 0;
			drawn = drawing;
			drawing = new List<string>();
		}
	}
}
