// Stand-in for the Unity engine: uGUI (RectTransform, Canvas, Text, Image, Button, Toggle, Slider), UnityEvent and the EventSystem; pressed by name from the host.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		// The rectangle in local space, around the pivot.
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor = 1f;
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public static class RectTransformUtility
	{
		// The screen point on the rect's plane, in the rect's local space (no camera: a screen-space overlay canvas).
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world;
			if (cam == null) {
				world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			} else {
				Ray ray = cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f));
				Vector3 n = rect.forward;
				float denom = Vector3.Dot(n, ray.direction);
				if (Mathf.Abs(denom) < 1e-6f) {
					localPoint = Vector2.zero;
					return false;
				}
				float t = Vector3.Dot(rect.position - ray.origin, n) / denom;
				world = ray.origin + ray.direction * t;
			}
			Vector3 l = rect.InverseTransformPoint(world);
			localPoint = new Vector2(l.x, l.y);
			return true;
		}
	}

	public static partial class EngineHost
	{
		static IEnumerable<GameObject> ActiveNamed(string name)
		{
			foreach (GameObject go in new List<GameObject>(GameObject.allObjects))
				if (go.name == name && go.activeInHierarchy)
					yield return go;
		}

		// Presses the active, interactable Button (or flips the Toggle) on an active object with this name; false if none. A handler's exception is logged.
		public static bool Click(string name)
		{
			foreach (GameObject go in ActiveNamed(name)) {
				Button b = go.GetComponent<Button>();
				if (b != null && b.enabled && b.interactable) {
					EventSystem.current.SetSelectedGameObject(go);
					Handle(b.onClick.Invoke, name + ".onClick");
					return true;
				}
				Toggle t = go.GetComponent<Toggle>();
				if (t != null && t.enabled && t.interactable) {
					EventSystem.current.SetSelectedGameObject(go);
					Handle(() => t.isOn = !t.isOn, name + ".onValueChanged");
					return true;
				}
			}
			return false;
		}

		// Moves the active, interactable Slider on an active object with this name; false if none.
		public static bool SetSlider(string name, float v)
		{
			foreach (GameObject go in ActiveNamed(name)) {
				Slider s = go.GetComponent<Slider>();
				if (s != null && s.enabled && s.interactable) {
					Handle(() => s.value = v, name + ".onValueChanged");
					return true;
				}
			}
			return false;
		}

		// The texts of enabled uGUI Texts on active objects, in scene order (empty ones left out).
		public static List<string> UiTexts()
		{
			List<string> r = new List<string>();
			foreach (GameObject go in new List<GameObject>(GameObject.allObjects)) {
				if (!go.activeInHierarchy)
					continue;
				Text t = go.GetComponent<Text>();
				if (t != null && t.enabled && !string.IsNullOrEmpty(t.text))
					r.Add(t.text);
			}
			return r;
		}

		// What can be pressed now: "button NAME", "toggle NAME on|off", "slider NAME VALUE".
		public static List<string> UiControls()
		{
			List<string> r = new List<string>();
			foreach (GameObject go in new List<GameObject>(GameObject.allObjects)) {
				if (!go.activeInHierarchy)
					continue;
				Button b = go.GetComponent<Button>();
				if (b != null && b.enabled && b.interactable)
					r.Add("button " + go.name);
				Toggle t = go.GetComponent<Toggle>();
				if (t != null && t.enabled && t.interactable)
					r.Add("toggle " + go.name + (t.isOn ? " on" : " off"));
				Slider s = go.GetComponent<Slider>();
				if (s != null && s.enabled && s.interactable)
					r.Add("slider " + go.name + " " + s.value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
			}
			return r;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			calls.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction c in calls.ToArray())
				c();
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			calls.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> c in calls.ToArray())
				c(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		static EventSystem s_Current;
		[NonSerialized] GameObject selected;

		// The scene's EventSystem; one is made when the scene has none.
		public static EventSystem current {
			get {
				if (s_Current == null)
					s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
				return s_Current;
			}
			set { s_Current = value; }
		}

		void OnEnable()
		{
			s_Current = this;
		}

		// The last pressed button or toggle; a mouse press that reaches no UI element clears it.
		public GameObject currentSelectedGameObject {
			get {
				if (Input.GetMouseButtonDown(0))
					selected = null;
				return selected;
			}
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			this.selected = selected;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField] bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent();

		// A change calls onValueChanged, as in Unity.
		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		public float minValue;
		public float maxValue = 1f;
		[SerializeField] float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		// Kept within minValue..maxValue; a change calls onValueChanged, as in Unity.
		public float value {
			get { return m_Value; }
			set {
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (m_Value == v)
					return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
