/*
 * A palette button for one sprite number. Clicking it raises SpriteSelected with its category
 * flags, and it also limits how many of that sprite can be placed. On enable it raises
 * CheckAmount, tallies the matching replies on SpriteIcon.returnInfo, and disables itself once
 * maxAmount is reached. A clear that leaves no paths restores the full allowance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectSprite : MonoBehaviour {

	public delegate void SpriteEvent (int number, bool attacker, bool defender, bool gadget, bool misc);
	public delegate void SpriteCheck (int id);

	public int maxAmount = 1;
	int currentAmount;
	Button spriteButton;
	Text remaining;
	public int spriteNumber;
	public bool isAttacker;
	public bool isDefender;
	public bool isGadget;
	public bool isMisc;
	public bool infinite;

	/// <summary>
	/// Subscribed to returnInfo only while its own CheckAmount is raised, so the replies are counted
	/// from zero and replies to another button's request for the same number are not counted.
	/// </summary>
	void OnEnable () {
		DrawingManager.Clear += clearIcon;
		SpriteIcon.returnInfo += checkAmount;

		currentAmount = 0;
		if (CheckAmount != null) {
			CheckAmount(spriteNumber);
		}
		SpriteIcon.returnInfo -= checkAmount;
	}

	void OnDisable () {
		DrawingManager.Clear -= clearIcon;
		SpriteIcon.returnInfo -= checkAmount;
	}

	void Awake () {
		spriteButton = gameObject.GetComponent<Button>();

		// The first child's Text shows the remaining count. If there is no child, remaining stays
		// null and every text update is skipped.
		if (transform.childCount > 0) {
			remaining = transform.GetChild(0).GetComponent<Text>();
			remaining.text = maxAmount.ToString();
		}
	}

	public void selectSprite () {
		// SpriteSelected is raised without a null check, so a listener must be subscribed before
		// the button is clicked.
		SpriteSelected(spriteNumber, isAttacker, isDefender, isGadget, isMisc);
	}

	void clearIcon (int pathAmount, int currentFloor) {
		// Only a clear that leaves zero paths resets the count; any other clear keeps it.
		if (pathAmount == 0) {
			currentAmount = 0;
			spriteButton.interactable = true;
			if (remaining != null) {
				remaining.text = maxAmount.ToString();
			}
		}
	}

	void checkAmount (int number, bool attacker, bool defender, bool gadget, bool misc, int id) {

		// A reply counts only if it names this sprite number and shares at least one category
		// flag. For example, a defender icon does not count against an attacker-only button with
		// the same number.
		if (spriteNumber == id && spriteNumber == number) {
			if ((attacker == true && isAttacker == true) || (defender == true && isDefender == true) || (gadget == true && isGadget == true) || (misc == true && isMisc == true)) {
				currentAmount++;
			}
		}

		// With maxAmount 2 and one matching reply, the button stays usable and shows 1. At 2 it is
		// disabled and the text is blanked. A count above maxAmount without infinite matches
		// neither branch and leaves the button as it was.
		if (currentAmount < maxAmount || infinite) {
			spriteButton.interactable = true;
			if (remaining != null) {
				remaining.text = (maxAmount - currentAmount).ToString();
			}
		} else if (currentAmount == maxAmount) {
			spriteButton.interactable = false;
			if (remaining != null) {
				remaining.text = string.Empty;
			}
		}
	}

	public static event SpriteEvent DestroySprite;
	public static event SpriteEvent SpriteSelected;
	public static event SpriteCheck CheckAmount;
}
