/*
 * The side menu of the map scene. It opens and closes the confirm, discuss and about panels, loads
 * the main menu scene and opens an external page. While the menu is enabled the header reads BACK,
 * and on disable it shows the selected map's name again. Start looks up that name from the index
 * saved under selectedmap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SideMenu : MonoBehaviour {

	public delegate void Deselect ();

	public LoadMap mapNames;
	public Text mapNameText;
	string mapName;
	public GameObject confirmPanel;
	public GameObject discussPanel;
	public GameObject aboutPanel;

	void OnEnable () {
		mapNameText.text = "BACK";
	}

	void OnDisable () {
		if (mapNames != null) {
			mapNameText.text = mapName;
		}
	}

	void Start () {
		mapName = mapNames.Maps[PlayerPrefs.GetInt("selectedmap")].name;
	}

	public void mainMenu () {
		confirmPanel.SetActive(true);

		// Every button raises deselectObject after its action, and there is no null check, so a
		// subscriber must exist.
		deselectObject();
	}

	public void confirm () {
		SceneManager.LoadScene("main_menu");

		deselectObject();
	}

	public void cancel () {
		confirmPanel.SetActive(false);

		deselectObject();
	}

	public void discuss () {
		discussPanel.SetActive(true);

		deselectObject();
	}

	public void redditLink () {
		Application.OpenURL("https://www.reddit.com/");

		deselectObject();
	}

	public void closeDiscuss () {
		discussPanel.SetActive(false);

		deselectObject();
	}

	public void about () {
		aboutPanel.SetActive(true);

		deselectObject();
	}

	public void closeAbout () {
		aboutPanel.SetActive(false);

		deselectObject();
	}

	public static event Deselect deselectObject;
}
