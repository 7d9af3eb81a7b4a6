using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shared game state. StartUp loads the saved settings into it once per process, and the
/// managers of each scene register themselves here in their Awake.
/// </summary>
public static class Config {

	public enum ArrestStatusType { None, Wait, Run }
	public enum MissionType { Arrest, GoA, Checkpoint, ReachSpeed, Escort }
	// PoliceCity picks a profile by index, so the values run from 0 with no gaps.
	public enum ProfileType { Quiet, Violent, Drunk, Calm, Agressive, Novice, Excited, Normal, Armed }

	//Build
	public static bool DEBUG = false;
	public static string BundleID = string.Empty;
	public static bool isInitailzed;

	//Managers
	public static PlayerMain MyPlayer;
	public static ManageMission myMissionManager;
	public static PoliceCity myPoliceDrift;
	public static Toast myToast;
	public static GameObject AllControl;
	public static GUISkin guiskin;

	//State
	public static int Step;
	public static int LastStep;
	public static int MissionStep;
	public static bool showGUI;
	public static bool DirectStartGame;
	public static float AudioTime;

	//Missions
	public static OneMission currentMISSION = new OneMission();
	public static OneRMission currentRMISSION;
	public static List<OneMission> AllMissions;
	public static float currentScore;
	public static float currentScore2;
	public static int currentScore3;
	public static string winScore = string.Empty;
	public static int winNbStar;
	public static string failedExplication = string.Empty;
	public static float CarDamage;
	public static bool ShowCarDamage;
	public static Vector3 ForcePositionCopter = Vector3.zero;
	// identity means no forced rotation, so it must start as identity.
	public static Quaternion ForceRotationCopter = Quaternion.identity;

	//Player
	public static int COINS;
	public static int RANK;
	public static int CAR;
	public static int TIRE;
	public static int RENDERER;
	public static Color COLORSMOKE;
	public static float MaxSpeed;
	public static float DistanceKM;
	// Speeds are in m/s; 3.6 gives km/h.
	public static float SpeedAdjust = 3.6f;
	public static bool MODE_DRIFT;

	//Settings
	public static int PadMode;
	public static int Pad = 1;
	public static bool leftHand;
	public static int Quality;
	public static bool muteAll;
	public static bool muteMusic;
	public static bool checkLowFps;
	// Below this many frames per second, Fps counts a low second.
	public static int constLowFps = 20;

	//Ads
	public static bool NOADS;
	public static int PubProvider;
	// An interstitial every PubHz missions. Used as a modulus, so never 0.
	public static int PubHz = 3;
	public static int nbMissionFinished;
	public static int nbMissionJouer;
	public static int nbMissionMenu;
	public static int nbMissionRefuel;

	//Screen
	// The virtual screen: 854 x 480, about 16:9. StartUp widens or heightens it to the real ratio.
	public static float FictifWidth = 854f;
	public static float FictifHeight = 480f;
	public static float WidthRatio;
	public static float HeightRatio;
	public static float WidthRealRatio;
	public static float HeightRealRatio;
	public static float screenDPI;
	public static bool Tablette;
	public static bool MiniTablette;
	public static bool Mini;

	//Quality
	public static float ObjectDistance;
	public static bool refreshObjectQuality;
	public static float refreshObjectQualityTime;

	//Math
	public static float TwoPi = Mathf.PI * 2f;
}
