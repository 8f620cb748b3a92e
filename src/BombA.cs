using UnityEngine;

/// <summary>
/// Behaviour which activates the second bomb icon whenever this one is enabled
/// </summary>
public class BombA : MonoBehaviour {
    public GameObject BombB;
    /// <summary>
    /// Enables the other BombB icon when it's enabled
    /// </summary>
    private void OnEnable() {
        // Enabling this icon always enables BombB too, but disabling it leaves BombB as it is.
        BombB.SetActive(true);
    }
}
