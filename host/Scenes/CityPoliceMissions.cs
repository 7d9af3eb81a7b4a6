using UnityEngine;
using UnityEngine.UI;

namespace Host {
	// The police missions ManageMission instantiates as "mission/M{PrefabID}-prefab" (each OneRMission's PrefabID is its
	// ID): M1 the arrest (ArrestationMain and its HUD; the car comes from the traffic), M2 the GoA (GoAMain, its beacon and
	// HUD), M3 the cone course (CheckMain on "Mission", the cones and the finish line), M4 the escort (FollowCar, the
	// escorted car with its waypoints and brake zones). Each prefab stands at the origin, so its parts' positions are
	// world positions (the AI cars' rays take their local position for a world one).
	public static partial class Scenes {
		static partial void CityPoliceMissionsResources ();
		static partial void CityPoliceMissionsResources () {
			Prefab ("mission/M1-prefab", ArrestPrefab);
			Prefab ("mission/M2-prefab", GoaPrefab);
			Prefab ("mission/M3-prefab", ConeCoursePrefab);
			Prefab ("mission/M4-prefab", EscortPrefab);
		}

		// The mission's HUD panel.
		static GameObject MissionHud (string name, GameObject root) { return Obj (name, root, typeof (RectTransform), typeof (Canvas)); }

		// Chase the car PoliceCity picked from the traffic: the time left, the suspect's profile, the radar and the arrest bar.
		static GameObject ArrestPrefab () {
			GameObject root = Obj ("M1-prefab");
			ArrestationMain arrest = Add<ArrestationMain> (root);
			arrest.MissionUI = MissionHud ("ArrestUI", root);
			arrest.ArrestObjectif = Label ("ArrestObjective", arrest.MissionUI);
			arrest.ArrestProfile = Label ("ArrestProfile", arrest.MissionUI);
			arrest.ArrestTimeleft = Label ("ArrestTimeleft", arrest.MissionUI);
			arrest.ArrestRadar = Picture ("ArrestRadar", arrest.MissionUI).rectTransform;
			arrest.ArrestProgress = Picture ("ArrestProgress", arrest.MissionUI);
			return root;
		}

		// Reach the beacon at the GoA mission's place (CityMissions), from which PoliceCity measured the time allowed.
		static GameObject GoaPrefab () {
			GameObject root = Obj ("M2-prefab");
			GoAMain goa = Add<GoAMain> (root);
			goa.Beacon = Obj ("Beacon", root).transform;
			goa.Beacon.position = new Vector3 (150f, 41f, -100f);
			goa.audioAlarm = Add<AudioSource> (root);
			goa.audioAlarm.loop = true;
			goa.GoaUI = MissionHud ("GoaUI", root);
			goa.GoaObjectif = Label ("GoaObjective", goa.GoaUI);
			goa.GoaDistance = Label ("GoaDistance", goa.GoaUI);
			goa.GoaTimeleft = Label ("GoaTimeleft", goa.GoaUI);
			goa.GoaRadar = Picture ("GoaRadar", goa.GoaUI).rectTransform;
			goa.EndWithDistance = true;
			goa.EndDistance = 20f;
			return root;
		}

		// A lane of cones up the road in front of the first spawn spot (-319, 41, -985): two rows 7 units apart from 10 to
		// 70 units ahead, and the finish line, a trigger on "Mission" itself, 10 units past the last pair.
		static GameObject ConeCoursePrefab () {
			GameObject root = Obj ("M3-prefab");
			GameObject mission = Obj ("Mission", root);
			Add<CheckMain> (mission);
			mission.transform.position = new Vector3 (-319f, 41f, -905f);
			BoxCollider finish = Add<BoxCollider> (mission);
			finish.isTrigger = true;
			finish.size = new Vector3 (7f, 3f, 1f);
			for (int i = 0; i < 7; i++) {
				for (int side = -1; side <= 1; side += 2) {
					GameObject cone = Obj ("Cone" + i + (side < 0 ? "L" : "R"), mission);
					cone.transform.position = new Vector3 (-319f + 3.5f * side, 41f, -975f + 10f * i);
					BoxCollider box = Add<BoxCollider> (cone);
					box.isTrigger = true;
					box.size = new Vector3 (0.5f, 1f, 0.5f);
					Add<GrassTouched> (cone);
				}
			}
			return root;
		}

