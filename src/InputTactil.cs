/*
 * Turns touch input into PlayerMove calls each frame. Every touch is handed to each on-screen
 * control, and the controls' resulting status values then decide the driving, braking, map and
 * view actions. Config.PadMode selects the steering source: 1 uses a horizontal pad, 2 a steering
 * wheel, and any other value the InputGyro pitch. StartMe must run before UpdateMe.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputTactil : MonoBehaviour {
    
	private float TOUCH_SCALE_FACTOR = 0.2f;
	
	private float previousX;
	private float previousY;

    private float demiTourOldY;
    private float demiTourOldX;

    private bool MapActive = false;
    private GuiPadVertical padLeftPad;
    private GuiPadHorizontale padRightPad;
    private GuiSteerWheel padSteerPad;

    private GuiButtonRect buttonMap;

	private GuiPad padCenterPad;
    private GuiButton buttonBreak;
    private GuiButton buttonAction;

    private InputGyro inGyro;

    /// <summary>
    /// InputGyro is taken from this same GameObject, not found by name, so it must be attached
    /// alongside this component. Each Find call throws if its named object is missing.
    /// </summary>
    public void StartMe()
    {
		padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
        buttonBreak = (GuiButton)GameObject.Find("BreakButton").GetComponent(typeof(GuiButton));
        padLeftPad = (GuiPadVertical)GameObject.Find("LeftPad").GetComponent(typeof(GuiPadVertical));
        padRightPad = (GuiPadHorizontale)GameObject.Find("RightPad").GetComponent(typeof(GuiPadHorizontale));
        padSteerPad = (GuiSteerWheel)GameObject.Find("SteerPad").GetComponent(typeof(GuiSteerWheel));
        inGyro = (InputGyro)gameObject.GetComponent(typeof(InputGyro));
        inGyro.StartMe();
        buttonMap = (GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));
        Debug.Log("123");
    }

    public void UpdateMe(PlayerMove playerMove)
    {
        /////////////////INPUT/////////////
        int touchCount = Input.touchCount;
        if (touchCount > 0)
        {
            for (int i = 0; i < touchCount; i++)
            {
                //Recuperation d'un doigt de l'utilisateur
                Touch touch = Input.GetTouch(i);
                // A new touch while the map is shown closes it and skips the map button. This way
                // the closing tap cannot press the button and reopen the map in the same frame.
                if (MapActive && touch.phase == TouchPhase.Began)
                {
                    playerMove.ShowMap(false);
                    MapActive = false;
                }
                else
                {
                    buttonMap.UpdateMe(touch);
                }
                
                // Every touch is passed to every control without any ownership check. Each control
                // decides whether that touch concerns it.
                padLeftPad.UpdateMe(touch);
                if (Config.PadMode == 1) padRightPad.UpdateMe(touch);
                else if (Config.PadMode == 2) padSteerPad.UpdateMe(touch);
                buttonBreak.UpdateMe(touch);
				padCenterPad.UpdateMe(touch);
            }
        }
        if (Config.PadMode == 0)
        {
            inGyro.UpdateMe();
        }

        // ResetPad runs before Forward reads position. On the release frame (status 5), Forward
        // therefore receives whatever position ResetPad leaves.
        if (padLeftPad.status != 0) // 0=Rien, 1=PUSH, 2=DRAG, 3=VUE, 4=VUE_DRAG, 5=RELEASE
        {
            if (padLeftPad.status == 5)
            {
                padLeftPad.ResetPad();
            }
            playerMove.Forward(padLeftPad.position.y);
        }
        // In mode 1, Turn is called every frame whatever the right pad's status is. Mode 2, by
        // contrast, only steers while the wheel's status is non-zero.
        if (Config.PadMode == 1)
        {
            if (padRightPad.status == 5)
            {
                padRightPad.ResetPad();
            }
            playerMove.Turn(padRightPad.position.x);
        }
        else if (Config.PadMode == 2)
        {
            if (padSteerPad.status != 0)
            {
                if (padSteerPad.status == 5)
                {
                    padSteerPad.ResetPad();
                }
                playerMove.Turn(padSteerPad.position);
            }
        }
        else
        {
            // Any PadMode other than 1 or 2 lands here. inGyro.pitch is only refreshed when
            // PadMode is 0, so any other value reuses the last computed pitch.
            playerMove.Turn(inGyro.pitch);
        }

        if (buttonBreak.status != 0)
        {
            // Breaks is called only while status is 1. Drag statuses do nothing, and 5 only resets
            // the button.
            if (buttonBreak.status == 1)
            {
                playerMove.Breaks();
            }
            else if (buttonBreak.status == 5)
            {
                buttonBreak.ResetButton();
            }
        }

        if (buttonMap.status != 0)
        {
            if (buttonMap.status == 1)
            {
                playerMove.ShowMap(true);
                MapActive = true;
            }
            else if (buttonMap.status == 5)
            {
                buttonMap.ResetButton();
            }
        }

        // Status 1 seeds previousX/Y, so the first drag frame has a zero delta. Status 2 then
        // feeds each frame's delta to RotateView, e.g. a move of +10 in x gives 2 with the 0.2
        // factor. Status 5 restores the view and resets the pad.
        if (padCenterPad.status == 1) // 0=Rien, 1=PUSH, 2=DRAG, 3=VUE, 4=VUE_DRAG, 5=RELEASE
        {
            demiTourOldX = padCenterPad.position.x;
            demiTourOldY = padCenterPad.position.y;
            previousX = demiTourOldX;
            previousY = demiTourOldY;
            playerMove.ResetView(false);
        }
        else if (padCenterPad.status == 5)
        {
            playerMove.ResetView(true);
            padCenterPad.ResetPad();
        }
        else if (padCenterPad.status == 2)
        {
            float diffX = padCenterPad.position.x - previousX;
            float diffY = padCenterPad.position.y - previousY;
            if (previousY != 0)
            {
                playerMove.RotateView(-diffY * TOUCH_SCALE_FACTOR, diffX * TOUCH_SCALE_FACTOR);
            }
            previousX = padCenterPad.position.x;
            previousY = padCenterPad.position.y;
        }
    }
}
