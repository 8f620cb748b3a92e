using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Paths are numbered 1..pathAmount in drawing order, across all floors. redoAmount is the highest
/// number that redo may bring back.
/// </summary>
public class DrawingManager : MonoBehaviour {

	//This script handles all the drawing

	//Different colored paths
	public GameObject whitePath;
	public GameObject redPath;
	public GameObject bluePath;
	GameObject thisTrail;
	Vector3 startPos;
	Plane objPlane;

	//Button icons
	public Image pathWidthSprite;
	public Image pathColorIcon;
	public Sprite smallPath;
	public Sprite mediumPath;
	public Sprite largePath;

	//The trail colors we can access
	public List<GameObject> PathColors = new List<GameObject>();
	public List<Color> IconColors = new List<Color>();
	int colorNumber;
	
	//The path width
	float pathWidth = 0.05f;

	//Undo/Redo/Clear buttons
	public Button undoButton;
	public Button redoButton;
	public Button clearButton;

	//Checking if we're in draw mode or not
	bool drawMode;

	//History events
	public delegate void History(int pathAmount, int currentFloor);
	public static event History Undo;
	public static event History Redo;
	public static event History Clear;
	public static event History ClearIcons;
	public static event History ClearText;

	//Floor events
	public delegate void PathFloor(int currentFloor);
	public static event PathFloor UpdateFloor;

	//Current mode events
	public delegate string CurrentMode();
	public static event CurrentMode getMode;

	//Deselect events
	public delegate void Deselect();
	public static event Deselect deselectObject;

	//Clear panel
	public GameObject confirmPanel;
	public Toggle togglePaths;
	public Toggle toggleIcons;
	public Toggle toggleText;

	//Link events
	private void OnEnable()
	{
		ToggleMode.CurrentMode += currentMode;
		ChangeFloor.changeFloor += changeFloor;
		DragSprite.DraggingSprite += disableDrawing;
		NativeShare.ShareScreenshot += disableDrawing;
		SelectSprite.SpriteSelected += enableClear;
		TextManager.textCreated += textCreated;
	}

	//Delink events
	private void OnDisable()
	{
		ToggleMode.CurrentMode -= currentMode;
		ChangeFloor.changeFloor -= changeFloor;
		DragSprite.DraggingSprite -= disableDrawing;
		NativeShare.ShareScreenshot -= disableDrawing;
		SelectSprite.SpriteSelected -= enableClear;
		TextManager.textCreated -= textCreated;
	}

	//History bools and variables
	bool drawBegan;
	bool moved;
	int currentFloor;
	int pathAmount;
	int redoAmount;

	void Start()
	{
		//Our drawing plane
		objPlane = new Plane(Camera.main.transform.forward * -1, transform.position);
	}
	
	void Update()
	{
		if (drawMode)
		{
			//Checking if we're touching the UI or not
			foreach (Touch touch in Input.touches)
			{
				int id = touch.fingerId;

				// A touch on UI cancels drawing and skips the rest of this frame, so pressing
				// buttons never starts a stroke.
				if(EventSystem.current.IsPointerOverGameObject(id))
				{
					drawBegan = false;
					return;
				}else
				{
					// With no touches the loop doesn't run and drawBegan keeps its previous value.
					if(Input.touchCount>0)
					{
						drawBegan = true;
					}else
					{
						drawBegan = false;
					}
				}
			}

			//If we are
			if(drawBegan)
			{
				//Start drawing
				if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(!undoButton.interactable)
					{
						undoButton.interactable = true;
						clearButton.interactable = true;
					}					

					redoButton.interactable = false;

					// Destroys every path numbered above pathAmount, which are the undone ones, so
					// new strokes discard redo history. For example, 5 drawn and 2 undone gives
					// pathAmount 3. Paths 4 and 5 go, and the new stroke becomes 4.
					Clear(pathAmount, currentFloor);
					pathAmount++;
					redoAmount = pathAmount;

					//Instantiate our path and checking for which floor it is on, as well as it's path number
					thisTrail = Instantiate(PathColors[colorNumber], transform.position, Quaternion.identity);
					// Width is applied at spawn, so toggling only affects later strokes.
					thisTrail.GetComponent<TrailRenderer>().startWidth = pathWidth;

					DrawingPath drawPath = thisTrail.GetComponent<DrawingPath>();
					drawPath.pathNumber = pathAmount;
					drawPath.floorNumber = currentFloor;
					// The clone copies its original's visibility, which a floor change may have turned off.
					UpdateFloor(currentFloor);

					Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);	
					float rayDistance;

					if (objPlane.Raycast(camRay, out rayDistance))
					{
						startPos = camRay.GetPoint(rayDistance);
						thisTrail.transform.position = startPos;
					}

				}else if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					//Keep our path at the position of our finger/mouse
					Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
					float rayDistance;

					if (thisTrail != null && objPlane.Raycast(camRay, out rayDistance))
					{
						thisTrail.transform.position = camRay.GetPoint(rayDistance);
					}

					moved = true;

				}else if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					//Deleting empty paths
					if(thisTrail != null && Vector3.Distance(thisTrail.transform.position,startPos) < 0.1 && !moved)
					{
						Destroy(thisTrail);
						pathAmount--;
						redoAmount = pathAmount;

						// As in undoPath, nothing is left to undo at 0.
						if(pathAmount==0)
						{
							undoButton.interactable = false;
						}
					}

