using UnityEngine;

/// <summary>
/// Adds behaviour to Cam icons, enabling/disabling them based on user defined settings
/// </summary>
public class Cam : MonoBehaviour {
    SpriteRenderer sprite;

    private void Awake() {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// If Cam icons enabled, subscribe to toggle events and enable icon
    /// </summary>
    private void OnEnable() {
        // Handlers are added on every enable and removed on disable, so each icon is subscribed
        // once at most.
        ToggleCameras.CamerasOn += camerasOn;
        ToggleCameras.CamerasOff += camerasOff;

        // Only the presence of the key matters here, not its stored value, so a saved "off" value
        // would still show the icon.
        if (PlayerPrefs.HasKey("camerasOn")) {
            sprite.enabled = true;
        }
        else {
            sprite.enabled = false;
        }

    }

    /// <summary>
    /// Unsubscribe from toggle events
    /// </summary>
    private void OnDisable() {
        ToggleCameras.CamerasOn -= camerasOn;
        ToggleCameras.CamerasOff -= camerasOff;
    }

    /// <summary>
    /// Subscribed to ToggleCameras event, enables icon if activated
    /// </summary>
    private void camerasOn() {
        // The event sets the sprite directly and does not check PlayerPrefs.
        sprite.enabled = true;
    }

    /// <summary>
    /// Subscribed to ToggleCameras event, disables icon if activated
    /// </summary>
    private void camerasOff() {
        sprite.enabled = false;
    }
}
