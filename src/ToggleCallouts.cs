using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Callout visibility is stored as the presence of a key; the stored value is ignored.
/// </summary>
public class ToggleCallouts : MonoBehaviour {
	public Image calloutsImage;					//Store callouts button UI image
	public Sprite calloutsOn;					//On callout button sprite
	public Sprite calloutsOff;					//Off callout button sprite

	public delegate void CalloutsEvent(bool enabled);
	public static event CalloutsEvent enableCallouts;	//Enable callouts event

	/// <summary>
	/// The state is broadcast at start so callout listeners match the saved choice.
	/// </summary>
	void Start() {
        //Display callouts if user toggled it on
		if(PlayerPrefs.HasKey("calloutsOn")) {
			enableCallouts(true);						//Send callouts on
			calloutsImage.overrideSprite = calloutsOn;  //Set callouts button to on sprite
		}

        //Hide callouts if user toggled it off
        else {
			enableCallouts(false);						//Send callouts off
			calloutsImage.overrideSprite = calloutsOff;	//Set callouts button to off sprite
		}
	}

	public void toggleCallouts() {
        //Hide callouts
        if (PlayerPrefs.HasKey("calloutsOn")) {
			PlayerPrefs.DeleteKey("calloutsOn");
			enableCallouts(false);						//Send callouts off
			calloutsImage.overrideSprite = calloutsOff;	//Set callouts button to off sprite
		}

        //Show callouts
        else {
			PlayerPrefs.SetInt("calloutsOn", 1);
			enableCallouts(true);						//Send callouts on
            calloutsImage.overrideSprite = calloutsOn;	//Set callouts button to on sprite
        }
	}
}
