// The jobs of the map scene, played through the player, with the rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the map scene through a Player fed text lines: taps on named buttons, touch, move and lift
/// at screen pixels, clicks and drags on numbered placed items, typed text and the back key. Play's
/// lookups then read the scene by object name. Play.At checks world positions, and the expected
/// numbers fit a 1920 by 1080 screen with the camera starting at size 7 over the origin. Some tests
/// make a new Player to see which settings stay. One test changes Screen.width and sets it back in
/// a finally block, so later tests still see 1920.
/// </summary>
public class MapTests {
	/// <summary>
	/// The Color Border takes this grey in look mode, while Width and Color are off; an alpha of
	/// 128/255 makes it about half see-through.
	/// </summary>
	static readonly Color Grey = new Color(200 / 255f, 200 / 255f, 200 / 255f, 128 / 255f);

	[Fact]
	public void OneFingerDragPansInsideTheBoundsAndDeselects() {
		// "click 1" selects the first placed item and opens its Edit Tools; the touch that follows
		// closes them before the pan is measured.
		Player player = Play.Map("tap Add Icon", "tap Misc 0", "click 1", "tap Zoom In");
		Assert.NotNull(Play.Find("Edit Tools"));
		player.Lines("touch 400 300");
		Assert.Null(Play.Find("Edit Tools"));
		// At size 6 the view is 21.33 x 12 units: 100 pixels across are 1.11 units.
		player.Lines("move 300 350");
		// The finger moves 100 pixels left and 50 up, so the camera goes the other way: 1.11 right
		// and 50 × 12/1080 = 0.56 down.
		Play.At(1.11f, -0.56f, Camera.main.transform.position);
		player.Lines("move 0 1000");
		// A further 300 left and 650 up would carry the camera past the edge, so it stops at
		// (1.83, −1). With a half view of 10.67 by 6, that puts the map's edges 12.5 and 7 units
		// from the centre.
		Play.At(1.83f, -1, Camera.main.transform.position);
	}

	[Fact]
	public void ZoomStepsBetweenTwoAndSevenAndPinchPullsTheCameraBackInside() {
		Player player = Play.Map("tap Zoom Out");
		// The camera starts at the largest size, 7, so Zoom Out cannot be used until Zoom In has
		// been tapped once.
		Assert.Contains("Zoom Out is not interactable", Play.Output.ToString());
		player.Lines("tap Zoom In");
		Assert.Equal(6f, Camera.main.orthographicSize);
		Assert.True(Play.Interactable("Zoom Out"));
		player.Lines("tap Zoom In", "tap Zoom In", "tap Zoom In", "tap Zoom In");
		// Each tap changes the size by 1. From 6, four taps reach 2, the smallest, and Zoom In
		// turns off.
		Assert.Equal(2f, Camera.main.orthographicSize);
		Assert.False(Play.Interactable("Zoom In"));

		player.Lines("touch 1800 1000", "move 0 0", "lift");
		// At size 2 one pixel is 4/1080 units, so 1800 and 1000 pixels move the camera 6.67 and
		// 3.70, still inside the edges.
		Play.At(6.67f, 3.7f, Camera.main.transform.position);
		// Fingers 600 pixels apart close to 400, then to 120: the size grows by the change over 60.
		player.Lines("touch 660 540 1260 540", "move 760 540 1160 540");
		Assert.Equal(5.33f, Camera.main.orthographicSize, 2);
		// At size 5.33 the half view is 9.48 by 5.33, so the camera is pulled back to 12.5 − 9.48
		// = 3.02 and 7 − 5.33 = 1.67.
		Play.At(3.02f, 1.67f, Camera.main.transform.position);
		player.Lines("move 900 540 1020 540", "lift");
		// Closing from 400 to 120 pixels adds 280/60 = 4.67, which would give about 10, so the
		// size is held at 7. At 7 the half view is 12.44 wide, leaving 0.06 of room in x and none
		// in y.
		Assert.Equal(7f, Camera.main.orthographicSize);
		Assert.False(Play.Interactable("Zoom Out"));
		Assert.True(Play.Interactable("Zoom In"));
		Play.At(0.06f, 0, Camera.main.transform.position);

		// On a 20:9 phone the view at size 6 is wider than the map: the camera is held at the centre.
		Screen.width = 2400;
		// At 2400 pixels the half width at size 6 is 13.33, more than the 12.5 to the edge.
		try {
			player.Lines("tap Zoom In");
			Play.At(0, 0, Camera.main.transform.position);
		} finally {
			Screen.width = 1920;
		}
	}

