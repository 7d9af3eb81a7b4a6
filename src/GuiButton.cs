/*
 * A touch button that tracks a single finger. A touch that begins inside its screen rectangle sets
 * status 1 and records which halves it hit. Later phases of that same finger set status 2 while it
 * moves or rests, and status 5 otherwise.
 */
using UnityEngine;

public class GuiButton : MonoBehaviour {
	
	public Rect touchZone;
	
	public int status;
	
	public bool left;
	public bool up;
	
	private int lastFingerId = -1;	
	private GUITexture myGui;	
	private bool isActive = true;
	
	public GuiButton () {}
	
	public void StartMe() {
		isActive = true;
		myGui = (GUITexture)GetComponent(typeof (GUITexture));
		touchZone = myGui.pixelInset;
		// The transform position is treated as a fraction of the screen, so x of 0.5 on an
		// 800-pixel-wide screen shifts the zone 400 pixels right.
		touchZone.x += transform.position.x * Screen.width;
		touchZone.y += transform.position.y * Screen.height;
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
			// Touch y grows upward, so up means the upper half of the zone.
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
