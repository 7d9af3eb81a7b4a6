using UnityEngine;
using UnityEngine.UI;

namespace Host {
	// The city ("City"): StartUp with the player car, the chase camera and its HUD writer, quality, the dialog manager
	// and its boxes, the on-screen controls, the stars and the mission manager. Later parts add theirs through the
	// hooks called at the end (missions and dialogs, traffic, world behaviours), with the objects below at hand.
	public static partial class Scenes {
		// What the hooks build on.
		static GameObject cityCamera, cityGuiManager, cityDialogCanvas, cityMissions;
		static ManageMission cityMissionManager;
		static ManageQuality cityQuality;
		static TSTrafficSpawner cityTraffic;
		static StarsMain cityStars;

		static partial void CityMissionsScene ();
		static partial void CityTrafficScene ();
		static partial void CityWorldScene ();

		static partial void CityScene () {
			// First, so Config is loaded and "Player" exists when the others wake.
			StartUp startUp = Add<StartUp> (Obj ("StartUp"));
			startUp.initCAR = true;
			startUp.FromInGame = true;

			CityCamera ();
			CityQuality ();
			CityDialogs ();
			CityControls ();
			CityMissionManager ();

			CityMissionsScene ();
			CityTrafficScene ();
			CityWorldScene ();
		}

		// "Main Camera": the chase camera, the steering curves and the HUD writer with its instruction panel.
		static void CityCamera () {
			cityCamera = Obj ("Main Camera");
			cityCamera.tag = "MainCamera";
			Add<Camera> (cityCamera);
			Add<CameraMove> (cityCamera);

			ControlSettings curves = Add<ControlSettings> (cityCamera);
			// Gentle near the centre, full lock at the end: the wheel a little sooner than the tilt.
			curves.TURN_CURVE_WHEEL = new AnimationCurve (new Keyframe (0f, 0f, 0f, 0.6f), new Keyframe (0.5f, 0.35f, 1f, 1f), new Keyframe (1f, 1f, 1.6f, 0f));
			curves.TURN_CURVE_TILT = new AnimationCurve (new Keyframe (0f, 0f, 0f, 0.3f), new Keyframe (0.5f, 0.25f, 1.2f, 1.2f), new Keyframe (1f, 1f, 1.8f, 0f));

			Write write = Add<Write> (cityCamera);
			write.audioTypeWriter = Add<AudioSource> (cityCamera);
			write.InstructionCanvas = Obj ("InstructionCanvas", cityCamera, typeof (RectTransform), typeof (Canvas));
			write.InstructionText = Label ("InstructionText", write.InstructionCanvas);
		}

		// "CityCenter" and "Fps": graphics quality, the frame-rate watch, and the traffic amount they set.
		static void CityQuality () {
			Obj ("CityCenter").transform.position = new Vector3 (-100f, 40f, -500f);
			cityTraffic = Add<TSTrafficSpawner> (Obj ("TrafficSpawner"));

			GameObject fps = Obj ("Fps");
			cityQuality = Add<ManageQuality> (fps);
			cityQuality.SkyboxCube = Obj ("SkyboxCube").transform;
			cityQuality.myFTS = cityTraffic;
			cityQuality.GlassCar = new Material (Shader.Find ("Standard"));
			Add<Fps> (fps);
		}

		// "GuiManager": ManageDialog with its boxes (the Gui scripts) and the panels it shows; the mission flow fills these in.
		static void CityDialogs () {
			cityGuiManager = Obj ("GuiManager");
			ManageDialog dialog = Add<ManageDialog> (cityGuiManager);
			Add<PauseGui> (Obj ("PauseBox", cityGuiManager));
			Add<WinGui> (Obj ("WinBox", cityGuiManager));
			Obj ("LostBox", cityGuiManager, typeof (LostGui), typeof (AudioSource));
			// Runs only while a loading screen is up.
			Add<LoadingMissionGui> (Obj ("LoadingMissionBox", cityGuiManager)).enabled = false;
			Add<MissionsGui> (Obj ("MissionsBox", cityGuiManager));

			cityDialogCanvas = Obj ("Canvas", cityGuiManager, typeof (RectTransform), typeof (Canvas), typeof (UIActive));
			dialog.Canvas = cityDialogCanvas;
			dialog.PauseUI = Obj ("PauseUI", cityDialogCanvas, typeof (RectTransform));
			dialog.WinUI = Obj ("WinUI", cityDialogCanvas, typeof (RectTransform));
			dialog.LostUI = Obj ("LostUI", cityDialogCanvas, typeof (RectTransform));
			dialog.LoadingMission = Obj ("LoadingMission", cityDialogCanvas, typeof (RectTransform));
			dialog.PauseLowFpsUI = Obj ("PauseLowFpsUI", cityDialogCanvas, typeof (RectTransform));
			dialog.MissionsUI = Obj ("MissionsUI", cityDialogCanvas, typeof (RectTransform));
			foreach (GameObject panel in new [] { dialog.PauseUI, dialog.WinUI, dialog.LostUI, dialog.LoadingMission, dialog.PauseLowFpsUI, dialog.MissionsUI })
				panel.SetActive (false);
			cityDialogCanvas.SetActive (false);
			dialog.CanvasDrift = Obj ("CanvasDrift", cityGuiManager, typeof (RectTransform), typeof (Canvas));
		}