	[Fact]
	public void LockStopsClicksAndDragsOnIconsAndTexts() {
		Player player = Play.Map("tap Add Icon", "tap Misc 0", "tap Add Icon", "tap Create Text", "tap Lock");
		// Lock takes both kinds of placed item out of hit-testing: icons through the camera's 2D
		// raycaster and texts through their own raycast target.
		Assert.False(Play.Get<Physics2DRaycaster>("Main Camera").enabled);
		Assert.Equal("lock", Play.Sprite("Lock"));
		Assert.All(Play.All<Text>().Where(text => text.GetComponent<CustomText>() != null), text => Assert.False(text.raycastTarget));
		player.Lines("click 1", "drag 2 1200 700");
		// Neither the click on item 1 nor the drag of item 2 lands, so no Edit Tools open and the
		// icon stays at the centre.
		Assert.Contains("item 1 is not hit", Play.Output.ToString());
		Assert.Contains("item 2 is not hit", Play.Output.ToString());
		Assert.Null(Play.Find("Edit Tools"));
		Play.At(0, 0, Play.Find("Icon Template(Clone)").transform.position);

		// Unlocking restores hit-testing, and a click on item 2, the text, opens Edit Tools.
		player.Lines("tap Lock", "click 2");
		Assert.Equal("unlock", Play.Sprite("Lock"));
		Assert.All(Play.All<Text>().Where(text => text.GetComponent<CustomText>() != null), text => Assert.True(text.raycastTarget));
		Assert.NotNull(Play.Find("Edit Tools"));
	}

	[Fact]
	public void ModeSwitchesBetweenPanningAndDrawing() {
		Player player = Play.Map("tap Mode", "tap Zoom In", Play.Stroke);
		// In draw mode the stroke makes one path and leaves the camera at the centre where Zoom In
		// put it; Width and Color turn on and the Center Indicator goes.
		Assert.Equal("draw", Play.Sprite("Mode"));
		Assert.True(Play.Interactable("Width") && Play.Interactable("Color"));
		Assert.Equal(Color.white, Play.Get<Image>("Color Border").color);
		Assert.Null(Play.Find("Center Indicator"));
		Assert.Single(Play.Paths());
		Play.At(0, 0, Camera.main.transform.position);

		player.Lines("tap Mode", Play.Stroke);
		// In look mode the same stroke draws nothing new and pans instead. It ends at x −1.11,
		// which is 100 pixels of travel at size 6, and at the lower edge, y −1.
		Assert.Equal("look", Play.Sprite("Mode"));
		Assert.False(Play.Interactable("Width") || Play.Interactable("Color"));
		Assert.Equal(Grey, Play.Get<Image>("Color Border").color);
		Assert.NotNull(Play.Find("Center Indicator"));
		Assert.Single(Play.Paths());
		Play.At(-1.11f, -1, Camera.main.transform.position);
	}

	[Fact]
	public void StrokeDrawsAPathFromTheTouchedPointAndATapDrawsNone() {
		Player player = Play.Map("tap Mode", "touch 500 500", "lift");
		// A touch lifted without moving draws no path, so Undo stays off.
		Assert.Empty(Play.Paths());
		Assert.False(Play.Interactable("Undo"));

		player.Lines("touch 1200 700");
		DrawingPath path = Play.Paths().Single();
		// The path starts under the finger: at size 7 a pixel is 14/1080 units, so (1200 − 960,
		// 700 − 540) pixels map to (3.11, 2.07).
		Play.At(3.11f, 2.07f, path.transform.position);
		player.Lines("move 1300 800", "lift");
		Assert.Equal("White Path(Clone)", path.gameObject.name);
		// With nothing changed, strokes are white at width 0.05 and belong to floor 0, the floor
		// shown at the start.
		Assert.Equal(0.05f, path.GetComponent<TrailRenderer>().startWidth);
		Assert.Equal(0, path.floorNumber);
		Assert.True(Play.Interactable("Undo") && Play.Interactable("Clear"));
		Assert.False(Play.Interactable("Redo"));
	}

