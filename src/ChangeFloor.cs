using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the floor button and floor text for manual control over the floor number for icons and force paths
/// </summary>
public class ChangeFloor : MonoBehaviour {

    public delegate void FloorEvent(int level);
    public static event FloorEvent changeFloor;

    /// <summary>
    /// Increases the current and assigned floor
    /// </summary>
    public void levelUp() {
        // Sends a relative step, not an absolute floor; subscribers keep the actual floor number and
        // subtract the step, so up is -1.
        changeFloor(-1);
    }

    /// <summary>
    /// Decreases the current and assigned floor
    /// </summary>
    public void levelDown() {
        changeFloor(1);
    }
}
