/*
 * Registers three debug variants of the city scene and the popups and list rows the city loads,
 * and, when the city is built, wires the mission flow into the objects CityScene made before its
 * hooks run (the boxes under cityGuiManager, cityMissionManager, cityQuality, cityTraffic and
 * cityStars). CityMissionsScene reads those statics, so it has to run after CityDialogs,
 * CityQuality, CityControls and CityMissionManager, which CityScene does by calling it near the
 * end. Dialog boxes are found by child name under "GuiManager", and prefabs are fetched with
 * Resources.Load by the same paths Prefab registers them under. Button handlers are bound to the
 * component instances made here, so the order is: make the owner, then press its buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	// The city's mission flow: PoliceCity with its missions and the offer UI (CanvasMission on the HUD canvas), the
	// dialog boxes' panels (pause, win, loss, loading, low frame rate, missions list), the hidden stars, the toast,
	// and the prefabs these load. "CityDebug", "CityDebugWin" and "CityDebugLose" are the city with PoliceCity's
	// debug launcher ticked (and DirectWin or DirectLose).
	public static partial class Scenes {
		/// <summary>
		/// Set only for the span of one CityDebugScene call; CityPolice copies them into PoliceCity
		/// while the scene is being built.
		/// </summary>
		static bool cityDebug, cityDirectWin, cityDirectLose;

		static partial void CityMissionsResources ();

		// A popup or effect that removes itself after some seconds.
		static GameObject Timed (GameObject go, float seconds) {
			// Returns the same object it was given, so a prefab factory can wrap its result in one
			// expression.
			Add<DestroyTime> (go).timeDestroy = seconds;
			return go;
		}
		static partial void CityMissionsResources () {
			// The three names share one builder; the two flags pick the direct outcome, e.g.
			// "CityDebugWin" builds with win true and lose false, and "CityDebug" with both false.
			EngineHost.RegisterScene ("CityDebug", () => CityDebugScene (false, false));
			EngineHost.RegisterScene ("CityDebugWin", () => CityDebugScene (true, false));
			EngineHost.RegisterScene ("CityDebugLose", () => CityDebugScene (false, true));

			// The fade removes itself after 1 s and the loading picture after 2 s.
			Prefab ("Fade", () => Timed (Picture ("Fade", null).gameObject, 1f));
			Prefab ("LoadingAds", () => Timed (Picture ("LoadingAds", null).gameObject, 2f));
			// A self-contained popup with its own Canvas and AudioSource; its three fireworks and
			// two buttons all belong to the Achievement component made on the same object.
			Prefab ("Achievement", () => {
				GameObject go = Obj ("Achievement", null, typeof (RectTransform), typeof (Canvas), typeof (AudioSource));
				Achievement a = Add<Achievement> (go);
				Label ("AchievementText", go, "成 就 解 锁 !");
				a.Firework1 = Obj ("Firework1", go, typeof (ParticleSystem));
				a.Firework2 = Obj ("Firework2", go, typeof (ParticleSystem));
				a.Firework3 = Obj ("Firework3", go, typeof (ParticleSystem));
				// The method group binds to this popup's own Achievement instance, so each loaded
				// copy answers its own buttons.
				Press ("AchievementBack", go, a.RetourBT);
				Press ("AchievementGarage", go, a.GarageBT);
				return go;
			});
			Prefab ("CityPrefabs/FindBonus", () => {
				GameObject go = Obj ("FindBonus", null, typeof (RectTransform), typeof (Canvas));
				FindBonus bonus = Add<FindBonus> (go);
				bonus.txtText = Label ("BonusText", go);
				bonus.txtText2 = Label ("BonusText2", go);
				// The bonus popup disappears 3 s after it is spawned.
				return Timed (go, 3f);
			});
			Prefab ("CityPrefabs/BalloonExplode", () => Timed (Obj ("BalloonExplode", null, typeof (ParticleSystem)), 2f));
			Prefab ("CityPrefabs/AddCoins", () => Timed (Picture ("AddCoins", null).gameObject, 1f));
			// One row of the missions list (MissionsGui.ItemPrefab).
			Prefab ("CityPrefabs/ItemMission", () => {
				GameObject row = Obj ("ItemMission", null, typeof (RectTransform));
				ItemMission item = Add<ItemMission> (row);
				item.background = Add<Image> (row);
				item.box = Picture ("Box", row);
				item.star1 = Picture ("Star1", row);
				item.star2 = Picture ("Star2", row);
				item.star3 = Picture ("Star3", row);
				item.nbMission = Label ("Number", row);
				item.DPTile = Label ("GoalTitle", row);
				item.DPGoal = Label ("Goal", row);
				// The Play button calls this row's own OnClickBT; CarDamaged starts hidden, while
				// Locked is left active.
				item.bt = Press ("Play", row, item.OnClickBT);
				item.CarDamaged = Obj ("CarDamaged", row);
				item.CarDamaged.SetActive (false);
				item.Locked = Obj ("Locked", row);
				return row;
			});
		}

		/// <summary>
		/// The flags are cleared in finally, so they are reset even if CityScene throws, and a
		/// later plain "City" load builds no debug launcher.
		/// </summary>
		static void CityDebugScene (bool win, bool lose) {
			cityDebug = true;
			cityDirectWin = win;
			cityDirectLose = lose;
			try { CityScene (); }
			finally { cityDebug = cityDirectWin = cityDirectLose = false; }
		}

		static partial void CityMissionsScene () {
			// CityDialogs put ManageDialog on "GuiManager" along with every panel used below.
			ManageDialog dialog = cityGuiManager.GetComponent<ManageDialog> ();
			// One sprite per rank from 0 to NB_RANK inclusive, hence the extra slot: with NB_RANK
			// 5 the array holds Rank0 through Rank5.
			cityMissionManager.Ranks = new Sprite [cityMissionManager.NB_RANK + 1];
			for (int i = 0; i < cityMissionManager.Ranks.Length; i++) cityMissionManager.Ranks [i] = Icon ("Rank" + i);

			// The police object has to exist before CityOffer, whose accept and refuse buttons are
			// bound to its methods.
			PoliceCity police = CityPolice ();
			police.myMissionUI = CityOffer (dialog.CanvasDrift, police);
			CityPauseBox (dialog.PauseUI);
			CityLowFpsBox (dialog.PauseLowFpsUI);
			CityLoadingBox (dialog.LoadingMission);
			// The ad slot made by CityMissionManager gets its GUITexture here, and the win and
			// loss boxes share that same object.
			GameObject ias = GameObject.Find ("IASAdvertWinLost");
			Add<GUITexture> (ias);
			CityWinBox (dialog.WinUI, ias);
			CityLostBox (dialog.LostUI, ias);
			CityMissionsBox (dialog.MissionsUI);
			CityStars ();

			// The toast sits on the HUD canvas, not on the dialog canvas.
			GameObject toast = Obj ("Toast", dialog.CanvasDrift, typeof (RectTransform));
			Add<Toast> (toast);
			Label ("ToastText", toast);
		}

		// PoliceCity: one OneTypeMission per kind with its OneRMission (placed where a GoA goes), the order they are
		// offered in, the arrest causes, and the arrest marker on the HUD.
		static PoliceCity CityPolice () {
			GameObject go = Obj ("PoliceCity");
			PoliceCity police = Add<PoliceCity> (go);
			police.InstructionBegin = Add<AudioSource> (Obj ("InstructionBegin", go));
			police.InstructionEnd = Add<AudioSource> (Obj ("InstructionEnd", go));
			police.myFTS = cityTraffic;
			// The first offer comes 20 s after the start.
			police.TimeBeforeMissionAwake = 20f;
			// Mission IDs in offer order; with the IDs passed to Mission below, this is GoA,
			// Checkpoint, Escort, then Arrest.
			police.MissionOrderID = new [] { 2, 3, 4, 1 };
			police.ArrestCause = new [] { "抢劫银行", "超速驾驶", "偷车" };
			// One beacon material per arrest cause, so three here; the two arrays have the same
			// length.
			police.matArrestBeacon = new Material [police.ArrestCause.Length];
			for (int i = 0; i < police.matArrestBeacon.Length; i++) police.matArrestBeacon [i] = new Material (Shader.Find ("Standard"));

			// Only the arrest mission gets a time limit (120 s), and it pays no default coins.
			Mission (go, "Arrest", 40, 1, Config.MissionType.Arrest, 0, "逮捕嫌疑人", "拦截并逮捕嫌疑车辆", "", new Vector3 (0f, 41f, -600f)).Timeleft = 120f;
			// Kept so the debug launcher can start GoA directly.
			OneRMission goA = Mission (go, "GoA", 30, 2, Config.MissionType.GoA, 1000, "紧急呼叫", "到达目的地", "案子 : 交通事故\n概述 : 有人受伤", new Vector3 (150f, 41f, -100f));
			Mission (go, "Checkpoint", 15, 3, Config.MissionType.Checkpoint, 1500, "驾驶训练", "通过锥桶赛道", "训练 : 锥桶赛道\n概述 : 不要碰到锥桶", new Vector3 (-250f, 41f, -700f));
			Mission (go, "Escort", 15, 4, Config.MissionType.Escort, 1200, "护送任务", "跟随并保护车辆", "任务 : 护送\n概述 : 保持距离", new Vector3 (-319f, 41f, -900f));
			// These are copied once at build time; clearing the flags after the build leaves these
			// values as they are.
			police.IsDebug = cityDebug;
			police.DirectMission = goA;
			police.DirectWin = cityDirectWin;
			police.DirectLose = cityDirectLose;
			return police;
		}

		/// <summary>
		/// Builds a two-level hierarchy: an object named by the mission kind holding OneTypeMission
		/// with its offer frequency, and under it the mission itself, e.g. "GoAMission2" at the
		/// given position. PrefabID is always set equal to ID, and every mission has traffic on.
		/// </summary>
		static OneRMission Mission (GameObject police, string type, int frequence, int id, Config.MissionType kind, int coin, string title, string objective, string message, Vector3 at) {
			GameObject typeGo = Obj (type, police);
			Add<OneTypeMission> (typeGo).Frequence = frequence;
			GameObject go = Obj (type + "Mission" + id, typeGo);
			go.transform.position = at;
			OneRMission m = Add<OneRMission> (go);
			m.ID = id;
			m.Type = kind;
			m.DefaultCoin = coin;
			m.Traffic = true;
			m.PrefabID = id;
			m.Titre911 = title;
			m.DefaultObjectif = objective;
			m.Message911 = message;
			return m;
		}

		// The HUD (CanvasDrift, hidden while a dialog is up): the coin total, the 911 offer with accept and refuse,
		// the arrest marker, and the between-missions dialog with the missions-list button.
		static CanvasMission CityOffer (GameObject hud, PoliceCity police) {
			// The HUD is the CanvasDrift object from CityDialogs, which carries a Canvas that the
			// arrest beacon uses below.
			GameObject go = Obj ("CanvasMission", hud, typeof (RectTransform));
			CanvasMission ui = Add<CanvasMission> (go);
			ui.txtTotalCoin = Label ("TotalCoin", go);
			ui.Instruction = Obj ("Instruction", go, typeof (RectTransform));
			ui.txtTitre = Label ("Title", ui.Instruction);
			ui.txtMessage = Label ("Message", ui.Instruction);
			ui.txtObjectif = Label ("Objective", ui.Instruction);
			ui.txtReward = Label ("Reward", ui.Instruction);
			ui.txtTimeAccept = Label ("TimeAccept", ui.Instruction);
			ui.AcceptButtons = Obj ("AcceptButtons", ui.Instruction, typeof (RectTransform));
			Press ("Accept", ui.AcceptButtons, police.OnClickAcceptMission);
			Press ("Refuse", ui.AcceptButtons, police.OnClickRefuseMission);
			// The 911 offer starts hidden; the accept and refuse buttons live inside it, so they
			// are hidden along with it.
			ui.Instruction.SetActive (false);
			GameObject free = Obj ("FreeRoam", go, typeof (RectTransform));
			Press ("MissionsShow", free, cityMissionManager.onClickMissionsShow);
			// FreeRoam is the only between-missions dialog given to CanvasMission.
			ui.Dialogs = new [] { free };

			// The marker is a sibling of CanvasMission on the same HUD and starts inactive.
			GameObject marker = Obj ("ArrestBeacon", hud, typeof (RectTransform), typeof (Image));
			ArrestBeacon beacon = Add<ArrestBeacon> (marker);
			beacon.canvas = hud.GetComponent<Canvas> ();
			// Three sprites in the order left arrow, target, right arrow.
			beacon.alertSpriteStatus = new [] { Icon ("ArrowLeft"), Icon ("Target"), Icon ("ArrowRight") };
			marker.SetActive (false);
			police.myArrestBeacon = beacon;
			return ui;
		}

		/// <summary>
		/// Finds a direct child of "GuiManager" by name; the name must match one made in
		/// CityDialogs, or Find returns null and GetComponent throws.
		/// </summary>
		static T Box<T> (string name) where T : Component { return cityGuiManager.transform.Find (name).GetComponent<T> (); }

		/// <summary>
		/// An inactive root object with a GUITexture, used as an ad placeholder.
		/// </summary>
		static GameObject AdSlot (string name) {
			GameObject go = Obj (name, null, typeof (GUITexture));
			go.SetActive (false);
			return go;
		}

		// The pause panel: resume, the control schemes, quality, left hand, respawn/abort, retry, Garage and Home.
		static void CityPauseBox (GameObject panel) {
			PauseGui pause = Box<PauseGui> ("PauseBox");
			Press ("Resume", panel, pause.onClick_Resume);
			pause.textControl = Label ("ControlText", panel);
			// Each control-scheme button also gets an Image, so the pause box can swap its on and
			// off sprites.
			pause.imgCtrlButton = Press ("CtrlButton", panel, pause.onClick_ControlButton).gameObject.AddComponent<Image> ();
			pause.imgCtrlWheel = Press ("CtrlWheel", panel, pause.onClick_ControlWheel).gameObject.AddComponent<Image> ();
			pause.imgCtrlGyro = Press ("CtrlGyro", panel, pause.onClick_ControlGyro).gameObject.AddComponent<Image> ();
			pause.ctrlButton1 = Icon ("CtrlButtonOn");
			pause.ctrlButton2 = Icon ("CtrlButtonOff");
			pause.ctrlWheel1 = Icon ("CtrlWheelOn");
			pause.ctrlWheel2 = Icon ("CtrlWheelOff");
			pause.ctrlGyro1 = Icon ("CtrlGyroOn");
			pause.ctrlGyro2 = Icon ("CtrlGyroOff");
			pause.textQuality = Label ("QualityText", panel);
			pause.sliderQuality = Slide ("Quality", panel, 0f, 1f, pause.onClick_Quality);
			// The listener ignores the new value and just calls the pause box's handler.
			pause.optLefthand = Add<Toggle> (Obj ("LeftHand", panel, typeof (RectTransform)));
			pause.optLefthand.onValueChanged.AddListener (on => pause.onClickOptionLefthand ());
			// The Respawn button runs onClick_Retry, and its label is a child of the button.
			Button respawn = Press ("Respawn", panel, pause.onClick_Retry);
			pause.textRespawn = Label ("RespawnText", respawn.gameObject);
			pause.btRetryingMission = Press ("RetryMission", panel, pause.onClick_RetryingMission).gameObject;
			Press ("Garage", panel, pause.onClick_Garage);
			Press ("Home", panel, pause.onClick_Home);
			pause.IASi6 = AdSlot ("IASAdvertPause");
		}

		static void CityLowFpsBox (GameObject panel) {
			// The Fps component sits on the "Fps" object that CityQuality made alongside
			// ManageQuality.
			Fps fps = cityQuality.GetComponent<Fps> ();
			Label ("LowFpsText", panel, "游 戏 运 行 缓 慢 , 降 低 画 质 ?");
			Press ("IncreasePerf", panel, fps.onClick_FpsIncreasePerf);
			Press ("FpsNo", panel, fps.onClick_FpsNo);
		}

		// The loading screen of a mission (name, reward, messages, rank, then Go) and of a refuel.
		static void CityLoadingBox (GameObject panel) {
			LoadingMissionGui loading = Box<LoadingMissionGui> ("LoadingMissionBox");
			loading.UILoadingMission = Obj ("UILoadingMission", panel, typeof (RectTransform));
			GameObject ui = loading.UILoadingMission;
			loading.NameMission = Label ("NameMission", ui);
			loading.Reward = Label ("Reward", ui);
			loading.Message1 = Label ("Message1", ui);
			loading.Message2 = Label ("Message2", ui);
			loading.Objective = Label ("Objective", ui);
			loading.Rank = Picture ("Rank", ui);
			loading.BtLoading = Obj ("BtLoading", ui, typeof (RectTransform));
			loading.Loading = Label ("LoadingText", loading.BtLoading);
			// Go is handled by the mission manager, not by the loading box, and the same holds for
			// the refuel Go button below.
			loading.BtGo = Press ("Go", ui, cityMissionManager.onClickLaunchMission).gameObject;

			loading.UIRefuel = Obj ("UIRefuel", panel, typeof (RectTransform));
			ui = loading.UIRefuel;
			loading.KMtext = Label ("KMText", ui);
			loading.Speedtext = Label ("SpeedText", ui);
			loading.Startext = Label ("StarText", ui);
			loading.foregroundProgress = Picture ("RefuelProgress", ui);
			loading.BtLoadingFUEL = Obj ("BtLoadingFuel", ui, typeof (RectTransform));
			loading.LoadingFUEL = Label ("LoadingFuelText", loading.BtLoadingFUEL);
			loading.BtGoFUEL = Press ("GoFuel", ui, cityMissionManager.onClickLoadingRefuelEnd).gameObject;
		}

		// The win panel: the mission, the reward, the rank badges and the coin total, continue and retry.
		static void CityWinBox (GameObject panel, GameObject ias) {
			WinGui win = Box<WinGui> ("WinBox");
			GameObject box = win.gameObject;
			win.audioWin = Add<AudioSource> (Obj ("AudioWin", box));
			win.audioStar = Add<AudioSource> (Obj ("AudioStar", box));
			win.audioCoins = Add<AudioSource> (Obj ("AudioCoins", box));
			win.audioRankUpEffect = Add<AudioSource> (Obj ("AudioRankUp", box));
			win.txtType = Label ("MissionType", panel);
			win.txtEarn = Label ("Earn", panel);
			win.totalCoins = Label ("TotalCoins", panel);
			win.animSameRank = Obj ("SameRank", panel, typeof (RectTransform), typeof (Animator));
			win.imgYourRank = Add<Image> (win.animSameRank);
			win.animNewRank = Obj ("NewRank", panel, typeof (RectTransform));
			win.imgNewRank = Add<Image> (win.animNewRank);
			win.animNewRankEffect = Obj ("NewRankEffect", panel, typeof (RectTransform), typeof (ParticleSystem));
			win.goNextRank = Obj ("NextRank", panel, typeof (RectTransform));
			win.imgPreviousRank = Picture ("PreviousRank", win.goNextRank);
			win.imgNextRank = Picture ("NextRankBadge", win.goNextRank);
			win.txtNextRank = Label ("NextRankText", win.goNextRank);
			win.goCongrats = Obj ("Congrats", panel, typeof (RectTransform));
			Label ("CongratsText", win.goCongrats, "最 高 级 别 !");
			Press ("WinContinue", panel, cityMissionManager.onClickWinEndMission);
			Press ("WinRetry", panel, win.OnClickRetryMission);
			win.IASi6 = ias;
			// The prefab was registered in CityMissionsResources, which runs with the resources,
			// before any scene is built.
			win.AddCoinsObj = (GameObject)Resources.Load ("CityPrefabs/AddCoins");
		}

		// The loss panel: the failure text, the rank lost, retry, abort and home.
		static void CityLostBox (GameObject panel, GameObject ias) {
			LostGui lost = Box<LostGui> ("LostBox");
			Label ("LostTitle", panel, "任 务 失 败");
			lost.textFailedExplication = Label ("FailedExplication", panel);
			lost.textLostPoint = Label ("LostPoint", panel);
			lost.imgYourRank = Picture ("YourRank", panel);
			Press ("LostRetry", panel, lost.OnClickRetryMission);
			Press ("LostAbort", panel, cityMissionManager.onClickLostEndAbort);
			Press ("LostHome", panel, lost.onClick_Home);
			lost.IASi6 = ias;
		}

		// The missions list: MissionsGui fills Content with ItemMission rows; Back hides it.
		static void CityMissionsBox (GameObject panel) {
			MissionsGui missions = Box<MissionsGui> ("MissionsBox");
			// The row prefab is loaded once here, and MissionsGui keeps its ItemMission component
			// as the template for the list.
			missions.ItemPrefab = ((GameObject)Resources.Load ("CityPrefabs/ItemMission")).GetComponent<ItemMission> ();
			missions.Content = Obj ("Content", panel, typeof (RectTransform)).transform;
			Press ("MissionsHide", panel, cityMissionManager.onClickMissionsHide);
		}

		// Ten hidden money stars, trigger boxes on the roads; the first lies just ahead of the first spawn spot.
		static void CityStars () {
			// The balloon effect and the bonus popup are both timed prefabs, so each spawned copy
			// removes itself.
			cityStars.balloonExplode = ((GameObject)Resources.Load ("CityPrefabs/BalloonExplode")).transform;
			cityStars.FindBonusUi = (GameObject)Resources.Load ("CityPrefabs/FindBonus");
			// Coins granted for each star found.
			cityStars.GiveCoins = 10000;
			// The first star is 30 units along +z from SpawnSpot1 at z -985, whose rotation is 0
			// and so faces +z; the others are spread over the city.
			Vector3[] at = {
				new Vector3 (-319f, 41.5f, -955f), new Vector3 (300f, 41.5f, 260f), new Vector3 (-250f, 41.5f, -640f),
				new Vector3 (150f, 41.5f, -40f), new Vector3 (-100f, 41.5f, -500f), new Vector3 (600f, 41.5f, 800f),
				new Vector3 (-900f, 41.5f, -300f), new Vector3 (1200f, 41.5f, -1200f), new Vector3 (-1500f, 41.5f, 900f),
				new Vector3 (0f, 41.5f, 1500f) };
			for (int i = 0; i < at.Length; i++) {
				GameObject go = Obj ("Star" + (i + 1), cityStars.gameObject);
				go.transform.position = at [i];
				BoxCollider trigger = Add<BoxCollider> (go);
				trigger.isTrigger = true;
				trigger.size = new Vector3 (3f, 3f, 3f);
				// Each star is a 3×3×3 trigger with IDs 1 to 10, in the same order as the
				// positions.
				Add<StarsOne> (go).ID = i + 1;
			}
		}
	}
}
