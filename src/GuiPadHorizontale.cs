/*
 * A horizontal-only touch pad whose output position.x ramps toward -1 or 1, depending on which
 * side of the centre the tracked finger is. It glides back to 0 once the pad is reset. UpdateMe
 * drives the ramp from touch events, while Update handles the return to centre.
 */
using UnityEngine;

public class GuiPadHorizontale : MonoBehaviour {

	public Vector2 position;
	private Vector2 targetPosition;
	public Rect touchZone;

	public int status;

	private int lastFingerId = -1;	
	private GUITexture myGui;
	private Vector2 guiCenter;
	private float touchZoneHDiv2;
	private float touchZoneWDiv2;
	private bool isActive = false;

	public GuiPadHorizontale ()
	{}

	public void StartMe() {
		isActive = true;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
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
		targetPosition = Vector2.zero;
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

		// Mathf.Sign gives 1 for 0, so a touch on the centre line, or a resting position of 0,
		// counts as right.
		targetPosition.x = Mathf.Sign (touch.position.x-guiCenter.x);
		// Switching sides drops the output to 0 first, so the ramp restarts from neutral instead
		// of sweeping across.
		if(targetPosition.x != Mathf.Sign(position.x))
			position.x = 0;

		if (position.x > targetPosition.x) {
			// At 2.2 per second, going from 0 to full output takes about 0.45 seconds of touch
			// updates.
			position.x -= Time.deltaTime * 2.2f;
			if (position.x < targetPosition.x)
				position.x = targetPosition.x;
		} else if (position.x < targetPosition.x) {
			position.x += Time.deltaTime * 2.2f;
			if (position.x > targetPosition.x)
				position.x = targetPosition.x;
		}
	}
    void Update(){
		
		// This runs only at status 0, which ResetPad sets; after a release the status is 5 and the
		// value holds. At 8 per second, a value of 1 returns to 0 in about 0.125 seconds, snapping
		// to 0 when a step would overshoot.
		if (status == 0 && !Mathf.Approximately(0,position.x)){
			float force = 8 * Time.deltaTime;
			if (Mathf.Abs(force) > Mathf.Abs(position.x)){
				position.x = 0;
				return;
			}
			if (position.x > 0f)
				position.x -= force;
			else
				position.x += force;

		}
    }
	public void setActive(bool b){
		isActive = b;
		if (!b) {
			ResetPad ();
		}
	}

}
