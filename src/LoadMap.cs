using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Activates the map picked in the main menu; every map object stands inactive in the scene.
/// </summary>
public class LoadMap : MonoBehaviour {

	public List<GameObject> Maps = new List<GameObject>();

	/// <summary>
	/// Awake, so the map's own objects are listening before the other scripts' Start raise their
	/// first events.
	/// </summary>
	void Awake () {
		// SelectMap stores the index before loading this scene.
		Maps[PlayerPrefs.GetInt("selectedmap")].SetActive(true);
	}
}
