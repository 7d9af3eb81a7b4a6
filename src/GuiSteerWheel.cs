using UnityEngine;

/// <summary>
/// On-screen steering wheel. position runs from -1 (full left) to 1 (full right) with the
/// touch's distance from the wheel's centre, and goes back to 0 when the finger lets go.
/// </summary>
public class GuiSteerWheel : MonoBehaviour {

	public float position;
	public Rect touchZone;

	public int status;

	private int lastFingerId = -1;
	private GUITexture myGui;
	private float guiCenterX;
	private float touchZoneWDiv2;
	private bool isActive = false;

	public void StartMe() {
		isActive = true;
		position = 0;
		myGui = (GUITexture)GetComponent(typeof (GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		guiCenterX = touchZone.x + touchZoneWDiv2;
	}

	public void ResetPad()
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
		}
		else if( lastFingerId == touch.fingerId )
		{
			if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary )
			{
				status = 2;
			}
			else
			{
				// Released: the wheel recentres, so the steering InputTactil passes on release
				// is straight.
				status = 5;
				position = 0;
				return;
			}
		}
		else
			return;

		// The finger may leave the wheel while it steers; beyond the rim it stays at full lock.
		position = Mathf.Clamp( (touch.position.x - guiCenterX) / touchZoneWDiv2, -1f, 1f );
	}
}