	[Fact]
	public void WidthAndColorCycleForLaterStrokes() {
		Player player = Play.Map("tap Mode", "tap Width", "tap Color", Play.Stroke);
		// Width cycles medium, large (0.1), small; Color goes white, red, and then back to white
		// after two more taps.
		Assert.Equal("large path", Play.Sprite("Width"));
		Assert.Equal(Color.red, Play.Get<Image>("Color").color);
		Assert.Equal("Red Path(Clone)", Play.Paths()[0].gameObject.name);
		Assert.Equal(0.1f, Play.Paths()[0].GetComponent<TrailRenderer>().startWidth);

		player.Lines("tap Width");
		Assert.Equal("small path", Play.Sprite("Width"));
		// Two Width taps from small and two Color taps from red return to medium (0.05) and white
		// for the next path.
		player.Lines("tap Width", "tap Color", "tap Color", Play.Stroke);
		Assert.Equal("medium path", Play.Sprite("Width"));
		Assert.Equal(Color.white, Play.Get<Image>("Color").color);
		Assert.Equal("White Path(Clone)", Play.Paths()[1].gameObject.name);
		Assert.Equal(0.05f, Play.Paths()[1].GetComponent<TrailRenderer>().startWidth);
	}

	[Fact]
	public void UndoHidesRedoShowsOnItsFloorAndAStrokeDiscardsTheUndone() {
		Player player = Play.Map("tap Mode", Play.Stroke, Play.Stroke, "tap Undo");
		DrawingPath[] paths = Play.Paths();
		// Undo hides the last path by turning off its TrailRenderer instead of removing it.
		Assert.True(paths[0].GetComponent<TrailRenderer>().enabled);
		Assert.False(paths[1].GetComponent<TrailRenderer>().enabled);
		Assert.True(Play.Interactable("Undo") && Play.Interactable("Redo"));
		player.Lines("tap Redo");
		Assert.True(paths[1].GetComponent<TrailRenderer>().enabled);
		Assert.False(Play.Interactable("Redo"));

		// A path redone while another floor is shown is visible once its floor is back, but an
		// undone path stays hidden through a change of floor.
		player.Lines("tap Undo", "tap Floor Up", "tap Redo", "tap Floor Down");
		Assert.True(paths[1].GetComponent<TrailRenderer>().enabled);
		player.Lines("tap Undo", "tap Floor Up", "tap Floor Down");
		Assert.False(paths[1].GetComponent<TrailRenderer>().enabled);

		// Undo then Redo takes back only the first path, so the second stays undone and the new
		// stroke discards it. The == check goes through UnityEngine.Object, where a destroyed
		// object equals null.
		player.Lines("tap Undo", "tap Redo", Play.Stroke);
		Assert.True(paths[1] == null);
		Assert.Equal(2, Play.Paths().Length);
		Assert.False(Play.Interactable("Redo"));
	}

	[Fact]
	public void ClearAllRemovesWhatTheTogglesChooseAndKeepsTheTemplates() {
		Player player = Play.Map("tap Mode", Play.Stroke, "tap Add Icon", "tap Attacker 0", "tap Add Icon", "tap Create Text", "tap Clear");
		Assert.NotNull(Play.Find("Clear Panel"));
		// Cancel Clear closes the panel and removes nothing.
		player.Lines("tap Cancel Clear");
		Assert.Null(Play.Find("Clear Panel"));
		Assert.Single(Play.Paths());

		// With Icons tapped off, Clear All removes the paths and texts and empties the undo
		// history, but the icon remains.
		player.Lines("tap Clear", "tap Icons", "tap Clear All");
		Assert.Null(Play.Find("Clear Panel"));
		Assert.Empty(Play.Paths());
		Assert.False(Play.Interactable("Undo") || Play.Interactable("Redo"));
		Assert.Equal(0, Play.Active("Text Template(Clone)"));
		Assert.Equal(1, Play.Active("Icon Template(Clone)"));
		// The Icons toggle keeps its state, so the next tap turns it back on; Clear All then
		// removes the icon, and its button is usable again with a count of 1.
		player.Lines("tap Clear", "tap Icons", "tap Clear All", "tap Add Icon");
		Assert.Equal(0, Play.Active("Icon Template(Clone)"));
		Assert.True(Play.Interactable("Attacker 0"));
		Assert.Equal("1", Play.Label("Attacker 0"));
		// Clearing removes only clones: each template and each floor's art and header still counts
		// once.
		Assert.All(new[] { "White Path", "Red Path", "Blue Path", "Icon Template", "Text Template", "Floor B", "Floor 1F", "Floor 2F", "B", "1F", "2F" },
			name => Assert.Equal(1, Play.Active(name)));
	}

