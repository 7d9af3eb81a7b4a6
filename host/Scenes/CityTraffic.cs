using UnityEngine;

namespace Host {
	// The city's traffic: the lanes (TSMainManager) of a one-way ring road in front of the first spawn spot, the spawner
	// under "TrafficCarsContainer" (what a mission hides) with its traffic-car prefab, a sudden-brake event on the ring,
	// a pedestrian on the sidewalk, and the waypoints an arrested car flees along ("ArrestAllContainers").
	// The road lies on the world's ground (layer 9, top at y 40), which the imposters measure.
	public static partial class Scenes {
		const float roadY = 40f;
		// The ring's corners: lane 0 runs north on the spawn spot's line (x -319), lane 1 east, lane 2 south, lane 3 west
		// 12 units ahead of the spawn spot (-319, 41, -985).
		const float ringWest = -319f, ringEast = -159f, ringSouth = -973f, ringNorth = -685f;

		static partial void CityTrafficResources ();
		static partial void CityTrafficResources () {
			Prefab ("traffic/TrafficCar", TrafficCar);
		}

		static partial void CityTrafficScene () {
			TSMainManager manager = CityLanes ();

			// The container a mission switches off; the spawner makes its cars as its own children.
			GameObject container = Obj ("TrafficCarsContainer");
			cityTraffic.transform.SetParent (container.transform, false);
			cityTraffic.cars = new [] { (GameObject)Resources.Load ("traffic/TrafficCar") };

			// A car on lane 0 stops for a while as it nears the point 150 units up the road (past where the spawner puts
			// cars at the start). The zone ends 4 units short of the point: a car enters it once it heads for the point,
			// and stops within 3 units of it, so it moves on past the point when let go.
			GameObject brake = Obj ("SuddenBrake", manager.gameObject);
			brake.transform.position = manager.lanes [0].points [14].point + new Vector3 (0f, 1f, -6f);
			BoxCollider zone = Add<BoxCollider> (brake);
			zone.isTrigger = true;
			zone.size = new Vector3 (6f, 3f, 4f);
			TSEventTriggerSuddenBrake sudden = Add<TSEventTriggerSuddenBrake> (brake);
			sudden.startingPoint.lane = 0;
			sudden.startingPoint.point = 14;
			sudden.stopTime = 5f;

			// A pedestrian at the start of the sidewalk, turned off it toward the road.
			GameObject walker = Obj ("Pedestrian", null, typeof (Rigidbody), typeof (Animator), typeof (TSNavigation), typeof (TSTrafficAI));
			walker.transform.position = manager.lanes [4].points [0].point;
			walker.transform.rotation = Quaternion.Euler (0f, 45f, 0f);
			walker.GetComponent<Rigidbody> ().mass = 70f;
			Add<PedestrianController> (walker);

			CityArrestWaypoints ();
		}

		// Lanes 0-3 the ring (each joined to the next through its corner), lane 4 the sidewalk west of lane 0.
		static TSMainManager CityLanes () {
			GameObject go = Obj ("TSMainManager", null, typeof (TSTrafficLightCheck));
			TSMainManager manager = Add<TSMainManager> (go);
			Vector3 sw = Road (ringWest, ringSouth), nw = Road (ringWest, ringNorth), ne = Road (ringEast, ringNorth), se = Road (ringEast, ringSouth);
			manager.lanes = new [] {
				Lane (sw, nw, 1),
				Lane (nw, ne, 2),
				Lane (ne, se, 3),
				Lane (se, sw, 0),
				Lane (Road (-330f, -985f), Road (-330f, -905f), -1),
			};
			manager.lanes [4].vehicleType = TSLaneInfo.VehicleType.Pedestrians;
			manager.lanes [4].maxSpeed = 5f;
			return manager;
		}

		static Vector3 Road (float x, float z) { return new Vector3 (x, roadY, z); }

		// From one corner to the next: points every 10 units, leaving 10 at each end for the turn, and one connector
		// through the far corner into lane `next` (none for -1).
		static TSLaneInfo Lane (Vector3 from, Vector3 to, int next) {
			var lane = new TSLaneInfo ();
			Vector3 along = (to - from).normalized;
			int count = Mathf.RoundToInt (Vector3.Distance (from, to) / 10f) - (next < 0 ? -1 : 1);
			Vector3 start = next < 0 ? from : from + along * 10f;
			lane.points = new TSPoints [count];
			for (int i = 0; i < count; i++) lane.points [i] = new TSPoints { point = start + along * (10f * i) };
			lane.conectorA = lane.points [0].point;
			lane.conectorB = lane.points [count - 1].point;
			if (next < 0) lane.connectors = new TSLaneConnector [0];
			else lane.connectors = new [] { new TSLaneConnector { nextLane = next, points = new [] { new TSPoints { point = to } } } };
			return lane;
		}