		// Follow the escorted car from the player's start behind it, west of the traffic ring, up a straight road (x -400)
		// that slows for a brake zone before its end; one lap.
		static GameObject EscortPrefab () {
			GameObject root = Obj ("M4-prefab");
			FollowCar follow = Add<FollowCar> (root);
			follow.SpawnStart = Obj ("SpawnStart", root).transform;
			follow.SpawnStart.position = new Vector3 (-400f, 41f, -985f);
			follow.DistanceFailed = 60f;

			GameObject route = Obj ("Waypoints", root);
			RCC_AIWaypointsContainer waypoints = Add<RCC_AIWaypointsContainer> (route);
			for (int i = 0; i < 4; i++) {
				Transform point = Obj ("Waypoint" + i, route).transform;
				point.position = new Vector3 (-400f, 41f, -900f + 100f * i);
				waypoints.waypoints.Add (point);
			}
			GameObject zone = Obj ("BrakeZone", root);
			zone.transform.position = new Vector3 (-400f, 41f, -660f);
			BoxCollider zoneBox = Add<BoxCollider> (zone);
			zoneBox.isTrigger = true;
			zoneBox.size = new Vector3 (20f, 4f, 60f);
			Add<RCC_AIBrakeZone> (zone).targetSpeed = 30f;

			follow.aiCar = EscortCar (root, waypoints);

			follow.EscortUI = MissionHud ("EscortUI", root);
			follow.EscortObjectif = Label ("EscortObjective", follow.EscortUI);
			follow.EscortDistance = Label ("EscortDistance", follow.EscortUI);
			follow.EscortClampIndicateur = Picture ("EscortGauge", follow.EscortUI).rectTransform;
			follow.EscortClampIndicateur.sizeDelta = new Vector2 (300f, 20f);
			follow.EscortIndicateur = Picture ("EscortMarker", follow.EscortClampIndicateur.gameObject).rectTransform;
			return root;
		}

		// The escorted car: a body and its box, SimpleCarPhysic with two front wheels and the engine sound, and the AI
		// following the waypoints, with its crash smoke.
		static AICarController EscortCar (GameObject root, RCC_AIWaypointsContainer waypoints) {
			GameObject car = Obj ("EscortCar", root);
			car.transform.position = new Vector3 (-400f, 41f, -960f);
			Add<Rigidbody> (car).mass = 1200f;
			BoxCollider box = Add<BoxCollider> (car);
			box.center = new Vector3 (0f, 0.2f, 0f);
			box.size = new Vector3 (2f, 1.5f, 4.5f);
			SimpleCarPhysic physic = Add<SimpleCarPhysic> (car);
			physic.audioSource = Add<AudioSource> (car);
			physic.audioSource.loop = true;
			physic.FrontWheels = new WheelCollider [2];
			for (int w = 0; w < 2; w++) {
				GameObject wheel = Obj ("Wheel" + w, car);
				wheel.transform.localPosition = new Vector3 (w == 0 ? -0.8f : 0.8f, -0.4f, 1.3f);
				physic.FrontWheels [w] = Add<WheelCollider> (wheel);
				physic.FrontWheels [w].radius = 0.35f;
			}
			GameObject smoke = Obj ("CrashedSmokes", car, typeof (AudioSource));
			AICarController ai = Add<AICarController> (car);
			ai.crashedSmokes = Add<ParticleSystem> (smoke);
			ai._AIType = AICarController.AIType.FollowWaypoints;
			ai.waypointsContainer = waypoints;
			ai.nbLap = 1;
			ai.originalMaxSpeed = 100f;
			return ai;
		}
	}
}
