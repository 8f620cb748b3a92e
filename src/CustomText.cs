using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Handles the showing/hiding and removal of map text based on the current floor and whether the map is locked
/// </summary>
public class CustomText : MonoBehaviour {
    public Text text;
    public int textNumber;
    public int floorNumber;
    public int colorNumber;
    //Used for map text that needs to be shown regardless of floor
    public bool allFloors;

    public delegate bool CurrentMode();
    public static event CurrentMode getMode;

    /// <summary>
    /// Subscribe to events from clear text, floor changes, and whether the map is locked
    /// </summary>
    private void OnEnable() {
        // Each text subscribes only while enabled, so hidden text does not react to clears or
        // floor changes.
        DrawingManager.ClearText += clearText;
        TextManager.UpdateFloor += updateFloor;
        CameraMovement.toggleLock += lockSprite;
    }

    /// <summary>
    /// Unsubscribe
    /// </summary>
    private void OnDisable() {
        DrawingManager.ClearText -= clearText;
        TextManager.UpdateFloor -= updateFloor;
        CameraMovement.toggleLock -= lockSprite;
    }

    /// <summary>
    /// Sets up text and checks the map lock mode
    /// </summary>
    private void Start() {
        // Start runs after OnEnable, so text is only assigned here. An event arriving before Start
        // would use the inspector value of text.
        text = gameObject.GetComponent<Text>();
        // Applies the current lock state at once, since text created later missed earlier
        // toggleLock events.
        lockSprite(getMode());
    }

    /// <summary>
    /// Enables/disbles text based on floor setting and current floor
    /// </summary>
    /// <param name="currentFloor">
    /// Currently viewed floor
    /// </param>
    private void updateFloor(int currentFloor) {
        //If this text is on the current floor
        if (floorNumber == currentFloor) {
            // Only text on the current floor or with allFloors set stays visible; allFloors text
            // is never hidden here.
            text.enabled = true;
        }
        //Only hide if this text's allFloors is false
        else if (!allFloors) {
            text.enabled = false;
        }
    }

    /// <summary>
    /// Removes text
    /// </summary>
    /// <param name="pathAmount">Unused</param>
    /// <param name="currentFloor">Unused</param>
    private void clearText(int pathAmount, int currentFloor) {
        //-1 text is used in Callouts for the current floor header, it's not able to be deleted
        if (textNumber >= 0) {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Subscribed to toggleLock event, sets text draggability
    /// </summary>
    /// <param name="raycasterEnabled">
    /// True - Text set for dragging
    /// False - Text dragging is disabled
    /// </param>
    private void lockSprite(bool raycasterEnabled) {
        if (raycasterEnabled) {
            // When raycastTarget is off, the text ignores touches, so it cannot be dragged while
            // the map is locked.
            text.raycastTarget = true;
        }
        else {
            text.raycastTarget = false;
        }
    }
}