	[Fact]
	public void IconButtonsPlaceAtTheCentreAndCountWhatIsLeft() {
		Player player = Play.Map("tap Add Icon");
		// Add Icon opens the panel and shows its cancel sprite; each label is the number of uses
		// left.
		Assert.Equal("cancel add", Play.Sprite("Add Icon"));
		Assert.Equal("1", Play.Label("Attacker 0"));
		Assert.Equal("3", Play.Label("Gadget 0"));
		player.Lines("tap Attacker 0");
		Assert.Null(Play.Find("Icons Panel"));
		Assert.Equal("add icon", Play.Sprite("Add Icon"));
		// A chosen icon closes the panel and is placed at the origin on floor 0, with the sprite
		// of its button.
		GameObject icon = Play.Find("Icon Template(Clone)");
		Play.At(0, 0, icon.transform.position);
		Assert.Equal("Attacker 0", icon.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, icon.GetComponent<SpriteIcon>().floorNumber);

		// The first button's single use leaves it off with an empty label, while the button
		// numbered 1 still works; Gadget 0 drops from 3 to 2, and Misc 0 still works after two
		// uses.
		player.Lines("tap Add Icon", "tap Gadget 0", "tap Add Icon", "tap Misc 0", "tap Add Icon", "tap Misc 0", "tap Add Icon");
		Assert.False(Play.Interactable("Attacker 0"));
		Assert.Equal("", Play.Label("Attacker 0"));
		Assert.True(Play.Interactable("Attacker 1"));
		Assert.Equal("2", Play.Label("Gadget 0"));
		Assert.True(Play.Interactable("Misc 0"));
	}

	[Fact]
	public void DraggedItemsFollowTheFingerAndTheTrashDeletesThem() {
		Player player = Play.Map("tap Add Icon", "tap Misc 0", "drag 1 1200 700");
		// A dragged item lands under the finger by the same scale as a stroke at size 7: (1200,
		// 700) pixels map to (3.11, 2.07).
		Play.At(3.11f, 2.07f, Play.Find("Icon Template(Clone)").transform.position);
		player.Lines("tap Zoom In", "touch 400 300", "move 300 350", "lift");
		Play.At(1.11f, -0.56f, Camera.main.transform.position);

		// Items can still be dragged in draw mode. Dropped on the Trash at (1800, 100), the icon
		// is gone and the Trash is white afterwards.
		player.Lines("tap Mode", "drag 1 1800 100");
		Assert.Equal(0, Play.Active("Icon Template(Clone)"));
		Assert.Equal(Color.white, Play.Get<Image>("Trash").color);
		player.Lines(Play.Stroke);
		Assert.Single(Play.Paths());
		// The stroke then draws a path and leaves the earlier pan where it was.
		Play.At(1.11f, -0.56f, Camera.main.transform.position);
	}