		// "ArrestAllContainers": one container of waypoints at the ring's corners and mid-sides, each linked both ways
		// around the ring.
		static void CityArrestWaypoints () {
			GameObject all = Obj ("ArrestAllContainers");
			AITargetAllContainer allContainer = Add<AITargetAllContainer> (all);
			GameObject ring = Obj ("AITargetContainer", all);
			AITargetContainer container = Add<AITargetContainer> (ring);
			container.Center = Obj ("Center", ring).transform;
			container.Center.position = new Vector3 ((ringWest + ringEast) / 2f, roadY + 1f, (ringSouth + ringNorth) / 2f);
			allContainer.AllContainers = new [] { container };

			float midX = (ringWest + ringEast) / 2f, midZ = (ringSouth + ringNorth) / 2f;
			Vector2[] at = {
				new Vector2 (ringWest, ringSouth), new Vector2 (ringWest, midZ), new Vector2 (ringWest, ringNorth), new Vector2 (midX, ringNorth),
				new Vector2 (ringEast, ringNorth), new Vector2 (ringEast, midZ), new Vector2 (ringEast, ringSouth), new Vector2 (midX, ringSouth),
			};
			var points = new AITargetOne [at.Length];
			for (int i = 0; i < at.Length; i++) {
				points [i] = Add<AITargetOne> (Obj ("AITargetOne" + i, ring));
				points [i].transform.position = new Vector3 (at [i].x, roadY + 1f, at [i].y);
				container.waypoints.Add (points [i].transform);
			}
			for (int i = 0; i < at.Length; i++) {
				points [i].nbConnections = 2;
				points [i].allConnections = new [] { points [(i + 1) % at.Length], points [(i + at.Length - 1) % at.Length] };
			}
		}

		// The traffic car (tag "TrafficCar"): a body that is kinematic while the car is an imposter, its box, the engine
		// sound, the traffic AI and TSSimpleCar with the real car (four wheels), the imposter, the centre of mass, the arrest
		// beacon, the crash smoke with its sound, and the chase AI an arrest switches on.
		static GameObject TrafficCar () {
			GameObject car = Obj ("TrafficCar");
			car.tag = "TrafficCar";
			Rigidbody body = Add<Rigidbody> (car);
			body.mass = 700f;
			body.isKinematic = true;
			BoxCollider box = Add<BoxCollider> (car);
			box.center = new Vector3 (0f, 0.8f, 0f);
			box.size = new Vector3 (2f, 1.5f, 4.5f);
			AudioSource engine = Add<AudioSource> (car);
			engine.loop = true;
			Add<TSNavigation> (car);
			Add<TSTrafficAI> (car);
			TSSimpleCar simple = Add<TSSimpleCar> (car);
			simple.CanBeArrested = true;
			simple.carCanCrash = true;
			simple.superSimplePhysics = true;

			simple.RealCar = Obj ("RealCar", car);
			var wheels = new WheelCollider [4];
			for (int w = 0; w < 4; w++) {
				GameObject wheel = Obj ("Wheel" + w, simple.RealCar);
				wheel.transform.localPosition = new Vector3 (w % 2 == 0 ? -0.8f : 0.8f, 0.3f, w < 2 ? 1.3f : -1.3f);
				wheels [w] = Add<WheelCollider> (wheel);
				wheels [w].radius = 0.3f;
				Add<TSSimpleCar_Wheel> (wheel);
			}
			simple.FrontWheels = new [] { wheels [0], wheels [1] };
			simple.BackWheels = new [] { wheels [2], wheels [3] };
			simple.ImposterCar = Obj ("ImposterCar", car);

			simple.CoM = Obj ("CoM", car).transform;
			simple.CoM.localPosition = new Vector3 (0f, 0.4f, 0f);
			simple.ArrestBeacon = Obj ("ArrestBeacon", car);
			simple.ArrestBeacon.transform.localPosition = new Vector3 (0f, 2.5f, 0f);
			simple.ArrestBeaconRenderer = Add<MeshRenderer> (simple.ArrestBeacon);
			GameObject smoke = Obj ("CrashedSmokes", car, typeof (AudioSource));
			smoke.transform.localPosition = new Vector3 (0f, 1f, 1.8f);
			simple.crashedSmokes = Add<ParticleSystem> (smoke);

			Add<ArrestAiController> (car).enabled = false;
			return car;
		}
	}
}
