/*
 * Opens one fixed web page through Unity's Application.OpenURL whenever the public method is
 * called.
 */
using UnityEngine;

public class URL : MonoBehaviour {
	public void r6mapsLink() {
		Application.OpenURL("http://www.r6maps.com/about/about.html");
	}
}
