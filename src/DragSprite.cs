using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Moves placed icons by pointer drag, and deletes an icon if it is released while the pointer is
/// over the bin rect.
/// </summary>
public class DragSprite : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	//This script handles the dragging and dropping of sprites on the map

	//Our dragged instance
	public static GameObject DraggedInstance;

	//The trash bin's collider
	public RectTransform trashRect;
	public Image trashColor;

	Vector3 pos;
	bool touchingTrash;

	//Checking the state of our touch/click
	bool draggingSprite;

	//Starting pos and distance values
	Vector3 _startPosition;
	Vector3 _offsetToMouse;
	float _zDistanceToCamera;

	//Dragging events
	public delegate void DragEvent(bool dragging);
	public static event DragEvent DraggingSprite;

	//Clicking events
	public delegate void ClickEvent(GameObject thisGameObject);
	public static event ClickEvent SpriteClicked;

	//Giving ourselves the ability to click to deselect our sprite
	public void OnPointerClick(PointerEventData data)
	{
		// draggingSprite is only true from the first OnDrag until OnEndDrag finishes, so a click
		// raised during a drag does not select the sprite.
		if (!draggingSprite)
		{
			SpriteClicked(this.gameObject);
		}
	}

	//When we begin to drag our sprite
	public void OnBeginDrag(PointerEventData eventData)
	{
		DraggedInstance = this.gameObject;
		_startPosition = transform.position;

		//Get the distance to the camera
		_zDistanceToCamera = Mathf.Abs(_startPosition.z - Camera.main.transform.position.z);

		//Finding the worldspace position of where we clicked (based off of mouse position and distance to the camera)
		_offsetToMouse = _startPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _zDistanceToCamera));

		DraggingSprite(true);
	}

	//While we drag our sprite
	public void OnDrag(PointerEventData eventData)
	{
		//Checking if we're zooming
		if (Input.touchCount > 1)
		{
			// With two or more touches the sprite stays put while a pinch runs.
			return;
		}

		//Move our sprite to our world point
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _zDistanceToCamera)) + _offsetToMouse;

		//Checking if we're touching the trashcan
		pos = Input.mousePosition;
		if(RectTransformUtility.RectangleContainsScreenPoint(trashRect, pos))
		{
			// The bin colour is only written when the pointer enters or leaves the rect, not every
			// frame.
			if(!touchingTrash)
			{
				touchingTrash = true;
				trashColor.color = Color.red;
			}
		}else
		{
			if(touchingTrash)
			{
				touchingTrash = false;
				trashColor.color = Color.white;
			}	
		}

		draggingSprite = true;
	}

	//When we stop dragging our sprite
	public void OnEndDrag(PointerEventData eventData)
	{	
		DraggedInstance = null;
		_offsetToMouse = Vector3.zero;
		// Listeners restore draw mode here.
		DraggingSprite(false);

		//If we're touching the trash bin, destroy this sprite and reset the bin's color
		if(touchingTrash)
		{
			// Destroy takes effect at frame end, so the bin colour reset and flag clear below
			// still run.
			Destroy(this.gameObject);
			trashColor.color = Color.white;
		}

		draggingSprite = false;
	}
}