	[Fact]
	public void TextToolsSetWhatCreateTextPlaces() {
		Player player = Play.Map("tap Add Icon", "tap Edit Text", "type A text of more than twenty letters");
		// Typed text is cut to 20 characters, keeping the trailing space.
		Assert.Equal("A text of more than ", Play.Text("Text Input"));
		player.Lines("tap Edit Text", "type");
		// Typing nothing gives the default "text".
		Assert.Equal("text", Play.Text("Text Input"));
		player.Lines("tap Edit Text", "type Hi", "tap Text Size", "tap Text Color");
		Assert.Equal("large text", Play.Sprite("Text Size"));
		Assert.Equal(Color.red, Play.Get<Image>("Text Color").color);
		player.Lines("tap Create Text");
		Assert.Null(Play.Find("Icons Panel"));
		Text text = Play.Get<Text>("Text Template(Clone)");
		// Create Text uses the typed text, size and colour, where large is font size 20, and
		// places the text at the origin on floor 0.
		Assert.Equal(("Hi", 20, Color.red, 0), (text.text, text.fontSize, text.color, text.GetComponent<CustomText>().floorNumber));
		Play.At(0, 0, text.transform.position);

		// Size and colour stay set between openings of the panel. Two Size taps from large reach
		// medium, and four Color taps in all return to white.
		player.Lines("tap Add Icon", "tap Text Size", "tap Text Size", "tap Text Color", "tap Text Color", "tap Text Color");
		Assert.Equal("medium text", Play.Sprite("Text Size"));
		Assert.Equal(Color.white, Play.Get<Image>("Text Color").color);
		player.Lines("tap Create Text");
		// Font sizes come in creation order: 20 for the first text and 15 for the medium one.
		Assert.Equal(new[] { 20, 15 }, Play.All<Text>().Where(each => each.gameObject.name == "Text Template(Clone)").Select(each => each.fontSize));
	}

	[Fact]
	public void FloorsShowTheirArtHeadersAndItems() {
		Player player = Play.Map("tap Floor Up");
		// Floor Up from the start floor shows only 2F's art and header.
		Assert.Equal(new[] { false, false, true }, new[] { "Floor B", "Floor 1F", "Floor 2F" }.Select(name => Play.Get<SpriteRenderer>(name).enabled));
		Assert.Equal(new[] { false, false, true }, new[] { "B", "1F", "2F" }.Select(name => Play.Get<Text>(name).enabled));
		player.Lines("tap Mode", Play.Stroke, "tap Add Icon", "tap Misc 0", "tap Add Icon", "tap Create Text");
		SpriteIcon icon = Play.Get<SpriteIcon>("Icon Template(Clone)");
		CustomText text = Play.Get<CustomText>("Text Template(Clone)");
		TrailRenderer path = Play.Paths()[0].GetComponent<TrailRenderer>();
		// Items made on 2F carry floor number 1, one above the start floor's 0.
		Assert.Equal((1, 1, 1), (Play.Paths()[0].floorNumber, icon.floorNumber, text.floorNumber));
		Assert.True(path.enabled && icon.sprite.enabled && text.text.enabled);

		player.Lines("tap Floor Down");
		Assert.Equal(new[] { false, true, false }, new[] { "Floor B", "Floor 1F", "Floor 2F" }.Select(name => Play.Get<SpriteRenderer>(name).enabled));
		// Going down hides them, since each item shows only on its own floor.
		Assert.False(path.enabled || icon.sprite.enabled || text.text.enabled);
		player.Lines("tap Floor Down");
		Assert.True(Play.Get<Text>("B").enabled);
	}

