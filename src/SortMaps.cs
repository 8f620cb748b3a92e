/*
 * Shows one map at a time from this object's children, in hierarchy order, points the ScrollRect
 * at that map and puts its name in a label. The index is saved under mapsortnumber and restored in
 * Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SortMaps : MonoBehaviour {

	List<GameObject> Maps = new List<GameObject>();
	int mapNumber;
	public ScrollRect scrollRect;
	public Text mapName;

	void Start () {
		foreach (Transform child in transform) {
			Maps.Add(child.gameObject);
		}

		// Without a saved key the index stays 0, and a saved value must be lower than the child
		// count.
		if (PlayerPrefs.HasKey("mapsortnumber")) {
			mapNumber = PlayerPrefs.GetInt("mapsortnumber");
		}

		scrollRect.content = Maps[mapNumber].GetComponent<RectTransform>();

		Maps[mapNumber].gameObject.SetActive(true);
		mapName.text = Maps[mapNumber].name;
	}

	public void CycleMaps () {
		Maps[mapNumber].gameObject.SetActive(false);

		// After the last map the index wraps to 0; with three maps it runs 0, 1, 2, 0.
		if (mapNumber != Maps.Count - 1) {
			mapNumber++;
		} else {
			mapNumber = 0;
		}

		scrollRect.content = Maps[mapNumber].GetComponent<RectTransform>();

		Maps[mapNumber].gameObject.SetActive(true);
		mapName.text = Maps[mapNumber].name;

		PlayerPrefs.SetInt("mapsortnumber", mapNumber);
	}
}
