/*
 * Tracks one finger over the rectangle myRect. A touch beginning inside sets status 1 and notes
 * whether it hit the left and upper halves. Later phases of the same finger give status 2 while it
 * moves or rests, and status 5 once it ends.
 */
using UnityEngine;

public class GuiButtonRect : MonoBehaviour {
	
	public Rect myRect;
	public Rect touchZone;
	
	public int status;
	
	public bool left;
	public bool up;
	
	private int lastFingerId = -1;	
	private bool isActive = true;
	
	public GuiButtonRect () {}
	
	public void StartMe() {
		isActive = true;
		touchZone = myRect;
	}
	
	public void ResetButton()
	{
		lastFingerId = -1;
		status = 0;
	}
	
	public void UpdateMe( Touch touch )
	{
		if( !isActive )
			return;
		
		if( touch.phase == TouchPhase.Began && touchZone.Contains( touch.position ) )
		{
			status = 1;
			lastFingerId = touch.fingerId;
			
			if (touch.position.x - touchZone.x < touchZone.width * 0.5f)
				left = true;
			else
				left = false;
			if(touch.position.y - touchZone.y >= touchZone.height * 0.5f)
				up = true;
			else
				up = false;
		}
		// Otherwise check to see if the touch was released, and if it was then we clean up
		else if( lastFingerId == touch.fingerId )
		{
			if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary )
			{
				status = 2;
			}
			else
			{
				// Status then stays 5 until ResetButton, setActive(false) or a new touch inside
				// the zone.
				status = 5;
			}
		}
	}
	
	public void setActive(bool b){
		isActive = b;
		if (!b) {
			ResetButton ();
		}
	}
}
