using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates icons from the four sprite lists, tracks attacker and defender counts and relays floor
/// changes.
/// </summary>
public class SpriteManager : MonoBehaviour {
	public List<Sprite> Attackers = new List<Sprite>();		//List of attacker sprites
	public List<Sprite> Defenders = new List<Sprite>();		//List of defender sprites
	public List<Sprite> Gadgets = new List<Sprite>();		//List of gadget sprites
	public List<Sprite> Misc = new List<Sprite>();          //List of misc sprites

	public GameObject spriteIcon;							//Sprite gameboject
	public GameObject trashIcon;							//Trash gameobject
	GameObject thisSprite;									//Store current sprite

	Vector3 startPosition;									//Initial position of new sprite
	float zDistanceToCamera;								//Z axis position of sprite

	public Image addIconImage;								//Store UI image of add icon button
	public Sprite addIconSprite;							//Add icon button sprite
	public Sprite cancelAddSprite;							//Cancel add icon sprite
	public GameObject iconsPanel;							//Icon selection panel

	public Sprite selectedSprite;							//Current sprite sent to be created

	/// <summary>
	/// Counts rise on create, fall on destroy and reset to zero on clear; gadgets and misc are
	/// never counted.
	/// </summary>
	int attackersActive;									//Keep count of available attackers
	int defendersActive;									//Keep count of available defenders

	public delegate void SpriteFloor(int currentFloor);
	public delegate void Deselect();

	public static event SpriteFloor UpdateFloor;            //Update floor event for sprites
	public static event Deselect deselectObject;			//Stop all currently selected gameobjects

	int currentFloor;										//Store the current floor the user is on

	void OnEnable() {
		SelectSprite.SpriteSelected += CreateSprite;		//subscribe to sprite selection event
		SelectSprite.DestroySprite += SpriteDestroyed;		//subscribe to destroy sprite
		DrawingManager.ClearIcons += ResetLimit;			//subscribe to clear icons event
		ChangeFloor.changeFloor += changeFloor;				//subscribe to change floor event
		NativeShare.ShareScreenshot += UpdateIcon;          //Subscribe to sharing event
		TextManager.textCreated += addIcon;					//Subscribe to text created event
		BackButton.CloseIconPanel += addIcon;               //Subscribe to back button close icon panel event
	}

	void OnDisable() {
		SelectSprite.SpriteSelected -= CreateSprite;		//Unsubscribe from sprite selection event
		SelectSprite.DestroySprite -= SpriteDestroyed;		//Unsubscribe from destroy sprite
		DrawingManager.ClearIcons -= ResetLimit;            //Unsubscribe from clear icons event
		ChangeFloor.changeFloor -= changeFloor;             //Unsubscribe from change floor event
		NativeShare.ShareScreenshot -= UpdateIcon;          //Unsubscribe from sharing event
		TextManager.textCreated -= addIcon;                 //Unubscribe from text created event
		BackButton.CloseIconPanel -= addIcon;               //Unsubscribe from back button close icon panel event
	}

	/// <summary>
	/// Exactly one of the type flags is expected; number indexes the list of that type.
	/// </summary>
	void CreateSprite(int number, bool attacker, bool defender, bool gadget, bool misc) {
		iconsPanel.SetActive(false);								//Hide select icon panel
		addIconImage.overrideSprite = addIconSprite;				//Revert add icon sprite

		if (attacker) {
			attackersActive++;										//Add to attackersActive
			selectedSprite = Attackers[number];						//Set selected sprite to clicked icon
		}

		else if (defender) {
			defendersActive++;										//Add to defendersActive
			selectedSprite = Defenders[number];						//Set selected sprite to clicked icon
		}

		else if (gadget) {
			selectedSprite = Gadgets[number];                       //Set selected sprite to clicked icon
		}

		else if (misc) {
			selectedSprite = Misc[number];							//Set selected sprite to clicked icon
		}

        //Calulate default position
        startPosition = transform.position;
		zDistanceToCamera = Mathf.Abs(startPosition.z - Camera.main.transform.position.z);
		// Viewport 0.5, 0.5 is the screen centre regardless of resolution.
		startPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, zDistanceToCamera));

        //Instantiate selected sprite
		thisSprite = Instantiate(spriteIcon, startPosition, Quaternion.identity);
		thisSprite.GetComponent<SpriteRenderer>().sprite = selectedSprite;

		// Floor and id are set here rather than in SpriteIcon.Start, so they are ready before the
		// first floor update.
		SpriteIcon icon = thisSprite.GetComponent<SpriteIcon>();
		icon.floorNumber = currentFloor;							//Send current floor
		icon.spriteNumber = number;									//Set unique sprite id
		UpdateFloor(currentFloor);									//Show the copy on this floor, as its original may be hidden

		DragSprite drag = thisSprite.GetComponent<DragSprite>();
		drag.trashRect = trashIcon.GetComponent<RectTransform>();	//Send trash rect
		drag.trashColor = trashIcon.GetComponent<Image>();			//Send trash color image

        //Set sprite type
		if (attacker) {
			icon.isAttacker = true;
		}

		else if (defender) {
			icon.isDefender = true;
		}

		else if (gadget) {
			icon.isGadget = true;
		}

		else if(misc) {
			icon.isMisc = true;
		}

		// Runs last so the new icon starts with nothing selected.
		deselectObject();											//Deselect all objects
	}

	/// <summary>
	/// Only attacker and defender counts change; other types need no bookkeeping.
	/// </summary>
	void SpriteDestroyed(int number, bool attacker, bool defender, bool gadget, bool misc) {
		if (attacker) {
			attackersActive--;										//Subtract from attackersActive
		}

		else if (defender) {
			defendersActive--;										//Subtract from defendersActive
		}
	}

	void ResetLimit(int pathAmount, int currentFloor) {
		attackersActive = 0;										//Reset attackersActive
		defendersActive = 0;										//Reset defendersActive
  }

	/// <summary>
	/// The floor is tracked by subtracting level, so level 1 from floor 0 gives -1.
	/// </summary>
	void changeFloor(int level) {
		currentFloor -= level;										//Update current floor
		// Icons compare against this absolute floor, so every listener must start from the same
		// zero.
		if (UpdateFloor != null) {
			UpdateFloor(currentFloor);                              //Send new floor to icons
		}
	}

	/// <summary>
	/// Toggles the icon panel; also used when text is created and by the back button, which both
	/// close an open panel.
	/// </summary>
	public void addIcon() {
        //Hide select icon panel if it is active
        if (iconsPanel.activeSelf) {
			addIconImage.overrideSprite = addIconSprite;			//Change button to add icon sprite
			iconsPanel.SetActive(false);							//Hide select icon panel
		}

        //Show select icon panel if it is hidden
        else {
			addIconImage.overrideSprite = cancelAddSprite;			//Change button to cancel sprite
			iconsPanel.SetActive(true);								//Show select icon panel
		}
		deselectObject();											//Deselect all objects
	}

	/// <summary>
	/// Sharing may have swapped the button sprite, so it is restored when sharing ends.
	/// </summary>
	void UpdateIcon(bool sharing) {
        //Change to add icon button sprite once done sharing
		if (!sharing) {
			addIconImage.overrideSprite = addIconSprite;
		}
	}
}
