/*
 * Saves this button's map index under selectedmap, then loads the scene named map.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectMap : MonoBehaviour {

	public int mapNumber;

	public void loadMap() {
		PlayerPrefs.SetInt("selectedmap", mapNumber);
		SceneManager.LoadScene("map");
	}
}
