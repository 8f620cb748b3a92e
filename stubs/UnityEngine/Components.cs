// Stand-in for the Unity engine (not Unity's code): the components, UI, events and Android bridge that
// the scripts in src/ use, as plain state; nothing is drawn, played or sent to a device.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine {
	/// <summary>
	/// A named blank sprite: the stand-in has no art.
	/// </summary>
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer {
		public float startWidth;
	}

	public class BoxCollider2D : Behaviour { }

	public class Canvas : Behaviour { }

	public class AudioSource : Behaviour {
		public float volume = 1;
	}

	public static class RectTransformUtility {
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) {
			return rect.screenRect.Contains(screenPoint);
		}
	}

	/// <summary>
	/// Records the calls made on it. Builder calls that return an object return this one, a static
	/// field or call names a new object after itself, and the activity's startActivity prints the
	/// intent it was handed: there is no Android device here.
	/// </summary>
	public class AndroidJavaObject {
		readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : "");
		}

		public void Call(string methodName, params object[] args) {
			Call<AndroidJavaObject>(methodName, args);
			if (methodName == "startActivity") {
				Console.WriteLine("startActivity " + args[0]);
			}
		}

		public T Call<T>(string methodName, params object[] args) {
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			return this is T self ? self : default(T);
		}

		public T GetStatic<T>(string fieldName) {
			string name = className + "." + fieldName;
			return (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject(name));
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
		}

		public override string ToString() {
			return string.Join(" ", new[] { className }.Concat(calls));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic {
		public Sprite overrideSprite;
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent : UnityEvent { }
	}

	public class Toggle : Selectable {
		public bool isOn = true;
	}

	public class ScrollRect : Behaviour {
		public RectTransform content;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			calls.Add(call);
		}

		public void Invoke() {
			calls.ToList().ForEach(call => call());
		}
	}
}

namespace UnityEngine.EventSystems {
	/// <summary>
	/// The pointer is over no object unless the host says it is.
	/// </summary>
	public class EventSystem {
		public static EventSystem current { get; } = new EventSystem();

		public bool pointerOverObject;

		public bool IsPointerOverGameObject(int pointerId) {
			return pointerOverObject;
		}
	}

	public class PointerEventData {
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class Physics2DRaycaster : Behaviour { }
}
