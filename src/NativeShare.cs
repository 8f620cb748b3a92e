using System.IO;
using UnityEngine;

/// <summary>
/// Captures the map to a PNG and hands it to Android's share sheet. Listeners pause panning and
/// drawing while ShareScreenshot is true and restore the HUD when it is false.
/// </summary>
public class NativeShare : MonoBehaviour {

	public GameObject screenshotPanel;
	public GameObject sideMenu;
	string screenshotPath;

	public delegate void ShareEvent (bool sharing);
	public static event ShareEvent ShareScreenshot;

	/// <summary>
	/// Side menu's Share button: hides the menu, captures the screen and shows the share panel.
	/// </summary>
	public void takeScreenShot () {
		sideMenu.SetActive(false);
		ShareScreenshot(true);

		// On a phone the capture is written under persistentDataPath.
		ScreenCapture.CaptureScreenshot("screenshot.png");
		screenshotPath = Path.Combine(Application.persistentDataPath, "screenshot.png");

		screenshotPanel.SetActive(true);
	}

	/// <summary>
	/// Share panel's Share button: sends the capture as an ACTION_SEND intent, then ends sharing.
	/// </summary>
	public void shareScreenShot () {
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intent.Call<AndroidJavaObject>("setType", "image/png");

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + screenshotPath);
		intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);

		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("startActivity", intent);

		cancelScreenShot();
	}

	/// <summary>
	/// Closes the share panel and lets the listeners resume.
	/// </summary>
	public void cancelScreenShot () {
		screenshotPanel.SetActive(false);
		ShareScreenshot(false);
	}
}