	[Fact]
	public void ObjectiveCyclesTypesAndLocationCyclesTheirLocations() {
		// Markers are counted by their parent's name because a floor header is also named B.
		int Markers(string name) => Engine.Objects().Count(each => each.name == name && each.activeInHierarchy && each.transform.parent.gameObject.name.StartsWith("Bomb"));
		Player player = Play.Map("tap Objective");
		Assert.Equal("HOSTAGE", Play.Text("Objective Text"));
		// The first tap chooses HOSTAGE with Location at ALL, so both floors' markers show.
		Assert.Equal(2, Play.Active("Hostage 1F") + Play.Active("Hostage 2F"));
		Assert.Equal("ALL", Play.Text("Location Text"));
		Assert.True(Play.Interactable("Location"));
		Assert.True(Play.Get<SpriteRenderer>("Objective Area").enabled);
		player.Lines("tap Location");
		Assert.Equal(("Hostage 1F", 1, 0), (Play.Text("Location Text"), Play.Active("Hostage 1F"), Play.Active("Hostage 2F")));
		player.Lines("tap Location");
		Assert.Equal(("Hostage 2F", 0, 1), (Play.Text("Location Text"), Play.Active("Hostage 1F"), Play.Active("Hostage 2F")));
		player.Lines("tap Location");
		Assert.Equal(("ALL", 1, 1), (Play.Text("Location Text"), Play.Active("Hostage 1F"), Play.Active("Hostage 2F")));

		player.Lines("tap Objective");
		// A new objective puts Location back to ALL, so both Secure markers show and the hostage
		// ones hide.
		Assert.Equal(("SECURE", 2, 0), (Play.Text("Objective Text"), Play.Active("Secure 1F") + Play.Active("Secure 2F"), Play.Active("Hostage 1F")));
		player.Lines("tap Objective");
		// BOMB has one A and one B marker on each floor.
		Assert.Equal(("BOMB", 2, 2, 0), (Play.Text("Objective Text"), Markers("A"), Markers("B"), Play.Active("Secure 1F")));
		player.Lines("tap Location");
		Assert.Equal(("Bomb 1F", 1, 1), (Play.Text("Location Text"), Markers("A"), Markers("B")));
		Assert.True(Play.Get<SpriteRenderer>("Objective Area").enabled);

		player.Lines("tap Objective");
		// After BOMB comes NONE, which hides every marker and the area and turns Location off with
		// N/A.
		Assert.Equal(("NONE", "N/A", 0, 0, 0), (Play.Text("Objective Text"), Play.Text("Location Text"), Markers("A"), Markers("B"), Play.Active("Bomb 1F")));
		Assert.False(Play.Interactable("Location"));
		Assert.False(Play.Get<SpriteRenderer>("Objective Area").enabled);
	}

	[Fact]
	public void CalloutsShowAndHideAndAreRemembered() {
		Player player = Play.Map("tap Menu");
		Assert.False(Play.Get<Canvas>("Callouts").enabled);
		player.Lines("tap Callouts");
		Assert.True(Play.Get<Canvas>("Callouts").enabled);
		Assert.Equal("callouts on", Play.Sprite("Callouts"));
		// The setting outlives a new Player that opens MAP B.
		new Player().Lines("tap MAP B");
		Assert.True(Play.Get<Canvas>("Callouts").enabled);
		player.Lines("tap Menu", "tap Callouts");
		Assert.False(Play.Get<Canvas>("Callouts").enabled);
		Assert.Equal("callouts off", Play.Sprite("Callouts"));
	}

	[Fact]
	public void CamerasShowAndHideAndAreRemembered() {
		Player player = Play.Map("tap Menu");
		Assert.False(Play.Get<SpriteRenderer>("Cam 1").enabled);
		player.Lines("tap Cameras");
		Assert.True(Play.Get<SpriteRenderer>("Cam 1").enabled && Play.Get<SpriteRenderer>("Cam 2").enabled);
		Assert.Equal("cameras on", Play.Sprite("Cameras"));
		new Player().Lines("tap MAP B");
		Assert.True(Play.Get<SpriteRenderer>("Cam 2").enabled);
		player.Lines("tap Menu", "tap Cameras");
		Assert.False(Play.Get<SpriteRenderer>("Cam 2").enabled);
		Assert.Equal("cameras off", Play.Sprite("Cameras"));
	}

	[Fact]
	public void MapKeyShowsAndHidesAndIsRemembered() {
		Player player = Play.Map("tap Menu");
		Assert.NotNull(Play.Find("Map Key Panel"));
		player.Lines("tap Map Key");
		Assert.Null(Play.Find("Map Key Panel"));
		Color grey = new Color(150 / 255f, 150 / 255f, 150 / 255f, 1);
		// Hiding the key greys the label of the button's first child to 150/255.
		Assert.Equal(grey, Play.Get<Button>("Map Key").transform.GetChild(0).GetComponent<Text>().color);
		new Player().Lines("tap MAP B");
		Assert.Null(Play.Find("Map Key Panel"));
		player.Lines("tap Menu", "tap Map Key");
		Assert.NotNull(Play.Find("Map Key Panel"));
		Assert.Equal(Color.white, Play.Get<Button>("Map Key").transform.GetChild(0).GetComponent<Text>().color);
	}

