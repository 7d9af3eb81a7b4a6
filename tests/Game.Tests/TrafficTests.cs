using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	// City traffic: cars on the ring road in front of the spawn spot, pausing them, the pedestrian, the sudden-brake
	// event and the traffic amount in and out of the city.
	public class TrafficTests {
		static TSTrafficSpawner Spawner { get { return Object.FindObjectOfType<TSTrafficSpawner> (); } }
		static TSSimpleCar[] Cars { get { return Spawner.trafficCars.Where (c => c.gameObject.activeSelf).Select (c => c.mySimpleCar).ToArray (); } }
		static Vector3 Player { get { return GameObject.Find ("Player").transform.position; } }
		static float Flat (Vector3 a, Vector3 b) { a.y = b.y = 0f; return Vector3.Distance (a, b); }

		[Fact]
		public void TrafficDrives () {
			Play.Start ("City");
			Play.Do ("wait 1");
			Assert.Equal (8, Cars.Length);
			Vector3[] before = Cars.Select (c => c.transform.position).ToArray ();
			Play.Do ("wait 2");
			Assert.True (Cars.Where ((c, i) => Flat (c.transform.position, before [i]) > 10f).Count () >= 6);

			// Cars turning onto the road in front of the parked player become real; the others stay imposters.
			int real = 0;
			float range = Spawner.closerRange;
			for (int i = 0; i < 30; i++) {
				Play.Do ("wait 0.5");
				foreach (TSSimpleCar car in Cars) {
					float d = Flat (car.transform.position, Player);
					if (d < range * 0.8f) {
						Assert.True (car.RealCar.activeSelf && !car.ImposterCar.activeSelf && !car.GetComponent<Rigidbody> ().isKinematic);
						real++;
					} else if (d > range * 1.2f && !car.crashed)
						Assert.True (car.ImposterCar.activeSelf && !car.RealCar.activeSelf && car.superSimplePhysics);
				}
			}
			Assert.True (real > 0);

			// Full throttle up the road: the player runs into a car, which crashes and smokes.
			TSSimpleCar[] crashed = Cars.Where (c => c.crashed).ToArray ();
			TSSimpleCar hit = null;
			for (int i = 0; i < 30 && hit == null; i++) {
				Play.Do ("key up 0.3");
				hit = Cars.FirstOrDefault (c => c.crashed && !crashed.Contains (c));
			}
			Assert.NotNull (hit);
			Assert.InRange (Flat (hit.transform.position, Player), 0f, 30f);
			Assert.True (hit.crashedSmokes.gameObject.activeSelf && hit.crashedSmokes.emission.enabled);
			Assert.True (hit.RealCar.activeSelf);
			Assert.True (Config.MyPlayer.carPhysics.Speed > hit.minSpdForCrash);
		}

		[Fact]
		public void PauseAndResumeTraffic () {
			Play.Start ("City");
			Play.Do ("wait 2");
			Config.myPoliceDrift.PauseTraffic (true, false);
			Play.Do ("wait 3");
			Vector3[] stopped = Cars.Select (c => c.transform.position).ToArray ();
			Play.Do ("wait 1");
			Assert.All (Cars, c => Assert.True (c.mySpeed < 0.1f));
			Assert.True (Cars.Select ((c, i) => Flat (c.transform.position, stopped [i])).Max () < 0.1f);

			Config.myPoliceDrift.PauseTraffic (false, true);
			Play.Do ("wait 0.1");
			Assert.All (Cars, c => Assert.True (c.mySpeed > 8f));
			Play.Do ("wait 2");
			Assert.True (Cars.Where ((c, i) => Flat (c.transform.position, stopped [i]) > 10f).Count () >= 6);
		}

		[Fact]
		public void PedestrianWalks () {
			Play.Start ("City");
			Play.Do ("wait 2");
			GameObject walker = GameObject.Find ("Pedestrian");
			Animator animator = walker.GetComponent<Animator> ();
			// Walking at full pace, turning left toward the sidewalk it stands across (45 degrees off).
			Assert.Equal (1f, animator.GetFloat ("Speed"), 2);
			Assert.Equal (-45f, animator.GetFloat ("Direction"), 0);
			Assert.Equal (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, walker.GetComponent<Rigidbody> ().constraints);
		}

		[Fact]
		public void SuddenBrake () {
			Play.Start ("City");
			TSEventTriggerSuddenBrake trigger = Object.FindObjectOfType<TSEventTriggerSuddenBrake> ();
			for (int i = 0; i < 40 && trigger.tAI == null; i++)
				Play.Do ("wait 0.5");
			TSTrafficAI ai = trigger.tAI;
			Assert.NotNull (ai);
			Play.Do ("wait 1.5");
			Assert.False (ai.enabled);
			Vector3 at = ai.transform.position;
			Assert.InRange (Flat (at, trigger.transform.position), 0f, 10f);
			Play.Do ("wait 2");
			Assert.True (Flat (ai.transform.position, at) < 0.1f);
			Play.Do ("wait 2.5");
			Assert.True (ai.enabled);
			Assert.NotEqual (ai, trigger.tAI);
			Play.Do ("wait 3");
			Assert.True (Flat (ai.transform.position, at) > 5f);
		}

		[Fact]
		public void TrafficAmountInAndOutOfCity () {
			// The second spawn spot, 806 units from "CityCenter", facing away from it (+x).
			Play.Start ("City", "lastposX=300f", "lastposZ=200f");
			ManageQuality quality = Object.FindObjectOfType<ManageQuality> ();
			Play.Do ("wait 1.5");
			Assert.True (quality.isInCity);
			Spawner.amount = 3;
			Play.Do ("key up 5", "wait 1.5");
			Assert.False (quality.isInCity);
			Assert.Equal (8, Spawner.amount);

			// Back in, reversing.
			Spawner.amount = 3;
			Play.Do ("key down 12", "wait 1.5");
			Assert.True (quality.isInCity);
			Assert.Equal (8, Spawner.amount);
		}
	}
}
