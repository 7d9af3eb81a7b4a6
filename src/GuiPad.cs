/*
 * A virtual joystick over a GUITexture's pixel rectangle. It follows the finger that began inside
 * the rectangle, setting status 1 on touch, 2 while held and 5 on any other phase. It stores that
 * finger's position either raw in pixels or normalised around the centre.
 */
using UnityEngine;

public class GuiPad : MonoBehaviour {
	
	public Vector2 position;
	public Rect touchZone;
	
	public int status;
	
	public bool Normalize;
	
	private int lastFingerId = -1;	
	private GUITexture myGui;
	private Vector2 guiCenter;
	private float touchZoneHDiv2;
	private float touchZoneWDiv2;
	private bool isActive = false;

	public GuiPad () {}
	
	public void StartMe() {
		isActive = true;

		myGui = (GUITexture)GetComponent(typeof (GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2( touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2 );
	}
	
	public void ResetPad()
	{
		lastFingerId = -1;
		status = 0;
		position = Vector2.zero;
	}
	
	public void UpdateMe( Touch touch )
	{
		if( !isActive )
			return;

		if( touch.phase == TouchPhase.Began && touchZone.Contains( touch.position ) )
		{
			status = 1;
			lastFingerId = touch.fingerId;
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
		else
			return;
		if( Normalize )
		{
			// For example, a zone at x 0 that is 200 wide has its centre at 100, so a touch at 150
			// gives 0.5 and one at 250 is clamped to 1.
			position.x = Mathf.Clamp((touch.position.x-guiCenter.x)/touchZoneWDiv2, -1.0f, 1.0f);
			position.y = Mathf.Clamp((touch.position.y-guiCenter.y)/touchZoneHDiv2, -1.0f, 1.0f);
		}
		else
		{
			position.x = touch.position.x;
			position.y = touch.position.y;
		}
	}

	public void setActive(bool b){
		isActive = b;
		if (!b) {
			ResetPad();
		}
	}

}
