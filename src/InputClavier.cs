/*
 * Turns keyboard axes and mouse clicks into PlayerMove calls once per frame. StartMe must run
 * first, because UpdateMe reads the map button's and centre pad's touch zones. Axis input drives
 * Forward and Turn every frame. A left click toggles the map, or, when pressed inside the centre
 * pad, starts a drag that rotates the view until the button is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputClavier : MonoBehaviour {

	private float TOUCH_SCALE_FACTOR = 0.2f;
	
	private float previousX;
	private float previousY;
	
	private float demiTourOldY;
	private float demiTourOldX;
	
	private bool leftClick;

    private GuiPad padCenterPad;
    private GuiButton buttonCamera;
    private GuiButtonRect buttonMap;

    private bool goingMap;

    /// <summary>
    /// GameObject.Find returns null when no object has that name, and the GetComponent call on null
    /// then throws. Both named objects must exist when this runs.
    /// </summary>
    public void StartMe()
    {
        padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
        buttonMap = (GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));
    }

    public void UpdateMe(PlayerMove playerMove)
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        playerMove.Forward(v);
        playerMove.Turn(h);

        // While the map is shown, any left click closes it, wherever the pointer is. Because of
        // the else chain, that same click cannot also reopen the map or start a view drag.
        if (Input.GetMouseButtonDown(0) && goingMap)
        {
            playerMove.ShowMap(false);
            goingMap = false;
        }
        else if (Input.GetMouseButtonDown(0) && buttonMap.touchZone.Contains(Input.mousePosition))
        {
            playerMove.ShowMap(true);
            goingMap = true;
        }
        else
        {
            // previousX/Y are seeded at the press position, so the first drag frame yields a zero
            // delta instead of a jump.
            if (Input.GetMouseButtonDown(0) && padCenterPad.touchZone.Contains(Input.mousePosition))
            {
                demiTourOldX = Input.mousePosition.x;
                demiTourOldY = Input.mousePosition.y;
                previousX = demiTourOldX;
                previousY = demiTourOldY;
                leftClick = true;
                playerMove.ResetView(false);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                leftClick = false;
                playerMove.ResetView(true);
            }

            if (leftClick)
            {
                // For example, if the mouse moves from (100,200) to (110,190), diffX is 10 and
                // diffY is -10, so RotateView receives (2, 2) with the 0.2 factor.
                float diffX = Input.mousePosition.x - previousX;
                float diffY = Input.mousePosition.y - previousY;
                if (previousY != 0)
                {
                    playerMove.RotateView(-diffY * TOUCH_SCALE_FACTOR, diffX * TOUCH_SCALE_FACTOR);
                }
                previousX = Input.mousePosition.x;
                previousY = Input.mousePosition.y;
            }
        }

        // Braking is checked outside the click branches, so it also works while the map is open.
        if (Input.GetButtonDown("Brake"))
        {
            playerMove.Breaks();
        }
    }
}
