using UnityEngine;

/// <summary>
/// Placed icon that follows floor changes and answers destroy, clear and count requests broadcast
/// as static events.
/// </summary>
public class SpriteIcon : MonoBehaviour {
	public SpriteRenderer sprite;							//Store sprite renderer
	public BoxCollider2D spriteCollider;					//Store box collider
	public int spriteNumber;								//Store unique sprite identifier

	public bool isAttacker, isDefender, isGadget, isMisc;	//Store sprite type
	public bool allFloors;									//Store whether sprite is visible on all floors

	public int floorNumber;									//Store current floor
	public int colorNumber;									//Store color of sprite if attached to path

	/// <summary>
	/// The id argument is passed back unchanged so the requester can match replies to its own
	/// request.
	/// </summary>
	public delegate void SpriteInfo(int number, bool attacker, bool defender, bool gadget, bool misc, int id);
	public static event SpriteInfo returnInfo;

	void OnEnable() {
		SelectSprite.DestroySprite += destroySprite;		//Subscribe to destroy sprite event
		DrawingManager.ClearIcons += clearIcon;				//Subscribe to clear paths and icons event
		SpriteManager.UpdateFloor += updateFloor;           //Subscribe to update floor event
		SelectSprite.CheckAmount += checkAmount;            //Subscribe to check amount event
	}

	void OnDisable() {
		SelectSprite.DestroySprite -= destroySprite;		//Unsubscribe from destroy sprite event
		DrawingManager.ClearIcons -= clearIcon;				//Unsubscribe from clear paths and icons event
		SpriteManager.UpdateFloor -= updateFloor;           //Unsubscribe from update floor event
		SelectSprite.CheckAmount -= checkAmount;            //Unsubscribe from check amount event
	}

	void Start () {
		sprite = this.gameObject.GetComponent<SpriteRenderer>();
		spriteCollider = this.gameObject.GetComponent<BoxCollider2D>();
	}

	void updateFloor(int currentFloor) {
        //Display idicon if user is on the same floor
		if (floorNumber == currentFloor) {
			sprite.enabled = true;
			spriteCollider.enabled = true;
		}

        // Hide icon if currnet floor is not the same and the icon is not on all floors
        else if(!allFloors) {
			sprite.enabled = false;
			spriteCollider.enabled = false;
		}
	}

	/// <summary>
	/// A number alone is not unique across lists, so the type flag must match too; index 3 can be
	/// an attacker and a gadget.
	/// </summary>
	void destroySprite(int number, bool attacker, bool defender, bool gadget, bool misc) {
        //Destroys icon if received id is its own
		if (spriteNumber == number) {
			if (attacker && isAttacker || defender && isDefender || gadget && isGadget || misc && isMisc) {
				Destroy(this.gameObject);
			}
		}
	}

	/// <summary>
	/// Negative spriteNumber marks custom text, which survives a clear; every list icon has an
	/// index of zero or more.
	/// </summary>
	void clearIcon(int pathAmount, int currentFloor) {
        //Destroy icon unless it is custom text
		if (spriteNumber >= 0) {
			Destroy(this.gameObject);
		}
	}

	void checkAmount(int id) {
        //send info and receive mathcing icon info
		returnInfo(spriteNumber, isAttacker, isDefender, isGadget, isMisc, id);
	}
}
