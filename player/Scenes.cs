// The two scenes that the Unity editor would hold, built in code:
// every public field wired as the editor would, with blank named sprites for art.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// The order here is the map index: AddGroup gives each SelectMap its position in this array,
	/// and Map adds the map objects to LoadMap.Maps in the same order. LoadMap then activates
	/// Maps[PlayerPrefs.GetInt("selectedmap")], so reordering these names changes which map a
	/// button opens.
	/// </summary>
	static readonly string[] MapNames = { "MAP A", "MAP B", "MAP C" };

	public static void MainMenu() {
		AddCamera();
		// The sound object is non-UI and not under a canvas. Its volume is set to 0.5 rather than
		// the AudioSource default of 1, so the printed scene shows "volume 0.5" on SFX.
		var sfx = Make("SFX", null, false).AddComponent<AudioSource>();
		sfx.volume = 0.5f;
		var sound = Make("Sound", null).AddComponent<ToggleSound>();
		sound.sfx = sfx;
		// Clickable puts the Image and Button on the ToggleSound object itself, so tapping "Sound"
		// calls toggleSound on that same component.
		Clickable(sound.gameObject, sound.toggleSound);

		var maps = Make("Maps", null).AddComponent<SortMaps>();
		maps.mapName = AddLabel("Map Name", null, "");
		maps.scrollRect = Make("Map List", null).AddComponent<ScrollRect>();
		// ALL MAPS holds indices 0, 1, 2 (MAP A, B, C) and FAVOURITES holds 2, 0 (MAP C, MAP A),
		// so two buttons share each favourite's name. Both groups start hidden, and Player.Tap
		// presses the first active Selectable with the name, so a tap reaches whichever group is
		// showing.
		AddGroup(maps.transform, "ALL MAPS", 0, 1, 2);
		AddGroup(maps.transform, "FAVOURITES", 2, 0);
		AddButton("Sort", null, maps.CycleMaps);

		var site = Make("Site", null).AddComponent<URL>();
		Clickable(site.gameObject, site.r6mapsLink);
		var quit = Make("Quit", null).AddComponent<QuitButton>();
		// With a null parent the quit panel is a hidden root object, so its Quit and Cancel
		// buttons can't be tapped until the panel is activated.
		quit.quitPanel = AddQuitPanel(null, quit, "Cancel");
	}

	public static void Map() {
		// Each manager is its own inactive-free, non-UI root named after its type, for example
		// "DrawingManager", and they are created before the objects that receive their methods as
		// click listeners.
		var drawing = Manager<DrawingManager>();
		var sprites = Manager<SpriteManager>();
		var texts = Manager<TextManager>();
		var floors = Manager<ChangeFloor>();
		var objective = Manager<CurrentObjective>();
		var location = Manager<CycleObjectiveLocation>();
		var callouts = Manager<ToggleCallouts>();
		var cameras = Manager<ToggleCameras>();
		var mapKey = Manager<ToggleMapKey>();
		var hud = Manager<ToggleHUD>();
		var menu = Manager<ToggleMenu>();
		var sound = Manager<ToggleSound>();
		// This scene's SFX is parented under the ToggleSound manager instead of being a root as in
		// MainMenu.
		sound.sfx = Make("SFX", sound.transform, false).AddComponent<AudioSource>();
		sound.sfx.volume = 0.5f;
		var share = Manager<NativeShare>();
		var back = Manager<BackButton>();
		var select = Manager<SelectObject>();

		Camera camera = AddCamera();
		var movement = camera.gameObject.AddComponent<CameraMovement>();
		// The raycaster goes on the camera object. Player.Hit counts an icon as reachable only
		// while this component is enabled.
		movement.raycaster = camera.gameObject.AddComponent<Physics2DRaycaster>();
		movement.lockSprite = new Sprite("lock");
		movement.unlockSprite = new Sprite("unlock");

		// The loader is created before its maps are added. It is still filled before the frame
		// runs, so Awake finds all three entries; a stored "selectedmap" outside 0 to 2 would
		// index past the list.
		var loader = Make("Map Loader", null, false).AddComponent<LoadMap>();
		var objectives = new List<MapObjectives>();
		foreach (string name in MapNames) {
			loader.Maps.Add(AddMap(name, objectives));
		}

		// Live templates: each stroke, icon and text is a clone of one of them.
		foreach (string name in new[] { "White Path", "Red Path", "Blue Path" }) {
			GameObject path = Make(name, null, false);
			path.AddComponent<TrailRenderer>();
			path.AddComponent<DrawingPath>();
			drawing.PathColors.Add(path);
		}
		drawing.whitePath = drawing.PathColors[0];
		drawing.redPath = drawing.PathColors[1];
		drawing.bluePath = drawing.PathColors[2];
		drawing.IconColors.AddRange(new[] { Color.white, Color.red, new Color(0, 0, 1, 1) });

		// Off the map, where the camera never looks.
		GameObject iconTemplate = Make("Icon Template", null, false);
		iconTemplate.transform.position = new Vector3(100, 0, 0);
		iconTemplate.AddComponent<SpriteRenderer>();
		iconTemplate.AddComponent<BoxCollider2D>();
		// The template gets spriteNumber -1, the value AddMap also gives floor art.
		iconTemplate.AddComponent<SpriteIcon>().spriteNumber = -1;
		// DragSprite makes clones of this template count as placed items. Player.Placed also
		// requires the "(Clone)" suffix, so the template itself is never numbered.
		iconTemplate.AddComponent<DragSprite>();
		sprites.spriteIcon = iconTemplate;

		GameObject mapText = Make("Map Text", null);
		mapText.AddComponent<Canvas>();
		texts.parentCanvas = mapText.transform;
		Text textTemplate = AddLabel("Text Template", mapText.transform, "text");
		// The same off-view spot as the icon template. With size 7 on 1920 x 1080 the camera spans
		// about x -12.4 to 12.4, and WorldToScreenPoint maps x 100 to roughly 8670 pixels.
		textTemplate.transform.position = new Vector3(100, 0, 0);
		textTemplate.gameObject.AddComponent<DragSprite>();
		textTemplate.gameObject.AddComponent<CustomText>().textNumber = -1;
		texts.textObject = textTemplate.gameObject;

		Transform canvas = Make("HUD", null).transform;
		canvas.gameObject.AddComponent<Canvas>();
		var mode = Make("Mode", canvas).AddComponent<ToggleMode>();
		Clickable(mode.gameObject, mode.toggleMode);
		// This reads the Image that Clickable added just above, so it must come after that call.
		mode.modeImage = mode.GetComponent<Image>();
		mode.lookSprite = new Sprite("look");
		mode.drawSprite = new Sprite("draw");
		// A false last argument makes the button start not interactable. Here that applies to
		// Width, Color, Undo, Redo, Clear, Zoom Out and Location.
		mode.pathWidth = AddButton("Width", canvas, drawing.togglePathWidth, false);
		drawing.pathWidthSprite = mode.pathWidth.GetComponent<Image>();
		drawing.smallPath = new Sprite("small path");
		drawing.mediumPath = new Sprite("medium path");
		drawing.largePath = new Sprite("large path");
		mode.pathColor = AddButton("Color", canvas, drawing.cyclePathColor, false);
		drawing.pathColorIcon = mode.pathColor.GetComponent<Image>();
		mode.colorBorder = Make("Color Border", mode.pathColor.transform).AddComponent<Image>();
		drawing.undoButton = AddButton("Undo", canvas, drawing.undoPath, false);
		drawing.redoButton = AddButton("Redo", canvas, drawing.redoPath, false);
		drawing.clearButton = AddButton("Clear", canvas, drawing.confirmClear, false);
		// The chained assignment gives DrawingManager and BackButton the same hidden panel object.
		drawing.confirmPanel = back.clearPanel = AddHidden("Clear Panel", canvas);
		// These toggles have no Image and start with isOn true. Player.Tap flips isOn rather than
		// invoking a click.
		drawing.togglePaths = Make("Paths", drawing.confirmPanel.transform).AddComponent<Toggle>();
		drawing.toggleIcons = Make("Icons", drawing.confirmPanel.transform).AddComponent<Toggle>();
		drawing.toggleText = Make("Texts", drawing.confirmPanel.transform).AddComponent<Toggle>();
		AddButton("Clear All", drawing.confirmPanel.transform, drawing.clearAll);
		AddButton("Cancel Clear", drawing.confirmPanel.transform, drawing.cancelClear);
		movement.zoomIn = AddButton("Zoom In", canvas, movement.ZoomIn);
		movement.zoomOut = AddButton("Zoom Out", canvas, movement.ZoomOut, false);
		movement.lockButton = AddButton("Lock", canvas, movement.toggleIconLock).GetComponent<Image>();
		Button floorUp = AddButton("Floor Up", canvas, floors.levelUp);
		Button floorDown = AddButton("Floor Down", canvas, floors.levelDown);
		Button objectiveButton = AddButton("Objective", canvas, objective.ChangeObjective);
		// One Text is shared by CurrentObjective and CycleObjectiveLocation, parented under the
		// Objective button.
		objective.objectiveText = location.objectiveText = AddLabel("Objective Text", objectiveButton.transform, "NONE");
		objective.objectiveLocation = AddButton("Location", canvas, location.cycleObjective, false);
		Text locationText = AddLabel("Location Text", canvas, "N/A");
		// All three maps' MapObjectives point at one Location Text label.
		objectives.ForEach(each => each.locationText = locationText);

		Button addIcon = AddButton("Add Icon", canvas, sprites.addIcon);
		sprites.addIconImage = menu.addIconImage = addIcon.GetComponent<Image>();
		sprites.addIconSprite = menu.addIconSprite = new Sprite("add icon");
		sprites.cancelAddSprite = new Sprite("cancel add");
		GameObject iconsPanel = sprites.iconsPanel = menu.iconsPanel = back.iconPanel = AddHidden("Icons Panel", canvas);
		foreach (string name in new[] { "Attacker 0", "Attacker 1", "Defender 0", "Defender 1", "Misc 0", "Gadget 0" }) {
			var icon = Make(name, iconsPanel.transform).AddComponent<SelectSprite>();
			Clickable(icon.gameObject, icon.selectSprite);
			// The number is the name's last character minus '0': "Defender 1" gives 1 and "Gadget
			// 0" gives 0. Only single digits parse this way.
			icon.spriteNumber = name[name.Length - 1] - '0';
			icon.isAttacker = name.StartsWith("Attacker");
			icon.isDefender = name.StartsWith("Defender");
			// Misc icons are also marked infinite, and only gadgets get a maxAmount above 1 (3).
			icon.isMisc = icon.infinite = name.StartsWith("Misc");
			icon.isGadget = name.StartsWith("Gadget");
			icon.maxAmount = icon.isGadget ? 3 : 1;
			// Only non-Misc icons get a Count label child.
			if (!icon.isMisc) {
				AddLabel("Count", icon.transform, "");
			}
			(icon.isAttacker ? sprites.Attackers : icon.isDefender ? sprites.Defenders : icon.isMisc ? sprites.Misc : sprites.Gadgets).Add(new Sprite(name));
		}
		texts.textDisplay = AddLabel("Text Input", iconsPanel.transform, "text");
		AddButton("Edit Text", iconsPanel.transform, texts.editText);
		texts.textSizeSprite = AddButton("Text Size", iconsPanel.transform, texts.toggleTextSize).GetComponent<Image>();
		texts.smallText = new Sprite("small text");
		texts.mediumText = new Sprite("medium text");
		texts.largeText = new Sprite("large text");
		texts.textColorIcon = AddButton("Text Color", iconsPanel.transform, texts.cyclePathColor).GetComponent<Image>();
		texts.TextColors.AddRange(new[] { Color.white, Color.red, new Color(0, 0, 1, 1), new Color(1, 1, 0, 1) });
		AddButton("Create Text", iconsPanel.transform, texts.createText);

		// Icons and texts share one trash object. Its screenRect from x 1700 to 1900 and y 20 to
		// 220 is what RectangleContainsScreenPoint tests, so a drop at (1800, 100) lands on it.
		GameObject trash = sprites.trashIcon = texts.trashIcon = Make("Trash", canvas);
		((RectTransform)trash.transform).screenRect = new Rect(1700, 20, 200, 200);
		trash.AddComponent<Image>();
		mode.centerIndicator = Make("Center Indicator", canvas);
		hud.watermark = AddHidden("Watermark", canvas);
		mapKey.mapKey = Make("Map Key Panel", canvas);

		menu.menuImage = AddButton("Menu", canvas, menu.toggleMenu).GetComponent<Image>();
		menu.menuSprite = new Sprite("menu");
		menu.backSprite = new Sprite("back");
		menu.addIcon = addIcon.gameObject;
		menu.toggleHud = hud;
		// The Title starts empty; SideMenu writes the map name into it through mapNameText.
		Text title = AddLabel("Title", canvas, "");
		var side = menu.sideMenu = AddHidden("Side Menu", canvas).AddComponent<SideMenu>();
		side.mapNames = loader;
		side.mapNameText = title;
		AddButton("Main Menu", side.transform, side.mainMenu);
		side.confirmPanel = AddHidden("Main Menu Panel", side.transform);
		AddButton("Confirm", side.confirmPanel.transform, side.confirm);
		AddButton("Cancel", side.confirmPanel.transform, side.cancel);
		AddButton("Discuss", side.transform, side.discuss);
		side.discussPanel = back.discussPanel = AddHidden("Discuss Panel", side.transform);
		AddButton("Reddit", side.discussPanel.transform, side.redditLink);
		AddButton("Close Discuss", side.discussPanel.transform, side.closeDiscuss);
		AddButton("About", side.transform, side.about);
		side.aboutPanel = back.aboutPanel = AddHidden("About Panel", side.transform);
		var site = Make("Site", side.aboutPanel.transform).AddComponent<URL>();
		Clickable(site.gameObject, site.r6mapsLink);
		AddButton("Close About", side.aboutPanel.transform, side.closeAbout);
		callouts.calloutsImage = AddButton("Callouts", side.transform, callouts.toggleCallouts).GetComponent<Image>();
		callouts.calloutsOn = new Sprite("callouts on");
		callouts.calloutsOff = new Sprite("callouts off");
		cameras.cameraImage = AddButton("Cameras", side.transform, cameras.toggleCameras).GetComponent<Image>();
		cameras.cameraOn = new Sprite("cameras on");
		cameras.cameraOff = new Sprite("cameras off");
		// The HUD and Sound buttons below also get a child named "Label". Labels carry no
		// Selectable, so Player.Tap never picks them.
		mapKey.buttonText = AddLabel("Label", AddButton("Map Key", side.transform, mapKey.toggleMapKey).transform, "MAP KEY");
		hud.HUDtext = AddLabel("Label", AddButton("HUD", side.transform, hud.toggleHUD).transform, "HUD ON");
		sound.soundText = AddLabel("Label", AddButton("Sound", side.transform, sound.toggleSound).transform, "SOUND ON");
		AddButton("Share", side.transform, share.takeScreenShot);
		// Share and BackButton both hold the side menu; takeScreenShot hides it before capturing.
		share.sideMenu = back.sideMenu = side.gameObject;

		share.screenshotPanel = back.screenshotPanel = AddHidden("Screenshot Panel", canvas);
		AddButton("Share Screenshot", share.screenshotPanel.transform, share.shareScreenShot);
		AddButton("Cancel Share", share.screenshotPanel.transform, share.cancelScreenShot);
		back.nativeShare = share;
		// The back key here is BackButton's; the disabled QuitButton only answers the panel's buttons.
		var quit = canvas.gameObject.AddComponent<QuitButton>();
		// The cancel button is named "Cancel Quit" because the main-menu confirm panel already has
		// a "Cancel", and Player.Tap finds buttons by name.
		quit.quitPanel = back.quitPanel = AddQuitPanel(canvas, quit, "Cancel Quit");
		quit.enabled = false;
		select.editTools = back.editTools = AddHidden("Edit Tools", canvas);

		hud.toggleMode = mode;
		// The HUD list holds the controls ToggleHUD switches together, including the trash, the
		// centre indicator and the icons panel.
		hud.HUD.AddRange(new[] { mode.gameObject, mode.pathWidth.gameObject, mode.pathColor.gameObject, drawing.undoButton.gameObject,
			drawing.redoButton.gameObject, drawing.clearButton.gameObject, movement.zoomIn.gameObject, movement.zoomOut.gameObject,
			movement.lockButton.gameObject, floorUp.gameObject, floorDown.gameObject, objectiveButton.gameObject,
			objective.objectiveLocation.gameObject, locationText.gameObject, addIcon.gameObject, trash, mode.centerIndicator, iconsPanel });
	}

	/// <summary>
	/// A map object, inactive until LoadMap picks it: floor art, callouts with a header per floor,
	/// cams, the objective area and the objective markers.
	/// </summary>
	static GameObject AddMap(string name, List<MapObjectives> objectives) {
		// Each map starts inactive and non-UI, so none of its children run until LoadMap.Awake
		// activates the chosen one.
		GameObject map = AddHidden(name, null, false);
		string[] floors = { "B", "1F", "2F" };
		// floor runs from -1 to 1 and floors[floor + 1] names it: -1 is "B", 0 is "1F", 1 is "2F".
		// Only floor 0's renderer starts enabled.
		for (int floor = -1; floor <= 1; floor++) {
			GameObject art = Make("Floor " + floors[floor + 1], map.transform, false);
			var renderer = art.AddComponent<SpriteRenderer>();
			// The sprite name joins the map and floor, for example "MAP A 2F".
			renderer.sprite = new Sprite(name + " " + floors[floor + 1]);
			renderer.enabled = floor == 0;
			art.AddComponent<BoxCollider2D>();
			var icon = art.AddComponent<SpriteIcon>();
			icon.spriteNumber = -1;
			icon.floorNumber = floor;
		}
		GameObject callouts = Make("Callouts", map.transform);
		callouts.AddComponent<Canvas>();
		callouts.AddComponent<Callouts>();
		// The headers follow the same floor numbering, and only the 1F header's Text starts
		// enabled.
		for (int floor = -1; floor <= 1; floor++) {
			Text header = AddLabel(floors[floor + 1], callouts.transform, floors[floor + 1]);
			header.enabled = floor == 0;
			var text = header.gameObject.AddComponent<CustomText>();
			text.textNumber = -1;
			text.floorNumber = floor;
		}
		foreach (string cam in new[] { "Cam 1", "Cam 2" }) {
			GameObject icon = Make(cam, map.transform, false);
			icon.AddComponent<SpriteRenderer>();
			icon.AddComponent<Cam>();
		}
		GameObject area = Make("Objective Area", map.transform, false);
		// The objective area's renderer starts off.
		area.AddComponent<SpriteRenderer>().enabled = false;
		area.AddComponent<Objective>();

		var markers = Make("Objectives", map.transform, false).AddComponent<MapObjectives>();
		objectives.Add(markers);
		// Markers exist only for 1F and 2F, so each list's index 0 is 1F and index 1 is 2F.
		foreach (string floor in new[] { "1F", "2F" }) {
			markers.Hostages.Add(AddHidden("Hostage " + floor, markers.transform, false));
			markers.Secures.Add(AddHidden("Secure " + floor, markers.transform, false));
			GameObject bomb = AddHidden("Bomb " + floor, markers.transform, false);
			GameObject a = AddHidden("A", bomb.transform, false), b = AddHidden("B", bomb.transform, false);
			// Each BombA is handed its sibling B under the same bomb object.
			a.AddComponent<BombA>().BombB = b;
			markers.Bombs.Add(bomb);
			markers.BombAs.Add(a);
			markers.BombBs.Add(b);
		}
		return map;
	}

	static Camera AddCamera() {
		var camera = Make("Main Camera", null, false).AddComponent<Camera>();
		// Both scenes call this, giving an orthographic height of 14 units centred on the origin,
		// 10 units back on z.
		camera.orthographicSize = 7;
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	static T Manager<T>() where T : Component {
		// Manager objects are named by the component type and are non-UI roots.
		return Make(typeof(T).Name, null, false).AddComponent<T>();
	}

	/// <summary>
	/// mapNumbers are indices into MapNames; each becomes a clickable SelectMap in a hidden group
	/// under the map list.
	/// </summary>
	static void AddGroup(Transform maps, string name, params int[] mapNumbers) {
		GameObject group = AddHidden(name, maps);
		foreach (int number in mapNumbers) {
			var select = Make(MapNames[number], group.transform).AddComponent<SelectMap>();
			select.mapNumber = number;
			Clickable(select.gameObject, select.loadMap);
		}
	}

	static GameObject AddQuitPanel(Transform parent, QuitButton quit, string cancel) {
		GameObject panel = AddHidden("Quit Panel", parent);
		AddButton("Quit", panel.transform, quit.closeApplication);
		AddButton(cancel, panel.transform, quit.cancelClose);
		return panel;
	}

	static GameObject Make(string name, Transform parent, bool ui = true) {
		// With ui left true the object gets a RectTransform, which the cast on the trash's
		// transform relies on. World objects pass false to get a plain transform, and a null
		// parent leaves the object at the root.
		GameObject gameObject = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		gameObject.transform.SetParent(parent);
		return gameObject;
	}

	static GameObject AddHidden(string name, Transform parent, bool ui = true) {
		GameObject gameObject = Make(name, parent, ui);
		// Deactivated after parenting, so the object and everything later placed under it stay
		// inactive until something calls SetActive(true).
		gameObject.SetActive(false);
		return gameObject;
	}

	static Text AddLabel(string name, Transform parent, string text) {
		// Labels always go on a UI object, keeping the Text defaults of white and size 14 apart
		// from the text.
		var label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Clickable(GameObject gameObject, UnityAction onClick, bool interactable = true) {
		// The Image goes on alongside the Button, so callers can fetch it with
		// GetComponent<Image>() to swap sprites.
		gameObject.AddComponent<Image>();
		var button = gameObject.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		button.interactable = interactable;
		return button;
	}

	static Button AddButton(string name, Transform parent, UnityAction onClick, bool interactable = true) {
		// The button gets a fresh UI object of the given name, unlike Clickable, which reuses an
		// existing one.
		return Clickable(Make(name, parent), onClick, interactable);
	}
}
