using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hiding the HUD shows a watermark for captures; the last two list entries have special handling.
/// </summary>
public class ToggleHUD : MonoBehaviour {
	public ToggleMode toggleMode;			//Store toggleMode script
	public GameObject watermark;			//Store video watermark gameobject

	public List<GameObject> HUD = new List<GameObject>();
	public Text HUDtext;					//Store text object of HUD button

	public bool HUDon = true;				//Verify state of HUD

	public void toggleHUD() {
        //Hide HUD
        if (HUDon) {
            //Hide every part of the HUD
			for(int i = 0; i < HUD.Count; i++) {
				HUD[i].SetActive(false);
			}

			HUDon = false;							//Prepare to show HUD
			HUDtext.text = "HUD OFF";				//Change HUD button to Off
			watermark.SetActive(true);				//Show watermark for screenshots/video
      }

      //Show HUD
      else {
			//Show every part of the HUD except the last two
			for (int i = 0; i < HUD.Count-2; i++) {
        HUD[i].SetActive(true);
      }

			//If in look mode, show center indicator as well
			if (toggleMode.currentMode == "LOOK") {
				HUD[HUD.Count - 2].SetActive(true);
			}

			HUDon = true;							//Prepare to hide HUD
			HUDtext.text = "HUD ON";				//Change HUD button to On
			watermark.SetActive(false);             //Hide watermark
      }
	}
}
