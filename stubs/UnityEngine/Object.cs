// Stand-in for the Unity engine (not Unity's code): objects, components and the player loop that the
// scripts in src/ run on, written from what those scripts call. Engine is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			return (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Copies the object with its children and components (field values copied, references
		/// inside the copy pointed at the copy), then wakes it as Unity does.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copies = new Dictionary<Object, Object>();
			Engine.loading++;
			GameObject copy = original.Copy(null, copies);
			Engine.loading--;
			foreach (MonoBehaviour script in copies.Values.OfType<MonoBehaviour>()) {
				for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(script) is Object value && copies.TryGetValue(value, out Object inCopy)) {
							field.SetValue(script, inCopy);
						}
					}
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			Engine.Refresh(copy);
			return copy;
		}

		/// <summary>
		/// Disables the object and its children, then removes them from the scene.
		/// </summary>
		public static void Destroy(Object obj) {
			var gameObject = (GameObject)obj;
			foreach (GameObject each in Engine.Tree(gameObject)) {
				each.destroyed = true;
				each.components.ForEach(component => component.destroyed = true);
			}
			Engine.Refresh(gameObject);
			Engine.Detach(gameObject);
			Engine.behaviours.RemoveAll(script => script.destroyed);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; }
		public GameObject gameObject => this;

		/// <summary>
		/// A new root object; a UI object asks for a RectTransform, which then stands as its Transform.
		/// </summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.roots.Add(this);
			foreach (Type type in components.Where(type => !typeof(Transform).IsAssignableFrom(type))) {
				AddComponent(type);
			}
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			Attach(component);
			Engine.Refresh(this);
			return component;
		}

		/// <summary>
		/// The first active object of that name, as Unity's GameObject.Find.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.Objects().FirstOrDefault(each => each.name == name && each.activeInHierarchy);
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) {
				Engine.behaviours.Add(script);
			}
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies) {
			var copy = new GameObject(name, transform.GetType()) { active = active };
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.Set(transform);
			copy.transform.SetParent(parent);
			foreach (Component component in components.Where(component => component != transform)) {
				copies[component] = component.CopyTo(copy);
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyTo(GameObject copy) {
			var component = (Component)MemberwiseClone();
			copy.Attach(component);
			return component;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; Engine.Refresh(gameObject); }
		}
	}

	/// <summary>
	/// Scripts get Awake, OnEnable, Start, Update and OnDisable by name, private ones too.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awake, live, started;

		internal override Component CopyTo(GameObject copy) {
			var script = (MonoBehaviour)base.CopyTo(copy);
			script.awake = script.live = script.started = false;
			return script;
		}
	}

	/// <summary>
	/// Positions are world positions; the stand-in has no rotation.
	/// </summary>
	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 forward => new Vector3(0, 0, 1);
		public int childCount => children.Count;

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}

		public void SetParent(Transform parent) {
			Engine.Detach(gameObject);
			this.parent = parent;
			if (parent is null) {
				Engine.roots.Add(gameObject);
			} else {
				parent.children.Add(this);
			}
			Engine.Refresh(gameObject);
		}

		internal void Detach() {
			parent.children.Remove(this);
		}

		internal virtual void Set(Transform original) {
			position = original.position;
			localScale = original.localScale;
		}
	}

	/// <summary>
	/// A UI object's transform, with the rectangle it covers on the screen.
	/// </summary>
	public class RectTransform : Transform {
		public Rect screenRect;

		internal override void Set(Transform original) {
			base.Set(original);
			screenRect = ((RectTransform)original).screenRect;
		}
	}

	/// <summary>
	/// The host's side of the stand-in: the scenes it builds, the frames it runs, the objects it reads.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int loading;
		internal static string nextScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Registers the code that builds a scene; SceneManager.LoadScene runs it.
		/// </summary>
		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		public static IEnumerable<GameObject> Roots => roots;

		/// <summary>
		/// Every object of the scene, active or not, each before its children.
		/// </summary>
		public static IEnumerable<GameObject> Objects() {
			return roots.ToList().SelectMany(Tree);
		}

		/// <summary>
		/// One frame: Start for the scripts that have not started, Update for each active, enabled
		/// script in creation order; then a pending scene load. Returns whether a scene was loaded.
		/// </summary>
		public static bool Frame() {
			try {
				foreach (MonoBehaviour script in behaviours.ToList()) {
					if (script.live && !script.started) {
						script.started = true;
						Send(script, "Start");
					}
				}
				foreach (MonoBehaviour script in behaviours.ToList()) {
					if (script.live && script.started) {
						Send(script, "Update");
					}
				}
			} finally {
				Input.EndFrame();
			}
			if (nextScene == null) {
				return false;
			}
			Action build = scenes[nextScene];
			nextScene = null;
			roots.ToList().ForEach(Object.Destroy);
			loading++;
			build();
			loading--;
			roots.ToList().ForEach(Refresh);
			return true;
		}

		internal static IEnumerable<GameObject> Tree(GameObject gameObject) {
			return new[] { gameObject }.Concat(gameObject.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)));
		}

		internal static void Detach(GameObject gameObject) {
			if (gameObject.transform.parent is null) {
				roots.Remove(gameObject);
			} else {
				gameObject.transform.Detach();
			}
		}

		/// <summary>
		/// Brings the scripts of the object and its children in line with their state: Awake the first
		/// time the object is active, OnEnable and OnDisable as each becomes or stops being active and
		/// enabled. Held back while a scene or a copy is being built.
		/// </summary>
		internal static void Refresh(GameObject gameObject) {
			if (loading > 0) {
				return;
			}
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList()) {
				if (gameObject.activeInHierarchy && !script.awake) {
					script.awake = true;
					Send(script, "Awake");
				}
				bool live = gameObject.activeInHierarchy && script.enabled;
				if (live != script.live) {
					script.live = live;
					Send(script, live ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in gameObject.transform) {
				Refresh(child.gameObject);
			}
		}

		static void Send(MonoBehaviour script, string message) {
			var key = (script.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method)) {
				for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType) {
					method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[key] = method;
			}
			try {
				method?.Invoke(script, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
