// Stand-in for the Unity engine (not Unity's code): the device side that the scripts in src/ call,
// touches, keys, screen, camera, saved settings, the application and scene loading, fed by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase) {
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	/// <summary>
	/// The host sets this frame's touches and keys; the mouse follows the first touch as Unity
	/// simulates it. After a frame, touches that ended are gone and the others stand still.
	/// </summary>
	public static class Input {
		static Touch[] current = new Touch[0];
		static KeyCode? keyDown;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches => current.ToArray();
		public static int touchCount => current.Length;

		public static Touch GetTouch(int index) {
			return current[index];
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended && current[0].phase != TouchPhase.Canceled;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key;
		}

		public static void SetTouches(params Touch[] touches) {
			current = touches;
			if (touches.Length > 0) {
				mousePosition = touches[0].position;
			}
		}

		public static void SetKeyDown(KeyCode key) {
			keyDown = key;
		}

		internal static void EndFrame() {
			keyDown = null;
			current = current.Where(touch => touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				.Select(touch => new Touch(touch.fingerId, touch.position, TouchPhase.Stationary)).ToArray();
		}
	}

	public static class Time {
		public static float deltaTime => 1f / 60;
	}

	/// <summary>
	/// The device's screen in pixels: 1920 x 1080 unless the host sets another.
	/// </summary>
	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	/// <summary>
	/// Orthographic only, looking along +z with no rotation.
	/// </summary>
	public class Camera : Behaviour {
		static readonly List<Camera> cameras = new List<Camera>();

		public float orthographicSize = 5;

		public Camera() {
			cameras.Add(this);
		}

		public static Camera main {
			get {
				cameras.RemoveAll(camera => camera.destroyed);
				return cameras.FirstOrDefault(camera => camera.enabled && camera.gameObject.activeInHierarchy);
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / Screen.width - 0.5f) * width, centre.y + (position.y / Screen.height - 0.5f) * height, centre.z + position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(((position.x - centre.x) / width + 0.5f) * Screen.width, ((position.y - centre.y) / height + 0.5f) * Screen.height, position.z - centre.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
		}
	}

	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>
	/// No browser here: an address to open is printed. Quit raises quitting, which ends the host's loop.
	/// </summary>
	public static class Application {
		public static event Action quitting;

		public static string persistentDataPath {
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-player")).FullName; }
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			quitting?.Invoke();
		}
	}

	public enum TouchScreenKeyboardType { Default }

	/// <summary>
	/// The on-screen keyboard; the host finishes the open one with the typed text.
	/// </summary>
	public class TouchScreenKeyboard {
		static TouchScreenKeyboard open;

		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) {
			return open = new TouchScreenKeyboard { text = text };
		}

		public static bool Finish(string text) {
			if (open == null) {
				return false;
			}
			open.text = text;
			open.done = true;
			open = null;
			return true;
		}
	}

	/// <summary>
	/// Nothing is rendered here, so a capture is a blank placeholder PNG, written under
	/// persistentDataPath as Unity does on a phone.
	/// </summary>
	public static class ScreenCapture {
		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename),
				Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>
	/// The load takes effect at the end of the current frame, with the builder the host registered.
	/// </summary>
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.nextScene = sceneName;
		}
	}
}
