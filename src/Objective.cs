/*
 * Turns this object's sprite on when the hostage objective is chosen and off when no objective is,
 * and leaves it unchanged for other objective events. The null checks cover objects that have no
 * SpriteRenderer.
 */
using UnityEngine;

public class Objective : MonoBehaviour {

	SpriteRenderer sprite;

	void Awake () {
		sprite = gameObject.GetComponent<SpriteRenderer>();
	}

	void OnEnable () {
		CurrentObjective.Hostage += objectivesOn;
		CurrentObjective.None += objectivesOff;
	}

	void OnDisable () {
		CurrentObjective.Hostage -= objectivesOn;
		CurrentObjective.None -= objectivesOff;
	}

	void objectivesOn () {
		if (sprite != null) {
			sprite.enabled = true;
		}
	}

	void objectivesOff () {
		if (sprite != null) {
			sprite.enabled = false;
		}
	}
}
