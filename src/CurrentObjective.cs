using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks the current objective type and location
/// </summary>
public class CurrentObjective : MonoBehaviour {
    public Text objectiveText;
    public Button objectiveLocation;
    public delegate void Objective();
    public static event Objective Secure;
    public static event Objective Bomb;
    public static event Objective None;
    public static event Objective Hostage;

    /// <summary>
    /// Handles changing the locate button on/off based on whether it's supported in the objective type
    /// and cycles the objective type as click the button.
    /// HOSTAGE -> SECURE -> BOMB -> NONE -> HOSTAGE
    /// </summary>
    public void ChangeObjective() {
        //Enables the button and starts show Hostage Locations
        if (objectiveText.text == "NONE") {
            objectiveText.text = "HOSTAGE";
            // Each event is invoked without a null check, so a subscriber must exist for every
            // objective type.
            Hostage();
            objectiveLocation.interactable = true;
        }
        //Changes text to Secure but leaves the button on.
        else if (objectiveText.text == "HOSTAGE") {
            objectiveText.text = "SECURE";
            // The locate button stays interactable from HOSTAGE through BOMB and is disabled only
            // on NONE.
            Secure();
        }
        //Changes text to Bomb and turns on Bomb Locations.
        else if (objectiveText.text == "SECURE") {
            objectiveText.text = "BOMB";
            Bomb();
        }
        //Changes text to None, turns the button off and disables location fading
        else {
            objectiveText.text = "NONE";
            None();
            objectiveLocation.interactable = false;
        }
    }
}
