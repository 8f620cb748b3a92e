/*
 * Subscribes to static events while the object is active and enabled: one clicked event turns the
 * edit tools on, and six deselect events from other scripts turn them off.
 */
using UnityEngine;

/// <summary>
/// Shows the edit tools for a clicked icon or text, and hides them on every deselect event.
/// </summary>
public class SelectObject : MonoBehaviour {

	public GameObject editTools;

	/// <summary>
	/// Static events outlive this object, so each subscription here is undone in OnDisable; once
	/// disabled or inactive, no further calls reach it.
	/// </summary>
	void OnEnable () {
		DragSprite.SpriteClicked += selectObject;
		BackButton.deselectObject += deselectObject;
		CameraMovement.deselectObject += deselectObject;
		ToggleMode.deselectObject += deselectObject;
		DrawingManager.deselectObject += deselectObject;
		SpriteManager.deselectObject += deselectObject;
		SideMenu.deselectObject += deselectObject;
	}

	void OnDisable () {
		DragSprite.SpriteClicked -= selectObject;
		BackButton.deselectObject -= deselectObject;
		CameraMovement.deselectObject -= deselectObject;
		ToggleMode.deselectObject -= deselectObject;
		DrawingManager.deselectObject -= deselectObject;
		SpriteManager.deselectObject -= deselectObject;
		SideMenu.deselectObject -= deselectObject;
	}

	/// <summary>
	/// The selected object is unused, so every click shows the same tools.
	/// </summary>
	void selectObject (GameObject selected) {
		editTools.SetActive(true);
	}

	void deselectObject () {
		editTools.SetActive(false);
	}
}
