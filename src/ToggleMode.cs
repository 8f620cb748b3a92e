using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mode is a string, only ever LOOK or DRAW here; other scripts compare against these literals.
/// </summary>
public class ToggleMode : MonoBehaviour {
	public string currentMode = "LOOK";			//Store current mode

	public Image modeImage;						//Store mode button UI image
	public Sprite lookSprite;                   //Look mode button sprite
	public Sprite drawSprite;					//Draw mode button sprite
	public Image colorBorder;					//Border around color button

	public GameObject centerIndicator;			//Store center indicator gameobject
	public Button pathWidth, pathColor;			//Store path width and color buttons

	public delegate void Mode(string mode);
	public delegate void Deselect();

	public static event Mode CurrentMode;		//Return current mode
	public static event Deselect deselectObject;	//Stop all currently selected gameobjects

	/// <summary>
	/// Other scripts request the mode through these events and get currentMode back.
	/// </summary>
	void OnEnable() {
		CameraMovement.getMode += sendMode;					//Subscribe to receive mode request
		DrawingManager.getMode += sendMode;					//Subscribe to receive mode request
		NativeShare.ShareScreenshot += SharingScreenshot;	//SUbscribe to sharing event
	}

	void OnDisable() {
		CameraMovement.getMode -= sendMode;					//Unsubscribe from receive mode request
		DrawingManager.getMode -= sendMode;					//Unsubscribe from receive mode request
		NativeShare.ShareScreenshot -= SharingScreenshot;	//Unsubscribe from sharing event
	}

	public void toggleMode() {
        //Switch current mode to draw mode and make buttons interactable
        if (currentMode == "LOOK") {
			currentMode = "DRAW";						//Set current mode to draw mode
			modeImage.overrideSprite = drawSprite;		//Set mode button to draw sprite
			pathWidth.interactable = true;				//Set path width interactable
			pathColor.interactable = true;				//Set path color interactable
            // Full white marks the colour button as usable in draw mode; translucent grey marks it
            // disabled.
            colorBorder.color = Color.white;	//Change color button to white
			centerIndicator.SetActive(false);			//Hide center Indicator
        }

        //Switch current mode to look mode and make buttons not interactable
        else {
			currentMode = "LOOK";                                                       //Set current mode to look mode
			modeImage.overrideSprite = lookSprite;                                      //Set mode button to look sprite
			pathWidth.interactable = false;												//Set path width not interactable
			pathColor.interactable = false;												//Set path color not interactable
			colorBorder.color = new Color(200 / 255f, 200 / 255f, 200 / 255f, 128 / 255f);	//Change color button to gray
			centerIndicator.SetActive(true);											//Show center indicator
        }

		// The mode is broadcast and selections cleared after every switch so listeners match the
		// new mode.
		CurrentMode(currentMode);			//Send current mode
		deselectObject();					//Deselect all objects
	}

	/// <summary>
	/// The indicator is hidden during sharing and comes back afterwards only in look mode.
	/// </summary>
	void SharingScreenshot(bool sharing) {
        //Hide center indicator
        if (sharing) {
			centerIndicator.SetActive(false);
		}

        //Show center indicator
        else if (currentMode == "LOOK") {
			centerIndicator.SetActive(true);
		}
	}

	string sendMode() {
		return currentMode;					//Return current mode
	}
}
