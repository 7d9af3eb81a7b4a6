/*
 * Draws the in-game HUD with immediate-mode GUI: a pause banner, a timed intro message, a mission
 * message, a warning banner, a damage gauge, a right-aligned top message with a direction arrow
 * and per-mission score lines, plus a typewriter instruction panel on a UI canvas. Callers set
 * text and flags through the ecrire*, Instruction* and Clear methods. Update advances the timers,
 * the arrow angle and the wrong-way alert, and OnGUI picks what to draw from those flags and
 * Config. Init flags make each label set its style and measure its rect once per new message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class Write : MonoBehaviour {
	private int sizeTitre;
	private string msgTopLeft;
	private string msgIntro;
	private string msgMission;
	private Color colorTopLeft;

	private bool isPause;
	
	private Rect labelRectTopLeft;
	private Rect labelRectIntro;
	private Rect labelRectMission;
	private Rect labelRectPause;
	public  Rect labelRectLeft;
	private Rect radarRectTopLeft;
	
	public bool hasFailedExplication;
	
	/// <summary>
	/// Extra vertical gap added to the damage gauge's y below the score lines.
	/// </summary>
	public float nextAvailableLeftY;

	private bool labelTopLeft;
	/// <summary>
	/// Each init flag is cleared when its message changes, so OnGUI re-applies the style and
	/// re-measures the rect on its next pass.
	/// </summary>
	private bool initLabelTopLeft;
	private bool initLabelLeft;
	
	private bool initPause;

	private bool labelIntro;
	private bool initLabelIntro;
	
	private bool labelMission;
	private bool initLabelMission;
	private Color colorMission,colorRouge,colorVert;
	
	private Texture RadarTexture;
	private bool hasRadar;
	private Vector2 radarCenter;
	
	private Transform radarTarget;
	private Transform radarFrom;
	private Param2Point myParam2Point;
	
	/// <summary>
	/// Seconds the intro message stays visible; Update counts it down to 0, and OnGUI shows the
	/// intro only while it is above 0.
	/// </summary>
	private float deltaIntro;
	
	private bool labelLimit;
	private bool radarAlert;
	/// <summary>
	/// Seconds spent facing away from the target; it rises while the arrow angle exceeds 90 degrees
	/// and falls 1.5 times faster otherwise.
	/// </summary>
	private float beginCountAlert;
	private bool activeAlert;

	public bool isInstruction;
	public AudioSource audioTypeWriter;
	public GameObject InstructionCanvas;
	public Text InstructionText;

	private string msgInstruction;
	private int countLettreInstruction;
	/// <summary>
	/// countTotalInstruction is the panel's lifetime in seconds, countDelayInstruction the time
	/// since the message started, and countTimeInstruction the leftover time toward the next
	/// letter.
	/// </summary>
	private float countTotalInstruction;
	private float countDelayInstruction;
	private float countTimeInstruction;
	private float delayInstruction;
	public string failedExplication = string.Empty;
	public Texture2D JaugeDamage;
	public Texture2D JaugeArrest;
	public Texture2D JaugeFill;
	public Texture2D JaugeRightCurrent;
	/// <summary>
	/// Pixel offsets from the right screen edge where the gauge fill ends (min) and where it ends
	/// at full damage (max).
	/// </summary>
	private float filldamageMax ,filldamageMin;
	private Rect rectTextureD,rectTextureFillD;
	private string msgLimit;
	
	void Awake(){
		colorRouge = new Color(0.88f,0f,0f);
		colorVert = new Color(0f,0.88f,0f);
		
		hasFailedExplication = false;

		RadarTexture = (Texture2D)Resources.Load("img/fleche");

		labelRectTopLeft = new Rect(0,0,0,0);
		labelRectIntro = new Rect(0,0,0,0);
		labelRectMission = new Rect(0,0,0,0);
		labelRectPause = new Rect(0,0,0,0);
		labelRectLeft = new Rect(0,0,0,0);
		// The arrow square is 54 px scaled by WidthRatio; radarCenter is its middle, used as the
		// rotation pivot.
		float size = 54*Config.WidthRatio;
		radarRectTopLeft = new Rect(0,2*Config.WidthRatio,size,size);
		radarCenter = new Vector2(radarRectTopLeft.width/2f,radarRectTopLeft.height/2f);
		// Requires an object named Player in the scene; the arrow direction is always measured
		// from it.
		radarFrom = GameObject.Find("Player").transform;
		myParam2Point = new Param2Point();
	
		colorTopLeft = Color.white;
		
		isPause = false;
		
		isInstruction = false;
		InstructionCanvas.SetActive(false);
		
		// With WidthRatio 1 the bar is 145.92 by 27 px, so the fill spans offsets of 33.06 to
		// 140.79 px from the screen's right edge.
		float barvie_width = 256*Config.WidthRatio * 0.57f;
		float barvie_height = 50*Config.WidthRatio  * 0.54f;
		
		filldamageMax = barvie_width * 0.96484375f ;
		filldamageMin = barvie_width * 0.2265625f ;
	
		// The bar is pinned to the right edge using the screen width at Awake; OnGUI later changes
		// only its y.
		rectTextureD = new Rect(Screen.width - barvie_width,0,barvie_width,barvie_height);
		rectTextureFillD = new Rect(rectTextureD.x + filldamageMin,rectTextureD.y,0,barvie_height);	
		
		
		JaugeRightCurrent = JaugeDamage ;
	
	}
	
	/// <summary>
	/// Sets the arrow target directly; ecrireTopLeft replaces it whenever an object named Beacon
	/// exists.
	/// </summary>
	public void changeBeacon(Transform t) {
		radarTarget = t;		
	}
	
	/// <summary>
	/// The pause banner rewrites the shared GameLabelTopLeft style, so the mission and top message
	/// init flags are cleared to re-apply their own font and color after the pause.
	/// </summary>
	public void clearPause() {
		isPause = false;
		initLabelMission = false;
		initLabelTopLeft = false;
	}
	/// <summary>
	/// Clearing initPause makes OnGUI re-measure the banner, whose text depends on
	/// Config.MissionStep and the mission id.
	/// </summary>
	public void ecrirePause(){
		isPause = true;
		initPause = false;
	}
	
	/// <summary>
	/// color 0 is white, 1 red and 2 green; any other value keeps the previous color. The wrong-way
	/// alert is armed only for mission type 24.
	/// </summary>
	public void ecrireTopLeft(string msg,int color,bool radar) {
		hasRadar = radar;
		radarAlert = false;
		if(Config.currentMISSION.Type == 24) {
			radarAlert = true;
		}
		if(GameObject.Find("Beacon")) {
			radarTarget = GameObject.Find("Beacon").transform;
		}
		msgTopLeft = msg;
		if(color == 0)
			colorTopLeft = Color.white;
		else if(color == 1)
			colorTopLeft = colorRouge;
		else if(color == 2)
			colorTopLeft = colorVert;

		labelTopLeft = true;
		initLabelTopLeft = false;
	}
	
	/// <summary>
	/// Hides every message, banner and the instruction panel and disarms the alert; pause state,
	/// radar flag and target are left as they are.
	/// </summary>
	public void Clear() {
		labelTopLeft = false;
		labelIntro = false;
		labelMission = false;
		labelLimit = false;
		deltaIntro = 0;
		ecrireLimit(false,string.Empty);
		radarAlert = false;
		InstructionEnd();
	}
	
	
	void Update(){
		// Clamping at 0 makes OnGUI's deltaIntro > 0 test turn false exactly when the time runs
		// out.
		if(deltaIntro > 0) {
			deltaIntro -= Time.deltaTime;
			if(deltaIntro <= 0) {
				deltaIntro = 0;
			}
		}
		
		if(hasRadar && radarTarget != null) {
			// Recomputed every frame, so the angleXZ used by OnGUI and the alert below follows
			// both the player and the target.
			myParam2Point.calculParam(radarFrom.position,radarTarget.position,radarFrom.eulerAngles.y);
			if(radarAlert && Config.Step == 1) {
				// Example: facing away (|angle| > 90) for just over 2 s raises the alert and the
				// count stops growing; facing back drains it in about 1.33 s. At exactly 90
				// degrees neither branch runs, so the count holds.
				if(Mathf.Abs(myParam2Point.angleXZ) > 90 && !activeAlert) {
					beginCountAlert += Time.deltaTime;
					if(beginCountAlert > 2) {
						activeAlert = true;
					}
				} else if(Mathf.Abs(myParam2Point.angleXZ) < 90 && beginCountAlert > 0){
					beginCountAlert -= Time.deltaTime * 1.5f  ; //recupere plus vite qu'il ne chope
					if(beginCountAlert <= 0) {
						activeAlert = false;
					}
				}
				// Sent every frame while the alert is armed, so the alert owns the limit banner
				// and hides it as soon as activeAlert drops.
				ecrireLimit(activeAlert,"!! 错误的道路 !!");
			}
		}
		if(isInstruction) {
			InstructionTypeWriter();
		}
	}
	
	void OnGUI () {
		GUI.skin = Config.guiskin;
		GUI.depth = 1;
		// Only one of pause, intro and mission message is drawn, in that priority, and each
		// returns before the HUD; the limit banner does not return, so the HUD draws with it.
		if(isPause){
			string msg = "暂停";
			if(Config.MissionStep != 0) {
				msg = "暂停 : 使命 "+Config.currentMISSION.Id;
			}
			// All these labels share the GameLabelTopLeft style, so whichever label was
			// initialised last decides its font and color.
			if(!initPause){
				initPause = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white;
				Vector2 labelSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msg));
				// The width adds 10*WidthRatio of room, and x = Screen.width - width_ right-aligns
				// the label.
				float width_ = labelSize.x+Mathf.RoundToInt(10*Config.WidthRatio);
				float height_ = labelSize.y+4*Config.WidthRatio;
				labelRectPause.x = Screen.width-width_;
				labelRectPause.y = 12*Config.HeightRatio;
				labelRectPause.width = width_;
				labelRectPause.height = height_;
			}				
			GUI.Label(labelRectPause,msg,"GameLabelTopLeft");
			return;
		} else if(labelIntro && deltaIntro > 0) {
			if(!initLabelIntro){
				initLabelIntro = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white;
				Vector2 labelSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgIntro));
				float width_ = labelSize.x+Mathf.RoundToInt(10*Config.WidthRatio);
				float height_ = labelSize.y+4*Config.WidthRatio;
				labelRectIntro.x = Screen.width-width_;
				labelRectIntro.y = 12*Config.HeightRatio;
				labelRectIntro.width = width_;
				labelRectIntro.height = height_;
			}				
			GUI.Label(labelRectIntro,msgIntro,"GameLabelTopLeft");
			return;
		} else if(labelMission) {
			if(!initLabelMission){
				initLabelMission = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(30*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorMission;
				Vector2 labelSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgMission));
				float width_ = labelSize.x+Mathf.RoundToInt(10*Config.WidthRatio);
				float height_ = labelSize.y+4*Config.WidthRatio;
				labelRectMission.x = Screen.width-width_;
				labelRectMission.y = 12*Config.HeightRatio;
				labelRectMission.width = width_;
				labelRectMission.height = height_;
			}
			GUI.Label(labelRectMission,msgMission,"GameLabelTopLeft");
			return;
		} else if(labelLimit) {
			GUI.skin.GetStyle("GameLabelLimit").fontSize = Mathf.RoundToInt(32*Config.WidthRatio);
			GUI.Label(new Rect(0,Screen.height*0.15f,Screen.width,50*Config.WidthRatio),msgLimit,"GameLabelLimit");
		}

		// Instructions and Config.Step 7 suppress the gauge, top message and score lines.
		if(isInstruction || Config.Step == 7) {
			return;
		}
		
		if(Config.showGUI) {
			
			
			if(Config.ShowCarDamage) {

				// The gauge sits under the score lines, using labelRectLeft as the previous pass
				// left it (the second line when there are two), plus nextAvailableLeftY and
				// 8*WidthRatio of gaps.
				rectTextureD.y =  labelRectLeft.y + labelRectLeft.height + 4 * Config.WidthRatio+nextAvailableLeftY +4*Config.WidthRatio ;

				rectTextureFillD.y = rectTextureD.y ;
				// The fill grows leftward from filldamageMin with CarDamage: with WidthRatio 1 and
				// CarDamage 0.5 it is about 53.9 px wide and ends 33.06 px from the right edge. It
				// is drawn first so the frame texture lies on top.
				rectTextureFillD.width = (filldamageMax  - filldamageMin ) * Config.CarDamage ;
				rectTextureFillD.x = Screen.width - filldamageMin - rectTextureFillD.width;

				GUI.DrawTexture (rectTextureFillD,JaugeFill);					
				GUI.DrawTexture (rectTextureD,JaugeRightCurrent);
        
        
			} 
			
			if(labelTopLeft) {
				if(!initLabelTopLeft){
					initLabelTopLeft = true;
					GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(19*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorTopLeft;
					Vector2 labelSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgTopLeft));
					float width_ = labelSize.x+Mathf.RoundToInt(10*Config.WidthRatio);
					float height_ = labelSize.y+4*Config.WidthRatio;
					labelRectTopLeft.x = Screen.width-width_;
					labelRectTopLeft.y = 12*Config.HeightRatio;
					labelRectTopLeft.width = width_;
					labelRectTopLeft.height = height_;
					if(hasRadar) {
						// The arrow sits left of the label and overlaps it by a tenth of the
						// arrow's width.
						radarRectTopLeft.x = labelRectTopLeft.x -radarRectTopLeft.width*0.9f;
					}
				}
				GUI.Label(labelRectTopLeft,msgTopLeft,"GameLabelTopLeft");
				if(hasRadar && radarTarget != null) {
					// The rotation changes GUI.matrix, so the matrix is saved and then restored to
					// keep later GUI calls unrotated.
					Matrix4x4 matrixBackup = GUI.matrix;
					GUIUtility.RotateAroundPivot(myParam2Point.angleXZ, new Vector2(radarRectTopLeft.x + radarCenter.x ,radarRectTopLeft.y + radarCenter.y));
					GUI.DrawTexture(radarRectTopLeft,RadarTexture);
					GUI.matrix = matrixBackup;
				}
				
			}
			// Score lines are drawn only at Config.MissionStep 2.
			if(Config.MissionStep != 2) {
				return;
			}
			if(!initLabelLeft){
				initLabelLeft = true;
				GUI.skin.GetStyle("GameLabelLeft").fontSize = Mathf.RoundToInt(15*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft").padding.right = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft").normal.textColor = Color.white;
				GUI.skin.GetStyle("GameLabelLeft2").fontSize = Mathf.RoundToInt(13*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft2").padding.right = Mathf.RoundToInt(10*Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelLeft2").normal.textColor = Color.white;
			}			
			string content = string.Empty;
			string content2 = string.Empty;
			Color color = Color.white;
			Color color2 = Color.white;
			// Each mission type fills one or two lines; an unlisted type leaves both empty, and
			// nothing is drawn.
			switch(Config.currentMISSION.Type){
			
			case 42 : //vitesse temps pour segment
				content = "时间限制 : "+Config.winScore+" sec";
				content2 = "距离 : "+Config.currentScore+" m";
				break;			
			case 43 : //doing damage
				content = "逮捕 : "+ (Config.CarDamage*100).ToString("F0") +" %";
				break;
			case 44:
				content = "时间限制 : "+Config.winScore+" sec";
				break;
			case 45: //distance a pied
				// A currentScore of -1 means no value yet and shows dashes; otherwise winScore,
				// parsed as a float, tints the line orange from opt1 and red from opt2.
				if(Config.currentScore != -1 ) {
					float myScore = float.Parse(Config.winScore);
					if(myScore >= Config.currentMISSION.opt2) {
						color = new Color(0.9f,0.18f,0.18f);
					} else if(myScore >= Config.currentMISSION.opt1) {
						color = new Color(0.9f,0.46f,0.17f);
					}
					content = "距离 : "+Config.winScore+" m";
					content2 = "最远距离 : "+Config.currentScore.ToString("F1")+" m";
				} else {
					content = "距离 : -- m";
					content2 = "最远距离: -- m";
				}
				break;
			case 46 :
				content = "违反 : "+Config.currentScore;
				content2 = "最大速度 : "+Config.currentScore2+" km/h";
				break;
			case 22 : // trouver les etoiles
				content = "收集的星星: "+Config.currentScore+ " / 2";
				break;
			case 5: //accident
				content = "时间 : "+Config.winScore+" sec";
				// opt1 chooses which yes/no check the second line reports, and a nonzero
				// currentScore means yes.
				if(Config.currentMISSION.opt1 == 0) {
					if(Config.currentScore != 0) {
						color2 = colorRouge;
						content2 = "接触路障 : 是";
					} else {
						content2 = "接触路障 : 否";
					}
				} else 	if(Config.currentMISSION.opt1 == 1) {
					if(Config.currentScore != 0) {
						color2 = colorVert;
						content2 = "抵达 240 km/h : 是";
					} else {
						content2 = "抵达 240 km/h : 否";
					}
				} else 	if(Config.currentMISSION.opt1 == 2) {
					if(Config.currentScore != 0) {
						color2 = colorRouge;
						content2 = "触边 : 是";
					} else {
						content2 = "触边 :否";
					}
				}
				break;
			case 8:
				if(Config.currentScore != -1) {
					float myScore = float.Parse(Config.winScore);
					if(myScore >= Config.currentMISSION.opt2) {
						color = new Color(0.9f,0.18f,0.18f);
					} else if(myScore >= Config.currentMISSION.opt1) {
						color = new Color(0.9f,0.46f,0.17f);
					}
					content = "最远距离 : "+Config.currentScore.ToString("F1")+" m";
				} else {
					content = "最远距离 : -- m";
				}
				break;
			case 24 : //balise
				content = "位置 : "+Utils.NbToPos(Mathf.FloorToInt(Config.currentScore2));
				break;
			case 26:
				content2 = "时间限制 : "+Config.winScore+" sec";
				content = "破坏汽车 : "+Config.currentScore;
				break;
			}
			
			if(content.Length > 0) {
				Vector2 labelSize;
				// Both lines share one size, taken from the wider measurement, so they line up at
				// the right edge.
				if(content2.Length > 0) {
					Vector2 labelSizeTemp1 = GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent(content));
					Vector2 labelSizeTemp2 = GUI.skin.GetStyle("GameLabelLeft2").CalcSize(new GUIContent(content2));
					if(labelSizeTemp1.x < labelSizeTemp2.x) {
						labelSize = labelSizeTemp2;
					} else {
						labelSize = labelSizeTemp1;
					}
					
				} else {
					labelSize = GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent(content));
				}
				float width_ = labelSize.x+Mathf.RoundToInt(10*Config.WidthRatio);
				float height_ = labelSize.y+6*Config.WidthRatio;
				labelRectLeft.x = Screen.width-width_;
				// Placed just under the top message's rect, even when that message is not shown.
				labelRectLeft.y = labelRectTopLeft.y+labelRectTopLeft.height+6*Config.HeightRatio;
				labelRectLeft.width = width_;
				labelRectLeft.height = height_;
				GUI.color = color;
				GUI.Label(labelRectLeft,content,"GameLabelLeft");
				if(content2.Length > 0) {
					// The second line moves down by one line height plus 1*WidthRatio;
					// labelRectLeft keeps this y for the gauge on the next pass.
					labelRectLeft.y += 1*Config.WidthRatio+labelRectLeft.height;
					GUI.color = color2;
					GUI.Label(labelRectLeft,content2,"GameLabelLeft2");
				}
			}
			
		}
		
	}
	
	
	/// <summary>
	/// time is how many seconds the intro shows; the label is re-measured on the next OnGUI.
	/// </summary>
	public void ecrireIntro(string msg,float time){
		deltaIntro = time;
		labelIntro = true;
		initLabelIntro = false;
		msgIntro = msg;
	}
	
	public void ecrireLimit(bool write,string msg){
		msgLimit = msg;
		labelLimit = write;
	}

	/// <summary>
	/// Ends any instruction panel first; color 0 is white and any other value red.
	/// </summary>
	public void ecrireMission(string msg,int color){
		InstructionEnd();
		if(color == 0) 
			colorMission = Color.white;
		else
			colorMission = colorRouge;
		labelMission = true;
		initLabelMission = false;
		msgMission = msg;
		if(hasFailedExplication) {
			msgMission += "\n"+failedExplication;
		}
	}
	
	/// <summary>
	/// Sets isInstruction with no text: the typewriter idles and OnGUI hides the HUD until
	/// InstructionMsg or InstructionEnd.
	/// </summary>
	public void InstructionBegin() {
		isInstruction = true;
		msgInstruction = string.Empty;
	}

	/// <summary>
	/// Restarts typing from the first letter; a time of 0 becomes 99999 seconds, which keeps the
	/// panel until InstructionEnd. Both time and delay are measured from this call.
	/// </summary>
	public void InstructionMsg(string msg,float time,float delay) {
		isInstruction = true;
		countLettreInstruction = 0;
		countTimeInstruction = 0;
		countDelayInstruction = 0;
		delayInstruction = delay;
		if(time == 0) {
			countTotalInstruction = 99999;
		} else {
			countTotalInstruction = time;
		}
		msgInstruction = msg;
		InstructionText.text = string.Empty;
		InstructionCanvas.SetActive(true);
	}

	/// <summary>
	/// The sound is stopped here as well, so no typing sound outlives the panel.
	/// </summary>
	public void InstructionEnd() {
		isInstruction = false;
		InstructionCanvas.SetActive(false);
		audioTypeWriter.Stop();
	}

	void InstructionTypeWriter() {
		if(msgInstruction.Length == 0) {
			return;
		}
		// Nothing is typed before delayInstruction, and the panel closes once the total time has
		// passed, the delay included.
		if(countDelayInstruction < countTotalInstruction) {
			countDelayInstruction += Time.deltaTime;
			if(countDelayInstruction < delayInstruction) {
				return;
			}
			if(countDelayInstruction > countTotalInstruction) {
				InstructionEnd();
				return;
			}
		}
		// Runs up to countLettreInstruction == Length so the full text shows; the next tick pushes
		// it past Length, and the else branch stops the sound. At most one letter is added per
		// frame, every 0.06 s, so 10 letters take about 0.6 s.
		if(countLettreInstruction <= msgInstruction.Length) {
			countTimeInstruction += Time.deltaTime;
			InstructionText.text = msgInstruction.Substring(0,countLettreInstruction);
			if(countTimeInstruction > 0.06f) {
				countTimeInstruction -= 0.06f;
				countLettreInstruction++;
				if(!audioTypeWriter.isPlaying){
					audioTypeWriter.Play();
				}
			}
		} else {
			if(audioTypeWriter.isPlaying){
				audioTypeWriter.Stop();
			}
		}
	}
}