	[Fact]
	public void HudHidesEveryPartAndShowsThemBackAsTheModeSays() {
		// Take(17) leaves out Icons Panel, which turning the HUD back on does not reopen.
		string[] parts = { "Mode", "Width", "Color", "Undo", "Redo", "Clear", "Zoom In", "Zoom Out", "Lock", "Floor Up", "Floor Down",
			"Objective", "Location", "Location Text", "Add Icon", "Trash", "Center Indicator", "Icons Panel" };
		Player player = Play.Map("tap Add Icon", "tap Menu", "tap HUD");
		Assert.All(parts, part => Assert.Null(Play.Find(part)));
		Assert.NotNull(Play.Find("Watermark"));
		Assert.Equal("HUD OFF", Play.Label("HUD"));
		player.Lines("tap HUD");
		Assert.All(parts.Take(17), part => Assert.NotNull(Play.Find(part)));
		Assert.Null(Play.Find("Icons Panel"));
		Assert.Null(Play.Find("Watermark"));
		Assert.Equal("HUD ON", Play.Label("HUD"));
		// In draw mode the HUD comes back without the Center Indicator.
		player.Lines("tap Mode", "tap HUD", "tap HUD");
		Assert.Null(Play.Find("Center Indicator"));
	}

	[Fact]
	public void MenuOpensAndClosesTheSideMenu() {
		// The side menu closes the Icons Panel, hides Add Icon and turns the title into BACK.
		Player player = Play.Map("tap Add Icon", "tap Menu");
		Assert.NotNull(Play.Find("Side Menu"));
		Assert.Equal("BACK", Play.Text("Title"));
		Assert.Equal("back", Play.Sprite("Menu"));
		Assert.Null(Play.Find("Icons Panel"));
		Assert.Null(Play.Find("Add Icon"));
		player.Lines("tap Menu");
		Assert.Null(Play.Find("Side Menu"));
		Assert.Equal("MAP B", Play.Text("Title"));
		Assert.Equal("menu", Play.Sprite("Menu"));
		Assert.NotNull(Play.Find("Add Icon"));
		// With the HUD off, closing the side menu leaves Add Icon hidden.
		player.Lines("tap Menu", "tap HUD", "tap Menu");
		Assert.Null(Play.Find("Add Icon"));
	}

	[Fact]
	public void MainMenuAsksThenLeavesTheMap() {
		Player player = Play.Map("tap Menu", "tap Main Menu");
		// Main Menu first asks through a panel; Confirm leaves for the main menu scene.
		Assert.NotNull(Play.Find("Main Menu Panel"));
		player.Lines("tap Cancel");
		Assert.Null(Play.Find("Main Menu Panel"));
		player.Lines("tap Main Menu", "tap Confirm");
		Assert.Null(Play.Find("HUD"));
		Assert.Equal("ALL MAPS", Play.Text("Map Name"));
	}

	[Fact]
	public void DiscussAndAboutOpenTheirPanelsAndAddresses() {
		Player player = Play.Map("tap Menu", "tap Discuss");
		Assert.NotNull(Play.Find("Discuss Panel"));
		player.Lines("tap Reddit", "tap Close Discuss", "tap About");
		Assert.Contains("OpenURL https://www.reddit.com/", Play.Output.ToString());
		Assert.Null(Play.Find("Discuss Panel"));
		Assert.NotNull(Play.Find("About Panel"));
		player.Lines("tap Site", "tap Close About");
		Assert.Contains("OpenURL http://www.", Play.Output.ToString());
		Assert.Null(Play.Find("About Panel"));
	}

