/*
 * Escape toggles the quit panel, and the panel's buttons either exit the application or hide the
 * panel again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitButton : MonoBehaviour {

	public GameObject quitPanel;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (quitPanel.activeSelf) {
				quitPanel.SetActive(false);
			} else {
				quitPanel.SetActive(true);
			}
		}
	}

	public void closeApplication () {
		Application.Quit();
	}

	public void cancelClose () {
		quitPanel.SetActive(false);
	}
}
