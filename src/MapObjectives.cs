/*
 * Shows the map markers for one objective type at a time (hostage, secure area or bomb) and puts
 * the selected location's name in a text label. Each type keeps an index into its list, and an
 * index equal to the list's length means all of its locations at once. CurrentObjective events
 * choose which type is shown and hide the other two, while CycleObjectiveLocation events step one
 * type's index. Subscriptions are made in OnEnable and removed in OnDisable. Start sets every
 * index to its list's length, so each type begins on ALL.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapObjectives : MonoBehaviour {

	public Text locationText;
	public List<GameObject> Hostages = new List<GameObject>();
	public List<GameObject> Secures = new List<GameObject>();
	public List<GameObject> Bombs = new List<GameObject>();
	/// <summary>
	/// BombAs and BombBs are indexed in parallel with Bombs, so each needs at least as many
	/// elements as Bombs.
	/// </summary>
	public List<GameObject> BombAs = new List<GameObject>();
	public List<GameObject> BombBs = new List<GameObject>();
	/// <summary>
	/// Ranges from 0 to Hostages.Count, where Count stands for every hostage location; secureNumber
	/// and bombNumber follow the same rule with their own lists.
	/// </summary>
	private int hostageNumber;
	private int secureNumber;
	private int bombNumber;

	void OnEnable () {
		CurrentObjective.Hostage += showHostage;
		CurrentObjective.Secure += showSecure;
		CurrentObjective.Bomb += showBomb;
		CurrentObjective.None += hideObjectives;

		CycleObjectiveLocation.CycleHostage += changeHostage;
		CycleObjectiveLocation.CycleSecure += changeSecure;
		CycleObjectiveLocation.CycleBomb += changeBomb;

		// When the index is on ALL, the ternary reads element 0 only to test whether that type is
		// currently visible, so each list must hold at least one element. The inner check then
		// writes ALL or the single location's name, and N/A is used when no type is showing.
		if ((hostageNumber < Hostages.Count ? Hostages[hostageNumber] : Hostages[0]).activeSelf) {
			if (hostageNumber == Hostages.Count) {
				locationText.text = "ALL";
			} else {
				locationText.text = Hostages[hostageNumber].name;
			}
		} else if ((secureNumber < Secures.Count ? Secures[secureNumber] : Secures[0]).activeSelf) {
			if (secureNumber == Secures.Count) {
				locationText.text = "ALL";
			} else {
				locationText.text = Secures[secureNumber].name;
			}
		} else if ((bombNumber < Bombs.Count ? Bombs[bombNumber] : Bombs[0]).activeSelf) {
			if (bombNumber == Bombs.Count) {
				locationText.text = "ALL";
			} else {
				locationText.text = Bombs[bombNumber].name;
			}
		} else {
			locationText.text = "N/A";
		}

		// Once the label is set, the markers selected for every type are hidden, so nothing is
		// drawn until a CurrentObjective event shows a type.
		hideHostages();
		hideSecures();
		hideBombs();
	}

	void OnDisable () {
		CurrentObjective.Hostage -= showHostage;
		CurrentObjective.Secure -= showSecure;
		CurrentObjective.Bomb -= showBomb;
		CurrentObjective.None -= hideObjectives;

		CycleObjectiveLocation.CycleHostage -= changeHostage;
		CycleObjectiveLocation.CycleSecure -= changeSecure;
		CycleObjectiveLocation.CycleBomb -= changeBomb;
	}

	void Start () {
		// Start runs after the first OnEnable, so that first pass sees indexes of 0.
		hostageNumber = Hostages.Count;
		secureNumber = Secures.Count;
		bombNumber = Bombs.Count;
	}

	/// <summary>
	/// The current selection is switched on before the other two types are hidden, which leaves
	/// exactly this type visible.
	/// </summary>
	void showHostage () {
		if (hostageNumber == Hostages.Count) {
			for (int i = 0; i < Hostages.Count; i++) {
				Hostages[i].SetActive(true);
			}
			locationText.text = "ALL";
		} else {
			Hostages[hostageNumber].SetActive(true);
			locationText.text = Hostages[hostageNumber].name;
		}

		hideSecures();
		hideBombs();
	}

	/// <summary>
	/// Hides only what the current index selects, so it has to run before an index changes; for
	/// this reason the change methods deactivate the old selection themselves.
	/// </summary>
	void hideHostages () {
		if (hostageNumber == Hostages.Count) {
			for (int i = 0; i < Hostages.Count; i++) {
				Hostages[i].SetActive(false);
			}
		} else {
			Hostages[hostageNumber].SetActive(false);
		}
	}

	void showSecure () {
		if (secureNumber == Secures.Count) {
			for (int i = 0; i < Secures.Count; i++) {
				Secures[i].SetActive(true);
			}
			locationText.text = "ALL";
		} else {
			Secures[secureNumber].SetActive(true);
			locationText.text = Secures[secureNumber].name;
		}

		hideHostages();
		hideBombs();
	}

	void hideSecures () {
		if (secureNumber == Secures.Count) {
			for (int i = 0; i < Secures.Count; i++) {
				Secures[i].SetActive(false);
			}
		} else {
			Secures[secureNumber].SetActive(false);
		}
	}

	void showBomb() {
		if (bombNumber == Bombs.Count) {
			for (int i = 0; i < Bombs.Count; i++) {
				Bombs[i].SetActive(true);
				BombAs[i].SetActive(true);
				BombBs[i].SetActive(true);
			}
			locationText.text = "ALL";
		} else {
			Bombs[bombNumber].SetActive(true);
			BombAs[bombNumber].SetActive(true);
			BombBs[bombNumber].SetActive(true);
			locationText.text = Bombs[bombNumber].name;
		}

		hideSecures();
		hideHostages();
	}

	void hideBombs () {
		if (bombNumber == Bombs.Count) {
			for (int i = 0; i < Bombs.Count; i++) {
				Bombs[i].SetActive(false);
				BombAs[i].SetActive(false);
				BombBs[i].SetActive(false);
			}
		} else {
			Bombs[bombNumber].SetActive(false);
			BombAs[bombNumber].SetActive(false);
			BombBs[bombNumber].SetActive(false);
		}
	}

	void hideObjectives () {
		hideHostages();
		hideSecures();
		hideBombs();
		locationText.text = "N/A";
	}

	void changeHostage () {
		// Leaving ALL hides every marker and wraps the index to 0. Otherwise only the current
		// marker is hidden before the increment, which can land on Count and so select ALL. With
		// three hostages the index runs 3, 0, 1, 2, 3, and the label follows it.
		if (hostageNumber == Hostages.Count) {
			for (int i = 0; i < Hostages.Count; i++) {
				Hostages[i].SetActive(false);
			}
			hostageNumber = 0;
		} else {
			Hostages[hostageNumber].SetActive(false);
			hostageNumber++;
		}

		if (hostageNumber == Hostages.Count) {
			for (int i = 0; i < Hostages.Count; i++) {
				Hostages[i].SetActive(true);
			}
			locationText.text = "ALL";
		} else {
			Hostages[hostageNumber].SetActive(true);
			locationText.text = Hostages[hostageNumber].name;
		}
	}

	void changeSecure () {
		if (secureNumber == Secures.Count) {
			for (int i = 0; i < Secures.Count; i++) {
				Secures[i].SetActive(false);
			}
			secureNumber = 0;
		} else {
			Secures[secureNumber].SetActive(false);
			secureNumber++;
		}

		if (secureNumber == Secures.Count) {
			for (int i = 0; i < Secures.Count; i++) {
				Secures[i].SetActive(true);
			}
			locationText.text = "ALL";
		} else {
			Secures[secureNumber].SetActive(true);
			locationText.text = Secures[secureNumber].name;
		}
	}

	/// <summary>
	/// Only the BombAs and BombBs markers are switched here; the Bombs entries keep their state and
	/// are used only for the label's name.
	/// </summary>
	void changeBomb () {
		if (bombNumber == Bombs.Count) {
			for (int i = 0; i < Bombs.Count; i++) {
				BombAs[i].SetActive(false);
				BombBs[i].SetActive(false);
			}
			bombNumber = 0;
		} else {
			BombAs[bombNumber].SetActive(false);
			BombBs[bombNumber].SetActive(false);
			bombNumber++;
		}

		if (bombNumber == Bombs.Count) {
			for (int i = 0; i < Bombs.Count; i++) {
				BombAs[i].SetActive(true);
				BombBs[i].SetActive(true);
			}
			locationText.text = "ALL";
		} else {
			BombAs[bombNumber].SetActive(true);
			BombBs[bombNumber].SetActive(true);
			locationText.text = Bombs[bombNumber].name;
		}
	}
}
