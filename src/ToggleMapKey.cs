using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map key is shown unless the off key exists, so a first run shows it.
/// </summary>
public class ToggleMapKey : MonoBehaviour {
	public GameObject mapKey;		//Store map key gameobject
	public Text buttonText;			//Store text of map key button

	void Start() {
        //Hide map key if the user toggled it off before
		if(PlayerPrefs.HasKey("mapKeyOff")) {
			mapKey.SetActive(false);												//Hide map key
			// Grey text marks the key as hidden; white marks it shown.
			buttonText.color = new Color((150 / 255f), (150 / 255f), (150 / 255f), 1);
		}

        //Display map key if the user toggled it on before
        else {
			mapKey.SetActive(true);													//Show map key
			buttonText.color = Color.white;

		}
	}

	public void toggleMapKey() {
        //Show map key
        if (PlayerPrefs.HasKey("mapKeyOff")) {            
            PlayerPrefs.DeleteKey("mapKeyOff");
			mapKey.SetActive(true);													//Show map key	
			buttonText.color = Color.white;
		}

        //Hide map key
        else {
			PlayerPrefs.SetInt("mapKeyOff", 1);
			mapKey.SetActive(false);                                                //Hide map key
			buttonText.color = new Color((150 / 255f), (150 / 255f), (150 / 255f), 1);
		}
	}
}
