using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Camera marker visibility is remembered by the presence of a key.
/// </summary>
public class ToggleCameras : MonoBehaviour {
	public delegate void ToggleCamera();

	public static event ToggleCamera CamerasOn;		//Cameras On event
	public static event ToggleCamera CamerasOff;	//Cameras Off event

	public Image cameraImage;                       //Store camera button UI image
	public Sprite cameraOn;                         //Camera on button sprite
	public Sprite cameraOff;						//Camera off button sprite

	/// <summary>
	/// Only the button sprite is set here; no CamerasOn or CamerasOff event is raised at start.
	/// </summary>
	void Start() {
		//Display camera icons if user toggled it on
		if (PlayerPrefs.HasKey("camerasOn")) {
			cameraImage.overrideSprite = cameraOn;
		}

        //Hide camera icons if user toggled it off
        else {
			cameraImage.overrideSprite = cameraOff;
		}
	}

	public void toggleCameras() {
        //Hide camera icons
        if (PlayerPrefs.HasKey("camerasOn")) {            
            PlayerPrefs.DeleteKey("camerasOn");
			CamerasOff();							//Cameras off
			cameraImage.overrideSprite = cameraOff;	//Set camera button to hide sprite
		}

        //Show camera icons
        else {
			PlayerPrefs.SetInt("camerasOn", 1);
			CamerasOn();							//Cameras on
			cameraImage.overrideSprite = cameraOn;	//Set camera button to show sprite
		}
	}
}
