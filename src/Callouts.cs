using UnityEngine;

// toggles callout canvas on/off
public class Callouts : MonoBehaviour {
    Canvas canvas;

    private void OnEnable() {
        // Subscribing only while enabled keeps a disabled or destroyed callout canvas from
        // receiving toggle events.
        ToggleCallouts.enableCallouts += toggleCallouts;
    }

    private void OnDisable() {
        ToggleCallouts.enableCallouts -= toggleCallouts;
    }

    private void Awake() {
        // Assumes a Canvas on the same object; without one, toggleCallouts fails when an event
        // arrives.
        canvas = this.gameObject.GetComponent<Canvas>();
    }

    /// <summary>
    /// Toggles the callout canvas on/off
    /// </summary>
    /// <param name="enabled">
    /// true - callouts shown
    /// false - callouts hidden
    /// </param>
    private void toggleCallouts(bool enabled) {
        if (enabled) {
            canvas.enabled = true;
        }
        else {
            canvas.enabled = false;
        }
    }
}
