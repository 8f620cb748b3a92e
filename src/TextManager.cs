using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the pending text, size and colour used for the next created text object.
/// </summary>
public class TextManager : MonoBehaviour {
	TouchScreenKeyboard keyboard;					//Keyboard object
	public string textInput = "text";				//Save text the user create
	int textSize = 15;								//Save seletected size of text
	bool saveText;									//Check whether to save text or not

	public Text textDisplay;						//Display user's text
	public Transform parentCanvas;					//User's text parent canvas
	public GameObject textObject;					//Text gameobject
	public GameObject trashIcon;					//Tress gameobject
	GameObject thisText;							//Store current text 

	Vector3 startPosition;							//Default position of custom text
	float zDistanceToCamera;						//Distance z is from the user's camera

	public Image textSizeSprite;					//UI image of text size button
	public Image textColorIcon;						//UI image of text color button
	public Sprite smallText, mediumText, largeText;	//Small, medium, and large button sprites

	public List<Color> TextColors = new List<Color>();
    int colorNumber;								//Store selected text color index

	int currentFloor;								//Store current floor that the user is on

	public delegate void TextEvent();
	public delegate void TextFloor(int currentFloor);

	public static event TextEvent textCreated;		//Text created event
	public static event TextFloor UpdateFloor;      //Update floor event for text

	void OnEnable() {
		ChangeFloor.changeFloor += changeFloor;		//Subscribe to change floor event
	}

	void OnDisable() {
		ChangeFloor.changeFloor -= changeFloor;		//Unsubscribe from change floor event
	}

	void Update() {
		// saveText makes the finished keyboard result apply once rather than every frame.
		if (keyboard != null && keyboard.done && !saveText) {
            //Ignore touch screen keyboard input after 20 characters
            if(keyboard.text.Length > 20) {
				textInput = keyboard.text.Substring(0, 20);
			}
            //Leave text default if there is nothing
            else if(keyboard.text.Length == 0) {
				textInput = "text";
			}

            //Set user input to text
            else {
				textInput = keyboard.text;
			}

			textDisplay.text = textInput;					//Display new text input
			saveText = true;								//Save text input
		}
	}

	public void editText() {
		// The keyboard opens prefilled with the current text, so an unchanged entry keeps it.
		keyboard = TouchScreenKeyboard.Open(textInput, TouchScreenKeyboardType.Default);	//Open touch screen keyboard
		saveText = false;			//Prepare for new text input
	}

	/// <summary>
	/// Creates a text object at the screen centre with the current text, size and colour.
	/// </summary>
	public void createText() {
        //Calulate default position
        startPosition = transform.position;
		zDistanceToCamera = Mathf.Abs(startPosition.z - Camera.main.transform.position.z);
		startPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, zDistanceToCamera));

        //Instantiate text with the same properties of the HUD
		thisText = Instantiate(textObject, startPosition, Quaternion.identity);
		// Parenting to the canvas changes scale, so localScale is reset to 1 afterwards.
		thisText.transform.SetParent(parentCanvas);
		thisText.transform.localScale = new Vector3(1f, 1f, 1f);

		Text currentText = thisText.GetComponent<Text>();
		currentText.text = textInput;									//Set current text to the user's input
		currentText.fontSize = textSize;								//Set current text to the user's size
		currentText.color = TextColors[colorNumber];					//Set current text to the selected color

		DragSprite drag = thisText.GetComponent<DragSprite>();
		drag.trashRect = trashIcon.GetComponent<RectTransform>();		//Send trash rect
		drag.trashColor = trashIcon.GetComponent<Image>();				//Send trash color image

		CustomText customText = thisText.GetComponent<CustomText>();
		customText.floorNumber = currentFloor;							//Send current floor number
		// The colour index is stored on the text object so it can be used after creation.
		customText.colorNumber = colorNumber;							//Send selected text color
		customText.textNumber = 0;										//Created text can be cleared, unlike -1 headers
		UpdateFloor(currentFloor);										//Show the copy on this floor, as its original may be hidden

		// Listeners such as SpriteManager.addIcon react here, toggling the icon panel.
		textCreated();													//Send new text has been created
	}

	/// <summary>
	/// Cycles 15, 20, 10 and back to 15; any other size falls through to 15.
	/// </summary>
	public void toggleTextSize() {
        //Medium to large text size and swap sprite
        if(textSize == 15) {
			textSize = 20;
			textSizeSprite.overrideSprite = largeText;
		}

        //Large to small text size and swap sprite
        else if(textSize == 20) {
			textSize = 10;
			textSizeSprite.overrideSprite = smallText;
		}

        //Small to medium text size and swap sprite
        else {
			textSize = 15;
			textSizeSprite.overrideSprite = mediumText;
		}
	}

	/// <summary>
	/// Wraps to index 0 after the last colour; with four colours, 3 goes to 0.
	/// </summary>
	public void cyclePathColor() {
        //Select next color in list unless at the end of the list
        if (colorNumber != TextColors.Count - 1) {
			colorNumber += 1;
            textColorIcon.color = TextColors[colorNumber];
        }

        //Select first color
        else {
			colorNumber = 0;
            textColorIcon.color = TextColors[colorNumber];
        }
    }

	/// <summary>
	/// Same floor arithmetic as SpriteManager; the two counters must stay in step.
	/// </summary>
	void changeFloor(int level) {
		currentFloor -= level;						//Update current floor
		if (UpdateFloor != null) {
			UpdateFloor(currentFloor);              //Send new floor to text
		}
	}
}
