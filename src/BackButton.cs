using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Listens to the back button on Android. Escape is how Unity reports the Android back key, so each
/// press closes one layer only, checked from the topmost panel down.
/// </summary>
public class BackButton : MonoBehaviour {
    public NativeShare nativeShare;
    public GameObject screenshotPanel;
    public GameObject quitPanel;
    public GameObject clearPanel;
    public GameObject discussPanel;
    public GameObject aboutPanel;
    public GameObject iconPanel;
    public GameObject sideMenu;
    public GameObject editTools;
    /// <summary>
    /// Updates the back button function for each scene
    /// </summary>
    private void Update() {
        // Closes the open panel, or asks to quit, on detecting back button press
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Close Share panel
            if (screenshotPanel.activeSelf == true) {
                // The share panel is closed through NativeShare rather than SetActive so its own
                // cancel handling runs.
                nativeShare.cancelScreenShot();
            }
            // Close Quit panel
            else if (quitPanel.activeSelf == true) {
                quitPanel.SetActive(false);
            }
            // CLose Clear panel
            else if (clearPanel.activeSelf == true) {
                clearPanel.SetActive(false);
            }
            // Close Discuss panel
            else if (discussPanel.activeSelf == true) {
                discussPanel.SetActive(false);
            }
            // Close About panel
            else if (aboutPanel.activeSelf == true) {
                aboutPanel.SetActive(false);
            }
            // Close Icon panel
            else if (iconPanel.activeSelf == true) {
                CloseIconPanel();
            }
            // Close SideMenu panel
            else if (sideMenu.activeSelf == true) {
                CloseSideMenu();
            }
            // If the edit tools are shown, send the deselect event
            else if (editTools.activeSelf == true) {
                // All three events are invoked without a null check, so at least one subscriber
                // must be attached before the back key reaches that branch.
                deselectObject();
            }
            // Ask to close App
            else {
                // Only reached when every listed panel and the edit tools are hidden, so a second
                // press with the quit panel open closes it again.
                quitPanel.SetActive(true);
            }
        }
    }

    public delegate void BackButtonEvent();
    public static event BackButtonEvent CloseSideMenu;
    public static event BackButtonEvent deselectObject;
    public static event BackButtonEvent CloseIconPanel;
}
