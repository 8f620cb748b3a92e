// The example that plays the Unity player's part for the scripts in src/, on the stand-in in stubs/:
// it registers the two scenes, loads main_menu and turns each line into taps, touches, the back key,
// typed text, clicks and drags on placed items, or prints the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player {
	public bool quit;

	public Player() {
		Engine.AddScene("main_menu", Scenes.MainMenu);
		Engine.AddScene("map", Scenes.Map);
		Application.quitting += () => quit = true;
		Input.SetTouches();
		SceneManager.LoadScene("main_menu");
		Step();
	}

	/// <summary>
	/// Plays one line, running at least one frame; an exception from a script reaches the caller.
	/// </summary>
	public void Run(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
			case "tap": Tap(rest); break;
			case "touch": Input.SetTouches(Fingers(rest, TouchPhase.Began)); break;
			case "move": Input.SetTouches(Fingers(rest, TouchPhase.Moved)); break;
			case "lift":
				Input.SetTouches(Input.touches.Select(touch => new Touch(touch.fingerId, touch.position, TouchPhase.Ended)).ToArray());
				Step();
				break;
			case "back": Input.SetKeyDown(KeyCode.Escape); break;
			case "type":
				if (!TouchScreenKeyboard.Finish(rest)) {
					Console.WriteLine("no keyboard is open");
				}
				break;
			case "click": Click(rest); break;
			case "drag": Drag(rest); break;
			case "show": Step(); Show(); return;
			case "": return;
			default: Console.WriteLine("unknown line: " + line); return;
		}
		Step();
	}

	/// <summary>
	/// Runs a frame, and another after each scene load, so a new scene has started.
	/// </summary>
	static void Step() {
		while (Engine.Frame()) { }
	}

	/// <summary>
	/// Presses the active button or toggle of that name, as Unity's EventSystem does.
	/// </summary>
	static void Tap(string name) {
		Selectable target = Engine.Objects().Where(each => each.name == name && each.activeInHierarchy)
			.Select(each => each.GetComponent<Selectable>()).FirstOrDefault(each => each != null);
		if (target == null) {
			Console.WriteLine("no active button " + name);
		} else if (!target.interactable) {
			Console.WriteLine(name + " is not interactable");
		} else if (target is Toggle toggle) {
			toggle.isOn = !toggle.isOn;
		} else {
			((Button)target).onClick.Invoke();
		}
	}

	static Touch[] Fingers(string points, TouchPhase phase) {
		float[] n = points.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(each => float.Parse(each, CultureInfo.InvariantCulture)).ToArray();
		return Enumerable.Range(0, n.Length / 2).Select(i => new Touch(i, new Vector2(n[2 * i], n[2 * i + 1]), phase)).ToArray();
	}

	/// <summary>
	/// The icons and texts the app created, in the order show lists them.
	/// </summary>
	static List<GameObject> Placed() {
		return Engine.Objects().Where(each => each.activeInHierarchy && each.name.EndsWith("(Clone)") && each.GetComponent<DragSprite>() != null).ToList();
	}

	/// <summary>
	/// Placed item N, if a raycast reaches it: an icon through the camera's Physics2DRaycaster and its
	/// collider, a text while it is shown and a raycast target.
	/// </summary>
	static DragSprite Hit(string number) {
		List<GameObject> placed = Placed();
		int n = int.Parse(number);
		if (n < 1 || n > placed.Count) {
			Console.WriteLine("no placed item " + number);
			return null;
		}
		GameObject item = placed[n - 1];
		Text text = item.GetComponent<Text>();
		bool hit = text != null ? text.enabled && text.raycastTarget
			: Camera.main.GetComponent<Physics2DRaycaster>().enabled && item.GetComponent<BoxCollider2D>().enabled;
		if (!hit) {
			Console.WriteLine("item " + number + " is not hit");
			return null;
		}
		return item.GetComponent<DragSprite>();
	}

	static void Click(string number) {
		DragSprite item = Hit(number);
		if (item != null) {
			Vector2 at = Camera.main.WorldToScreenPoint(item.transform.position);
			var data = new PointerEventData(EventSystem.current) { position = at };
			Pointer(at, TouchPhase.Began, null);
			Pointer(at, TouchPhase.Ended, () => item.OnPointerClick(data));
		}
	}

	static void Drag(string args) {
		string[] words = args.Split(' ', 2);
		DragSprite item = Hit(words[0]);
		if (item != null) {
			Vector2 from = Camera.main.WorldToScreenPoint(item.transform.position), to = Fingers(words[1], TouchPhase.Moved)[0].position;
			var data = new PointerEventData(EventSystem.current);
			Pointer(from, TouchPhase.Began, null);
			Pointer(from, TouchPhase.Moved, () => { item.OnBeginDrag(data); item.OnDrag(data); });
			Pointer(to, TouchPhase.Moved, () => item.OnDrag(data));
			Pointer(to, TouchPhase.Ended, () => item.OnEndDrag(data));
		}
	}

	/// <summary>
	/// One frame of a finger on an object: the pointer counts as over it, as a raycast hit does.
	/// </summary>
	static void Pointer(Vector2 at, TouchPhase phase, Action handler) {
		EventSystem.current.pointerOverObject = true;
		try {
			Input.SetTouches(new Touch(0, at, phase));
			handler?.Invoke();
			Step();
		} finally {
			EventSystem.current.pointerOverObject = false;
		}
	}

	static void Show() {
		Camera camera = Camera.main;
		Console.WriteLine("camera at " + camera.transform.position + " size " + camera.orthographicSize);
		List<GameObject> placed = Placed();
		foreach (GameObject root in Engine.Roots.ToList()) {
			Print(root, "", placed);
		}
	}

	/// <summary>
	/// An active object with what shows of it, then its children.
	/// </summary>
	static void Print(GameObject gameObject, string indent, List<GameObject> placed) {
		if (!gameObject.activeSelf) {
			return;
		}
		var parts = new List<string> { indent + gameObject.name };
		void Add(bool shown, string part) {
			if (shown) {
				parts.Add(part);
			}
		}
		Image image = gameObject.GetComponent<Image>();
		Text text = gameObject.GetComponent<Text>();
		Selectable button = gameObject.GetComponent<Selectable>();
		Renderer renderer = gameObject.GetComponent<Renderer>();
		Add(image != null && image.overrideSprite != null, "sprite " + image?.overrideSprite?.name);
		Add(image != null && !image.color.Equals(Color.white), "color " + image?.color);
		Add(text != null, "\"" + text?.text + "\" size " + text?.fontSize + (text != null && !text.color.Equals(Color.white) ? " color " + text.color : ""));
		Add(text != null && !text.enabled, "text off");
		Add(button != null && !button.interactable, "not interactable");
		Add(button is Toggle, (button as Toggle)?.isOn == true ? "on" : "off");
		Add((renderer as SpriteRenderer)?.sprite != null, "sprite " + (renderer as SpriteRenderer)?.sprite?.name);
		Add(renderer is TrailRenderer, "width " + (renderer as TrailRenderer)?.startWidth);
		Add(renderer != null && !renderer.enabled, "renderer off");
		Add(gameObject.GetComponent<Canvas>()?.enabled == false, "canvas off");
		Add(gameObject.GetComponent<Physics2DRaycaster>()?.enabled == false, "raycaster off");
		Add(gameObject.GetComponent<AudioSource>() != null, "volume " + gameObject.GetComponent<AudioSource>()?.volume);
		DrawingPath path = gameObject.GetComponent<DrawingPath>();
		Add(path != null, "path " + path?.pathNumber + " floor " + path?.floorNumber + " at " + gameObject.transform.position);
		int number = placed.IndexOf(gameObject) + 1;
		int? floor = gameObject.GetComponent<SpriteIcon>()?.floorNumber ?? gameObject.GetComponent<CustomText>()?.floorNumber;
		Add(number > 0, "#" + number + " at " + gameObject.transform.position + " floor " + floor);
		Console.WriteLine(string.Join("  ", parts));
		foreach (Transform child in gameObject.transform) {
			Print(child.gameObject, indent + "  ", placed);
		}
	}
}
