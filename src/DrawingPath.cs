using UnityEngine;

/// <summary>
/// Each path reacts to history events only when the event's number equals its own.
/// </summary>
public class DrawingPath : MonoBehaviour
{
	//This script handles the path's history behaviour

	TrailRenderer trailRenderer;
	public int pathNumber;
	public int floorNumber;
	public bool isRedo;

	void OnEnable()
	{
		DrawingManager.Undo += undoPath;
		DrawingManager.Redo += redoPath;
		DrawingManager.Clear += clearPath;
		DrawingManager.UpdateFloor += updateFloor;
	}

	void OnDisable()
	{
		DrawingManager.Undo -= undoPath;
		DrawingManager.Redo -= redoPath;
		DrawingManager.Clear -= clearPath;
		DrawingManager.UpdateFloor -= updateFloor;
	}

	void Start()
	{
		trailRenderer = this.gameObject.GetComponent<TrailRenderer>();
	}

	//When we undo, hide the latest path
	void undoPath(int pathAmount, int currentFloor)
	{
		if (pathNumber == pathAmount)
		{
			trailRenderer.enabled = false;
			// Marks the path as undone so a floor change won't show it again.
			isRedo = true;
		}		
	}

	//When we redo, check floor and update our path's visibility
	void redoPath(int pathAmount, int currentFloor)
	{
		if (pathNumber == pathAmount)
		{
			// A redone path from another floor stays hidden until its floor is shown.
			if(floorNumber == currentFloor)
			{
				trailRenderer.enabled = true;
			}
			isRedo = false;
		}
	}

	//When we clear our paths, remove all paths above the given path amount
	void clearPath(int pathAmount, int currentFloor)
	{
		// Strictly greater, so Clear(n) keeps paths 1..n.
		if (pathNumber > pathAmount)
		{
			Destroy(this.gameObject);
		}
	}

	//When we change the floor, check which paths to show
	void updateFloor(int currentFloor)
	{
		if (floorNumber == currentFloor && !isRedo)
		{
			trailRenderer.enabled = true;
		}else
		{
			trailRenderer.enabled = false;
		}
	}
}
