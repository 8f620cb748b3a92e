using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sound is on by default; only the presence of the soundoff key turns it off at start.
/// </summary>
public class ToggleSound : MonoBehaviour {
	public AudioSource sfx;						//Store audio souce object
	public Text soundText;						//Store text object of sound button

	bool soundOff;								//Verify whether sound is on or off

	void Start() {
        //Turn sound off
        if (PlayerPrefs.HasKey("soundoff")) {
			soundOff = true;

			sfx.volume = 0f;
			// The sound button label is optional, so it is checked before use.
			if (soundText != null) {
				soundText.text = "SOUND OFF";
			}
		}
	}

	public void toggleSound () {
        //Set sound to on
        if (soundOff) {
			// Turning sound on always sets volume 0.5, whatever it was before.
			sfx.volume = 0.5f;
			soundOff = false;
			if (soundText != null) {
				soundText.text = "SOUND ON";
			}
			PlayerPrefs.DeleteKey("soundoff");
		}

        //Set sound to off
        else {
			sfx.volume = 0f;
			soundOff = true;
			if (soundText != null) {
				soundText.text = "SOUND OFF";
			}
			PlayerPrefs.SetInt("soundoff", 1);
		}
	}
}