	[Fact]
	public void BackKeyClosesOnlyTheTopmostLayer() {
		// Back closes the first open layer in this list's order, and Open reports open layers in
		// the same order.
		string[] layers = { "Screenshot Panel", "Quit Panel", "Clear Panel", "Discuss Panel", "About Panel", "Icons Panel", "Side Menu", "Edit Tools" };
		string Open() => string.Join(", ", layers.Where(layer => Play.Find(layer) != null));
		Player player = Play.Map("back", "tap Mode", Play.Stroke, "tap Add Icon", "tap Clear");
		// The first back opened the Quit Panel, which stays open under the others but is the first
		// to close.
		Assert.Equal("Quit Panel, Clear Panel, Icons Panel", Open());
		player.Lines("back");
		Assert.Equal("Clear Panel, Icons Panel", Open());
		player.Lines("back", "back");
		Assert.Equal("", Open());
		Assert.Equal("add icon", Play.Sprite("Add Icon"));

		player.Lines("tap Menu", "tap Discuss", "tap About", "back");
		// About was opened after Discuss, yet back closed Discuss: closing follows the list, not
		// the order of opening.
		Assert.Equal("About Panel, Side Menu", Open());
		player.Lines("back", "back");
		Assert.Equal("", Open());
		Assert.Equal("MAP B", Play.Text("Title"));

		// Back closes the Screenshot Panel and sets the Menu sprite back.
		player.Lines("tap Menu", "tap Share", "back");
		Assert.Equal("", Open());
		Assert.Equal("menu", Play.Sprite("Menu"));
		player.Lines("tap Menu", "tap Menu", "tap Add Icon", "tap Misc 0", "click 1");
		Assert.Equal("Edit Tools", Open());
		player.Lines("back");
		Assert.Equal("", Open());
		// With nothing open, back opens the Quit Panel.
		player.Lines("back");
		Assert.Equal("Quit Panel", Open());
	}

	[Fact]
	public void ShareCapturesThenHandsTheFileToTheShareSheet() {
		string file = Path.Combine(Application.persistentDataPath, "screenshot.png");
		// The old screenshot is deleted so that File.Exists shows this Share wrote the file.
		File.Delete(file);
		Player player = Play.Map("tap Zoom In", "tap Menu", "tap Share");
		Assert.True(File.Exists(file));
		Assert.Null(Play.Find("Side Menu"));
		Assert.NotNull(Play.Find("Screenshot Panel"));
		Assert.Null(Play.Find("Center Indicator"));
		Assert.Equal("back", Play.Sprite("Menu"));
		// While the Screenshot Panel is open a drag does not pan, so the camera stays at the
		// origin.
		player.Lines("touch 400 300", "move 300 350", "lift");
		Play.At(0, 0, Camera.main.transform.position);

		// Share Screenshot passes the PNG to an Android send intent as a file URI, closes the
		// panel and restores the Menu, Add Icon and the Center Indicator.
		player.Lines("tap Share Screenshot");
		Assert.Contains("startActivity android.content.Intent setAction(android.content.Intent.ACTION_SEND) setType(image/png) "
			+ "putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.parse(file://" + file + "))", Play.Output.ToString());
		Assert.Null(Play.Find("Screenshot Panel"));
		Assert.Equal("menu", Play.Sprite("Menu"));
		Assert.Equal("add icon", Play.Sprite("Add Icon"));
		Assert.NotNull(Play.Find("Center Indicator"));
		player.Lines("touch 400 300", "move 300 350", "lift");
		// Panning works again, by the same 1.11 and 0.56 as in the first test.
		Play.At(1.11f, -0.56f, Camera.main.transform.position);

		player.Lines("tap Menu", "tap Share", "tap Cancel Share");
		Assert.Null(Play.Find("Screenshot Panel"));
	}

	[Fact]
	public void ClickOnAPlacedIconOrTextShowsTheEditTools() {
		// Item 1 here is the created text, the only item placed.
		Player player = Play.Map("tap Add Icon", "tap Create Text", "click 1");
		Assert.NotNull(Play.Find("Edit Tools"));
		player.Lines("tap Mode");
		Assert.Null(Play.Find("Edit Tools"));
		// Dragging item 2 moves it without opening Edit Tools; a click on it does open them.
		player.Lines("tap Add Icon", "tap Misc 0", "drag 2 1000 600");
		Assert.Null(Play.Find("Edit Tools"));
		player.Lines("click 2");
		Assert.NotNull(Play.Find("Edit Tools"));
	}

	[Fact]
	public void QuitPanelOfTheMapCancelsOrQuits() {
		// On the map, back opens the Quit Panel too; Cancel Quit closes it without quitting.
		Player player = Play.Map("back", "tap Cancel Quit");
		Assert.Null(Play.Find("Quit Panel"));
		Assert.False(player.quit);
		player.Lines("back", "tap Quit");
		Assert.True(player.quit);
	}
}
