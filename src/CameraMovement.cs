using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Handles camera movement for all scenes where drawing on map occurs. Includes zoom in/out, camera movement, and
/// maximum zoom away from the map
/// </summary>
public class CameraMovement : MonoBehaviour {
    public Physics2DRaycaster raycaster;
    public Image lockButton;
    public Sprite lockSprite;
    public Sprite unlockSprite;

    public Button zoomIn;
    public Button zoomOut;

    float zoomSpeed = 1f;
    Vector3 touchPosition = Vector3.zero;
    Vector3 currentPosition = Vector3.zero;
    Vector3 cameraPosition = Vector3.zero;
    bool lookMode = true;
    /// <summary>
    /// The camera area is fixed at 25 by 14 world units, which CalcMinMax uses to keep the view
    /// over the map.
    /// </summary>
    float mapWidth = 25;
    float mapHeight = 14;
    float previousDistance;
    bool lookBegan = false;
    bool multiTouchEnded;
    /// <summary>
    /// Bounds stay at zero until the first zoom calls CalcMinMax, so panning is locked to the
    /// centre before then.
    /// </summary>
    float minX;
    float maxX;
    float minY;
    float maxY;

    public delegate string CurrentMode();
    public delegate void Deselect();
    public delegate void Mode(bool mode);

    public static event CurrentMode getMode;
    public static event Deselect deselectObject;
    public static event Mode toggleLock;

    /// <summary>
    /// If enabled, subscribe to events from various toggles
    /// </summary>
    private void OnEnable() {
        ToggleMode.CurrentMode += currentMode;
        // Dragging an icon and sharing a screenshot both pause panning through disableLooking.
        DragSprite.DraggingSprite += disableLooking;
        NativeShare.ShareScreenshot += disableLooking;
        CustomText.getMode += sendMode;
    }

    /// <summary>
    /// Unsubscribe from toggle events
    /// </summary>
    private void OnDisable() {
        ToggleMode.CurrentMode -= currentMode;
        DragSprite.DraggingSprite -= disableLooking;
        NativeShare.ShareScreenshot -= disableLooking;
        CustomText.getMode -= sendMode;
    }

