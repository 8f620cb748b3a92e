using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Manages the SELECT Button by invoking an Event that shows the locations
/// of the current objective type.
/// </summary>
public class CycleObjectiveLocation : MonoBehaviour {
    public delegate void CycleObjective();
    public Text objectiveText;
    public static event CycleObjective CycleSecure;

    public static event CycleObjective CycleBomb;
    public static event CycleObjective CycleHostage;

    /// <summary>
    /// Called upon clicking the SELECT Button, fires the event
    /// for the current objective type.
    /// </summary>
    public void cycleObjective() {
        // The label is matched exactly; a NONE label fires no event.
        if (objectiveText.text == "HOSTAGE") {
            // Each event is invoked without a null check, so it needs at least one subscriber.
            CycleHostage();
        }
        if (objectiveText.text == "SECURE") {
            CycleSecure();
        }
        if (objectiveText.text == "BOMB") {
            CycleBomb();
        }
    }
}