					drawBegan = false;
					moved = false;
				}
			}
		}
	}

//FUNCTIONS ---------------

	//Checking for which mode we're in
	void currentMode(string mode)
	{
		if(mode == "DRAW")
		{
			drawMode = true;
		}else
		{
			drawMode = false;
		}
	}

	//Toggling our pathWidth
	public void togglePathWidth()
	{
		// The exact float compare holds because pathWidth only ever takes these literals. The
		// cycle is 0.05 → 0.1 → 0.025 → 0.05.
		if(pathWidth == 0.05f)
		{
			pathWidth = 0.1f;
			pathWidthSprite.overrideSprite = largePath;
		}else if(pathWidth == 0.1f)
		{
			pathWidth = 0.025f;
			pathWidthSprite.overrideSprite = smallPath;
		}else
		{
			pathWidth = 0.05f;
			pathWidthSprite.overrideSprite = mediumPath;
		}

		deselectObject();
	}

	//Cycling our pathColor
	public void cyclePathColor()
	{
		// Wraps to 0 after the last colour. IconColors needs at least as many entries as
		// PathColors.
		if(colorNumber!=PathColors.Count-1)
		{
			colorNumber++;
			pathColorIcon.color = IconColors[colorNumber];
		}else
		{
			colorNumber = 0;
			pathColorIcon.color = IconColors[colorNumber];
		}

		deselectObject();
	}


	//Undoing and redoing paths
	public void undoPath()
	{
		// Raised before the decrement so the path numbered pathAmount is hidden. The button is
		// disabled at 0.
		Undo(pathAmount, currentFloor);
		pathAmount--;

		redoButton.interactable = true;

		if(pathAmount==0)
		{
			undoButton.interactable = false;
		}

		deselectObject();
	}

	public void redoPath()
	{
		// Incremented first so the event names the path to restore.
		pathAmount++;
		Redo(pathAmount, currentFloor);
		undoButton.interactable = true;

		if(pathAmount == redoAmount)
		{
			redoButton.interactable = false;
		}

		deselectObject();
	}

	//Clearing all of our paths
	void clearPaths()
	{
		// Numbers start at 1, so Clear(0) destroys every path.
		pathAmount = 0;
		redoAmount = pathAmount;
		Clear(pathAmount, currentFloor);
		undoButton.interactable = false;
		redoButton.interactable = false;
	}

	//Clear icons
	void clearIcons()
	{
		ClearIcons(pathAmount, currentFloor);
	}

	//Clear our text
	void clearText()
	{
		ClearText(pathAmount, currentFloor);
	}


	//Making our clear button interactable
	void enableClear(int number, bool attacker, bool defender, bool gadget, bool misc)
	{
		if(!clearButton.interactable)
		{
			clearButton.interactable = true;
		}
    }

	//Making our clear button interactable
	void textCreated()
	{
		if(!clearButton.interactable)
		{
			clearButton.interactable = true;
		}
    }


	//Check if we've changed floors and update our floor number
	void changeFloor(int level)
	{
		// level is subtracted, so a positive level lowers the floor number.
		currentFloor -= level;

		if(UpdateFloor != null)
		{
			UpdateFloor(currentFloor);
		}
	}

	//Disabling drawing
	void disableDrawing(bool disable)
	{
		if(disable)
		{
			drawMode = false;
		}else
		{
			// Drawing resumes only if the mode source still reports "DRAW".
			if(getMode() == "DRAW")
			{
				drawMode = true;
			}
		}		
	}

	//Confirm clear
	public void confirmClear()
	{
		confirmPanel.SetActive(true);
		deselectObject();
	}

	public void clearAll()
	{
		if(togglePaths.isOn)
		{
			clearPaths();
		}

		if(toggleIcons.isOn)
		{
			clearIcons();
		}

		if(toggleText.isOn)
		{
			clearText();
		}

		confirmPanel.SetActive(false);
		deselectObject();
	}

	public void cancelClear()
	{
		confirmPanel.SetActive(false);
		deselectObject();
	}
}