    /// <summary>
    /// Handles the FSM for touch movement and zoom. Also calculates the maximum distance the camera can move away from the map
    /// when zooming in/out with pinchzoom
    /// </summary>
    private void Update() {
        if (lookMode) {
            // Iterate through all touches
            foreach (Touch t in Input.touches) {
                int i = t.fingerId;
                // Ignore all touches that are on top of canvas
                if (EventSystem.current.IsPointerOverGameObject(i)) {
                    lookBegan = false;
                    return;
                }
                else if (Input.touchCount > 0) {
                    lookBegan = true;
                }
                else {
                    lookBegan = false;
                }
            }

            if (lookBegan) {
                // Single Touch Inputs handled for touch/mouse, multi-touch only handled for android
                if (Input.touchCount == 1) {
                    // Mouse input stands in for the first touch, as Unity simulates it, so the
                    // drag start is recorded from Input.mousePosition.
                    if (Input.GetMouseButtonDown(0)) {
                        touchPosition = Input.mousePosition;
                        cameraPosition = transform.position;
                        // Touching empty map clears the current selection.
                        deselectObject();
                    }
                    if (Input.GetMouseButton(0)) {
                        // After a pinch ends, the remaining finger gets a new anchor so the camera
                        // does not jump to the lifted finger's offset.
                        if (multiTouchEnded) {
                            touchPosition = Input.mousePosition;
                            cameraPosition = transform.position;
                            multiTouchEnded = false;
                        }
                        currentPosition = Input.mousePosition;
                        MoveCam();
                    }
                }

                // Multi Touch Inputs implemented for android, mostly PinchZoom
                if (Input.touchCount == 2) {
                    // If one of the two touch inputs just began, store the distance between the two touches
                    if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began) {
                        // The distance is stored only on Began so the first Moved frame compares
                        // with a real starting gap.
                        previousDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                    }
                    // PinchZoom Implementation
                    else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) {
                        // Gets distance between touch inputs
                        float currentDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                        // Calculates difference in distance between touches, multiplies it with the zoom speed
                        float difference = (previousDistance - currentDistance) * zoomSpeed * Time.deltaTime;
                        Camera.main.orthographicSize += difference;
                        // Clamps value of zoom between 2 and 7
                        if (Camera.main.orthographicSize < 2f) {
                            Camera.main.orthographicSize = 2f;
                            // At either limit the matching button is disabled so it agrees with
                            // the pinch result.
                            zoomIn.interactable = false;
                        }
                        else if (Camera.main.orthographicSize > 7f) {
                            Camera.main.orthographicSize = 7f;
                            zoomOut.interactable = false;
                        }
                        else {
                            if (!zoomIn.interactable) {
                                zoomIn.interactable = true;
                            }
                            if (!zoomOut.interactable) {
                                zoomOut.interactable = true;
                            }
                        }
                        // Sets previousDistance to the current distance for future comparisons
                        previousDistance = currentDistance;
                        // Bounds depend on the zoom, so they are recalculated after every pinch
                        // step.
                        CalcMinMax();
                    }
                    // If one of the two touches just ended, the subsequent camera movement will need a new reference point in
                    // order to move the camera accordingly. will activate multiTouchEnded to let the new single touch know to
                    // get a new reference point for its camera movements
                    else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended) {
                        multiTouchEnded = true;
                    }
                }
            }

            // Resets the ortho size
            if (Camera.main.orthographicSize < 2f) {
                // This second clamp also catches size changes made outside the pinch branch.
                Camera.main.orthographicSize = 2f;
            }
            else if (Camera.main.orthographicSize > 7f) {
                Camera.main.orthographicSize = 7f;
            }
        }
    }

    /// <summary>
    /// Moves around the camera based on touch input
    /// </summary>
    private void MoveCam() {
        // Uses the camera's y as the screen point depth. An orthographic projection ignores depth
        // for x and y, so the pan result does not depend on it.
        currentPosition.z = touchPosition.z = cameraPosition.y;
        Vector3 direction = Camera.main.ScreenToWorldPoint(currentPosition) - Camera.main.ScreenToWorldPoint(touchPosition);
        // The direction is inverted so the map follows the finger rather than the camera.
        direction *= -1;
        Vector3 position = cameraPosition + direction;
        // The pan stays inside the bounds from the last CalcMinMax call.
        position.x = Mathf.Clamp(position.x, minX, maxX);
        position.y = Mathf.Clamp(position.y, minY, maxY);
        transform.position = position;
    }

    /// <summary>
    /// Calculates the maximum distance the camera can move away from center of map based on the Map and screen size
    /// </summary>
    private void CalcMinMax() {
        // Calculates current height and width in World Space
        float height = Camera.main.orthographicSize * 2;
        // For example, at size 5 on a 1920x1080 screen, height is 10 and width about 17.8, so maxX
        // is about 3.6 and maxY is 2.
        float width = height * Screen.width / Screen.height;
        // Calculates amount of map that is "off-screen"
        // If the view is wider than the map, maxX stays at 0 so the camera is held at the centre.
        maxX = Mathf.Max((mapWidth - width) / 2, 0);
        minX = -maxX;
        maxY = (mapHeight - height) / 2;
        minY = -maxY;
        // Sets maximum distance for where the camera can zoom out to
        Vector3 position = transform.position;
        // The current position is clamped at once so zooming out never leaves the view past the
        // map edge.
        position.x = Mathf.Clamp(position.x, minX, maxX);
        position.y = Mathf.Clamp(position.y, minY, maxY);
        transform.position = position;
    }

    /// <summary>
    /// Handles zoom for when the zoom in button is pressed
    /// </summary>
    public void ZoomIn() {
        // Zooming in always makes zoom out possible again.
        zoomOut.interactable = true;
        Camera.main.orthographicSize -= 1f;
        // Zoom is clamped at 2 for easier use
        if (Camera.main.orthographicSize <= 2f) {
            // The button steps by one unit, so it reaches exactly 2 from whole sizes. A pinch may
            // leave fractions that this clamp snaps to the limit.
            Camera.main.orthographicSize = 2f;
            zoomIn.interactable = false;
        }
        CalcMinMax();
    }

    /// <summary>
    /// Handles zoom for when the zoom out button is pressed
    /// </summary>
    public void ZoomOut() {
        // Zooming out always makes zoom in possible again.
        zoomIn.interactable = true;
        Camera.main.orthographicSize += 1f;
        // Zoom is clamped at 7 for easier use (no risk of distortion at further distances)
        if (Camera.main.orthographicSize >= 7f) {
            Camera.main.orthographicSize = 7f;
            zoomOut.interactable = false;
        }
        CalcMinMax();
    }

    /// <summary>
    /// Manages the current mode (look vs. edit)
    /// </summary>
    /// <param name="mode">The current mode that the user is in</param>
    private void currentMode(string mode) {
        // Enable camera movement if in look mode
        if (mode == "LOOK") {
            lookMode = true;
        }
        // Disables camera movement for all other modes
        else {
            lookMode = false;
        }
    }

    /// <summary>
    /// Disables the ability to pan around, used while dragging icons and sharing a screenshot
    /// </summary>
    /// <param name="disable">
    /// <c>true</c> disables camera movement
    /// <c>false</c> allows camera movement based on current mode
    /// </param>
    private void disableLooking(bool disable) {
        if (disable) {
            lookMode = false;
        }
        else if (getMode() == "LOOK") {
            lookMode = true;
        }
    }

    /// <summary>
    /// Toggles the ability to create/edit icons on the map
    /// </summary>
    public void toggleIconLock() {
        // Disables icon dragging
        if (raycaster.enabled) {
            raycaster.enabled = false;
            lockButton.overrideSprite = lockSprite;
        }
        // Enables icon dragging
        else {
            raycaster.enabled = true;
            lockButton.overrideSprite = unlockSprite;
        }
        // Subscribers receive the new raycaster state, so text and icons follow the lock button.
        toggleLock(raycaster.enabled);
        deselectObject();
    }

    /// <summary>
    /// Subscribed to getMode, sends back current toggle state
    /// </summary>
    /// <returns>
    /// <c>true</c> Raycaster enabled
    /// <c>false</c> Raycaster disabled
    /// </returns>
    private bool sendMode() {
        // Raycaster enabled means icons are unlocked for editing.
        return raycaster.enabled;
    }
}
