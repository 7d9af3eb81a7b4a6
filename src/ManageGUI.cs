/*
 * Places and sizes the on-screen driving controls and draws the pause and garage buttons. Awake
 * registers the object as Config.AllControl, which other scripts switch on and off. It then works
 * out pad and button sizes from the screen ratios, finds each control's components by object name
 * and tints them. SetControlRect then places every control, mirroring the layout when
 * Config.leftHand is set, and calls each control's StartMe once its rect is set. UpdateLeftMode
 * reruns that layout, and OnGUI decides from Config.Step and Config.MissionStep which buttons to
 * draw.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageGUI : MonoBehaviour {
	public GUITexture guiSteerPad;
	public GuiSteerWheel padSteerPad;
	public GUITexture guiLeftPad;
	public GuiPadVertical padLeftPad;
	public GUITexture guiRightPad;
	public GuiPadHorizontale padRightPad;
	public GUITexture guiCenterPad;
	public GuiPad padCenterPad;

	
	/// <summary>
	/// Sizes in pixels; Awake overwrites these inspector values, so only the computed ones take
	/// effect.
	/// </summary>
	public float size_Pad=208;
	public float size_OneBTX=80f;
	public float pad_32=32;
	public Rect rectPause;
	public Rect rectCam;
	public GuiButton buttonBreak;
	public GUITexture guiBreak;
	private Texture2D Break0, Break1;
	public GuiButtonRect buttonMap;
	public MapGui myMap;
	/// <summary>
	/// Vertical offset added to the y of every bottom control; kept at 0 here.
	/// </summary>
	private float rehausseControl=0;
	private PauseGui pauseMenu;
	private PlayerMove myMove;
	bool initGui=false;

	public float posXTool, posYTool, size_ToolX;



	void Awake(){

		Config.AllControl = gameObject;
		Break0 = (Texture2D)Resources.Load("img/break0");
		Break1 = (Texture2D)Resources.Load("img/break1");

		float ratioX = Config.WidthRatio;
		float ratioY= Config.HeightRatio;
		// Base sizes scale with screen width, e.g. WidthRatio 1 gives size_Pad 198, size_OneBTX 96
		// and pad_32 32.
		size_Pad = 198 * ratioX;
		size_OneBTX = 96 * ratioX;
		pad_32 = 32 * ratioX;

		// The device-class blocks run in order and each may shrink the sizes further with
		// Mathf.Min, so a later block works from whatever an earlier one left. Here the ratio
		// comes from DPI: 328 DPI gives 1.6*328/164 = 3.2, capping size_Pad at 145*3.2 = 464.
		if(Config.Tablette){
			ratioY =  1.6F*Config.screenDPI/164;
			ratioX =  1.6F*Config.screenDPI/164;
			size_Pad=Mathf.Min(size_Pad, 145*ratioX);
			size_OneBTX=Mathf.Min(size_OneBTX, 85f * ratioX);
			pad_32=Mathf.Min(pad_32, 32*ratioX);
		}

		if(Config.MiniTablette){
			ratioY =  1.6F*Config.screenDPI/306;
			ratioX =  1.6F*Config.screenDPI/306;
			size_Pad=Mathf.Min(size_Pad, 192* ratioX);
			size_OneBTX=Mathf.Min(size_OneBTX, 96f * ratioX);
			pad_32=Mathf.Min(pad_32, 32*ratioX);
		}
		
		// Mini replaces the sizes outright instead of capping them, using ratioX as earlier blocks
		// left it.
		if(Config.Mini){
			ratioX *= 1f;
			ratioY *= 1f;
			size_Pad = 204 * ratioX;
			size_OneBTX = 96 * ratioX;
			pad_32 = 20 * ratioX;
		}


		// Every lookup needs an object with that exact name and component in the scene; a missing
		// one makes the later cast or use fail.
		guiLeftPad = (GUITexture)GameObject.Find ("LeftPad").GetComponent (typeof(GUITexture));
		padLeftPad = (GuiPadVertical)GameObject.Find ("LeftPad").GetComponent (typeof(GuiPadVertical));
		guiRightPad = (GUITexture)GameObject.Find ("RightPad").GetComponent (typeof(GUITexture));
		padRightPad = (GuiPadHorizontale)GameObject.Find ("RightPad").GetComponent (typeof(GuiPadHorizontale));

		guiSteerPad = (GUITexture)GameObject.Find ("SteerPad").GetComponent (typeof(GUITexture));
		padSteerPad = (GuiSteerWheel)GameObject.Find ("SteerPad").GetComponent (typeof(GuiSteerWheel));

		buttonBreak = (GuiButton)GameObject.Find ("BreakButton").GetComponent (typeof(GuiButton));
		guiBreak = (GUITexture)GameObject.Find ("BreakButton").GetComponent (typeof(GUITexture));

		guiCenterPad = (GUITexture)GameObject.Find ("CenterPad").GetComponent (typeof(GUITexture));
		padCenterPad = (GuiPad)GameObject.Find ("CenterPad").GetComponent (typeof(GuiPad));

		buttonMap = (GuiButtonRect)GameObject.Find ("MapButton").GetComponent (typeof(GuiButtonRect));
		myMap = (MapGui)GameObject.Find ("MapButton").GetComponent (typeof(MapGui));

		pauseMenu = (PauseGui)GameObject.Find ("PauseBox").GetComponent (typeof(PauseGui));

		// Mid grey at about 39% alpha for the four bottom controls; the center pad and map keep
		// their own colors.
		Color color = new Color(0.5f,0.5f,0.5f,100/255f);
		guiLeftPad.color = color;
		guiRightPad.color = color;
		guiSteerPad.color = color;
		guiBreak.color = color;

		SetControlRect();
	}

	void SetControlRect(){
		// Derived sizes: with size_Pad 198, tempor = 267.3 is the horizontal pad width and
		// temporLeft = 99 the vertical pad width, realButton = 96*0.72 ≈ 69 and padP = 8.
		float tempor = size_Pad * 1.35f;
		float temporLeft = tempor / 2.7f;

		float realButton = size_OneBTX * 0.72f;

		float padP =  pad_32 / 4f;

		float pos_x_pad = pad_32 + padP;



		// Left-handed mode moves the vertical pad to the right edge, keeping the same margin
		// pad_32 + padP.
		if (Config.leftHand) {
			pos_x_pad=Screen.width - (temporLeft) - (pad_32 + padP); 
		}
		guiLeftPad.pixelInset = new Rect (pos_x_pad, (pad_32) + rehausseControl, temporLeft, size_Pad*1.2f);
		padLeftPad.StartMe ();



		pos_x_pad = Screen.width - tempor - (pad_32);
		if (Config.leftHand) {
			pos_x_pad = (pad_32);
		}
		// The horizontal pad sits padP higher than the other controls.
		guiRightPad.pixelInset = new Rect (pos_x_pad, (pad_32) + rehausseControl + padP, tempor, temporLeft);
		padRightPad.StartMe ();

		pos_x_pad = Screen.width - (size_Pad*1.1f) - (pad_32);
		if (Config.leftHand) {
			pos_x_pad = (pad_32);
		}
		guiSteerPad.pixelInset = new Rect (pos_x_pad, (pad_32) + rehausseControl, (size_Pad*1.1f), (size_Pad*1.1f));
		padSteerPad.StartMe ();


		// The break button sits one pad_32 gap to the inner side of the vertical pad; the
		// left-handed formula mirrors the same distances from the right edge.
		pos_x_pad =  pad_32 + padP  + temporLeft + pad_32;
		if (Config.leftHand) {
			pos_x_pad = Screen.width - (temporLeft) - pad_32 - padP - pad_32 - size_OneBTX; 
		}

		guiBreak.pixelInset = new Rect (pos_x_pad, (pad_32) + rehausseControl, size_OneBTX, size_OneBTX);
		buttonBreak.StartMe ();

		float sizeMap = size_Pad * 0.7f;

		// Square map button in the top-right corner, 0.7 of the pad size.
		buttonMap.myRect = new Rect (Screen.width - sizeMap, Screen.height - sizeMap, sizeMap, sizeMap);
		buttonMap.StartMe ();

		// The center pad fills the width between two side margins of size_Pad*1.1 + pad_32*1.5,
		// from 35% of screen height over half its height.
		guiCenterPad.pixelInset = new Rect (size_Pad*1.1f + (pad_32*1.5f), Screen.height*0.35f, Screen.width - ((size_Pad*1.1f + (pad_32*1.5f)) * 2), Screen.height/2);
		padCenterPad.StartMe ();

		//RECT
		rectPause = new Rect (0, 0, realButton, realButton);
		rectCam = new Rect (realButton*1.25f, 0, realButton, realButton);


		posXTool = 0;
		size_ToolX = size_OneBTX;

		// Tool position tracks screen height only: 5 px at HeightRatio 1.
		posYTool = 5 * Config.HeightRatio;


	}

	void Start () {
		// false selects break1, so the break button starts with that texture; true switches to
		// break0.
		RefreshBreakTexture(false);
		myMap.StartMe ();
	}

	public void RefreshBreakTexture(bool onoff){
		if (onoff) {
			guiBreak.texture = Break0;
		} else {
			guiBreak.texture = Break1;
		}
	}
	public void RefreshSecondBTTexture(bool b){

	}

	void OnGUI(){

		GUI.skin = Config.guiskin;

		if (!initGui) {
			initGui = true;
		
		}


		// Nothing is drawn outside steps 0, 1, 3 and 5.
		if (Config.Step != 1 && Config.Step != 5 && Config.Step != 0 && Config.Step != 3) {
			return;	
		}


		if(GUI.Button (rectPause, "", "PauseBT")){
			pauseMenu.askForPause();
		}

		// Step 3 and any running mission keep the pause button but hide the garage button.
		if (Config.Step == 3 ||Config.MissionStep != 0) {
			return;	
		}

		if(GUI.Button (rectCam, "", "GarageBT")){
			// Preferences are saved through the dialog canvas before the scene change, and
			// AdManager is told of the click only when its instance exists.
			GameObject.Find ("GuiManager").GetComponent<ManageDialog> ().Canvas.GetComponent<UIActive> ().SavePref ();

			if (AdManager.instance != null) {
				AdManager.instance.BtnClick ();
			}
			SceneManager.LoadScene ("Garage");
		}

	}

	/// <summary>
	/// Call after changing Config.leftHand so every control is re-placed and restarted.
	/// </summary>
	public void UpdateLeftMode(){
		SetControlRect ();
	}
}