		// The on-screen controls: the pads under "AllControls" (what the pause hides), the map button, and "GuiControl"
		// (ManageGUI) that lays them out and draws the pause and garage buttons.
		static void CityControls () {
			GameObject all = Obj ("AllControls");
			Add<GuiPadVertical> (Obj ("LeftPad", all, typeof (GUITexture)));
			Add<GuiPadHorizontale> (Obj ("RightPad", all, typeof (GUITexture)));
			Add<GuiSteerWheel> (Obj ("SteerPad", all, typeof (GUITexture)));
			Add<GuiPad> (Obj ("CenterPad", all, typeof (GUITexture)));
			GameObject breakButton = Obj ("BreakButton", all, typeof (GUITexture));
			Add<GuiButton> (breakButton);

			GameObject mapButton = Obj ("MapButton", null, typeof (GuiButtonRect), typeof (AudioSource));
			MapGui map = Add<MapGui> (mapButton);
			map.txtMap = Blank2D ("map");
			map.txtPlayer = Blank2D ("player");
			map.txtLevel = Blank2D ("level");
			map.txtStarOn = Blank2D ("starOn");
			map.txtStarOff = Blank2D ("starOff");

			ManageGUI gui = Add<ManageGUI> (Obj ("GuiControl"));
			// Set as in the inspector: the player car starts PlayerMove (which shows the brake texture) while it wakes,
			// before ManageGUI's own Awake finds it.
			gui.guiBreak = breakButton.GetComponent<GUITexture> ();
		}

		// "Missions": the mission manager with its spawn spots and map markers, the stars it shows, and the ad slot it hides.
		static void CityMissionManager () {
			cityStars = Add<StarsMain> (Obj ("MainStars"));
			Obj ("IASAdvertWinLost");

			cityMissions = Obj ("Missions", null, typeof (AudioSource));
			cityMissionManager = Add<ManageMission> (cityMissions);
			Vector3[] spots = { new Vector3 (-319f, 41f, -985f), new Vector3 (300f, 41f, 200f) };
			cityMissionManager.allSpawnSpot = new Transform [spots.Length];
			for (int i = 0; i < spots.Length; i++) {
				Transform spot = Obj ("SpawnSpot" + (i + 1), cityMissions).transform;
				spot.position = spots [i];
				spot.rotation = Quaternion.Euler (0f, i * 90f, 0f);
				cityMissionManager.allSpawnSpot [i] = spot;
			}
			Vector3[] markers = { new Vector3 (-250f, 41f, -700f), new Vector3 (150f, 41f, -100f) };
			for (int i = 0; i < markers.Length; i++) {
				StartMission start = Add<StartMission> (Obj ("StartMission" + (i + 1), cityMissions));
				start.transform.position = markers [i];
				start.ID = i + 1;
			}
		}

		static Texture2D Blank2D (string name) {
			var t = new Texture2D (1, 1);
			t.name = name;
			return t;
		}

		// The art and the helper objects every scene loads.
		static partial void CityResources () {
			PlayerCars ();
			CityMissionsResources ();
			CityTrafficResources ();
			CityWorldResources ();
			CityPoliceMissionsResources ();
			Blank ("img/break0");
			Blank ("img/break1");
			Blank ("img/fleche");
			for (int i = 0; i < 10; i++) {
				Blank ("renderer/cuberenderer" + i);
				string tire = "Tire" + i;
				Prefab ("tire/" + tire, () => Obj (tire));
			}
			Prefab ("ClicButton", () => Obj ("ClicButton", null, typeof (AudioSource)));
			Prefab ("GoogleAnalytics", () => Obj ("GoogleAnalytics"));
			Prefab ("IASController", () => Obj ("IASController"));
			Prefab ("Admob", () => Obj ("Admob", null, typeof (AdmobController), typeof (AdManager)));
		}
	}
}
