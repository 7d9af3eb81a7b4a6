using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
	// The police missions, each taken from the offer (PlayerPrefs "currentmission" picks which comes first), played to
	// the win and to the loss.
	public class PoliceMissionTests {
		static Transform Player { get { return GameObject.Find ("Player").transform; } }
		static bool Siren { get { return Config.MyPlayer.myGyro.Gyrophare.activeSelf; } }

		// The offer 20 s after the start, accepted, loaded and launched.
		static string Launch (int order) {
			Play.Start ("City", "currentmission=" + order);
			Play.Do ("wait 20.5", "click Accept", "wait 5");
			return Play.Do ("click Go");
		}

		// A steering tap toward an angle (degrees, right positive), as long as the car needs to turn that far.
		static string Steer (float angle, float max) {
			float t = Mathf.Clamp (Mathf.Abs (angle) / 47f, 0.02f, max);
			return (angle > 0f ? "key right " : "key left ") + t.ToString ("0.###", CultureInfo.InvariantCulture);
		}

		static void Clean () { Assert.DoesNotContain (EngineHost.Log, l => l.StartsWith ("Error")); }

		[Fact]
		public void GoAReachTheBeaconInTime () {
			string s = Launch (0);
			Assert.Contains ("text: 到达目的地", s);
			Assert.Contains ("text: 556m", s);
			Assert.Contains ("text: 00:48", s);
			Assert.True (Siren);
			// Steering by the radar, full throttle between taps, until the beacon is reached.
			RectTransform radar = GameObject.Find ("GoaRadar").GetComponent<RectTransform> ();
			s = Play.Do ("key up 1");
			for (int i = 0; i < 300 && Config.Step == 1; i++) {
				float angle = -Mathf.DeltaAngle (0f, radar.localEulerAngles.z);
				s = Play.Do (Mathf.Abs (angle) > 2f ? Steer (angle, 0.05f) : "key up 0.5");
			}
			Vector3 beacon = GameObject.Find ("Beacon").transform.position - Player.position;
			Assert.InRange (new Vector2 (beacon.x, beacon.z).magnitude, 0f, 20f);
			s = Play.Do ("wait 1.5");
			Assert.Contains ("text: 紧急呼叫", s);
			Assert.Contains ("text: +1 000", s);
			Assert.DoesNotContain ("到达目的地", s);
			Assert.False (Siren);
			Clean ();

			Launch (0);
			s = Play.Do ("key up 0.1", "wait 20");
			Assert.Contains ("text: 00:28", s);
			s = Play.Do ("wait 30");
			Assert.Contains ("text: 你太 <color=orange>慢</color>了...", s);
			Assert.Contains ("button LostRetry", s);
			Assert.False (Siren);
			Clean ();
		}

		[Fact]
		public void ConeCourseFinishOrTouchACone () {
			Launch (1);
			string s = Play.Do ("key up 5", "wait 1.5");
			Assert.Contains ("text: 驾驶训练", s);
			Assert.Contains ("text: +1 500", s);
			Assert.Equal (0f, Config.currentScore);
			Clean ();

			Launch (1);
			s = Play.Do ("key up 2", "key left 0.5", "wait 1.5");
			Assert.Contains ("text: 接触路障...", s);
			Assert.Contains ("button LostRetry", s);
			Assert.Equal (1f, Config.currentScore);
			Clean ();
		}

		[Fact]
		public void EscortFollowTheCarToTheEnd () {
			string s = Launch (2);
			Assert.Equal (new Vector3 (-400f, 41f, -985f), Player.position);
			Assert.Contains ("text: 跟随并保护车辆", s);
			Assert.Contains ("text: 17米", s);
			// Keeping 10 to 25 units behind the car up the road; it slows in the brake zone before the end.
			AICarController car = Object.FindObjectOfType<AICarController> ();
			float slowest = 100f;
			s = Play.Do ("key up 0.3");
			for (int i = 0; i < 200 && Config.Step == 1; i++) {
				float gap = car.transform.position.z - Player.position.z;
				s = Play.Do (gap > 25f ? "key up 0.3" : gap < 10f ? "key down 0.2" : "wait 0.3");
				if (car.transform.position.z > -680f && !car.IsFinnished) slowest = Mathf.Min (slowest, car.Speed);
			}
			Assert.True (car.IsFinnished);
			Assert.InRange (slowest, 25f, 40f);
			s = Play.Do ("wait 1");
			Assert.Contains ("text: 护送任务", s);
			Assert.Contains ("text: +1 200", s);
			Clean ();

			Launch (2);
			s = Play.Do ("key up 0.1", "wait 8");
			Assert.Contains ("text: 你跑得太快了...", s);
			Assert.Contains ("button LostRetry", s);
			Clean ();
		}

		[Fact]
		public void ArrestRamTheSuspectCar () {
			string s = Launch (3);
			TSSimpleCar car = Config.currentRMISSION.ArrestCar;
			Assert.Equal (Config.ArrestStatusType.Wait, car.ArrestStatus);
			Assert.True (Config.myPoliceDrift.myArrestBeacon.gameObject.activeSelf && car.ArrestBeacon.activeSelf);
			Assert.Contains ("text: 拦截并逮捕嫌疑车辆", s);
			Assert.Contains ("text: 02:00", s);
			s = Play.Do ("key up 0.1", "wait 110");
			Assert.Contains ("text: 00:09", s);
			s = Play.Do ("wait 11");
			Assert.Contains ("text: 你太 <color=orange>慢</color>了...", s);
			Assert.Contains ("button LostRetry", s);
			// Lost, the mission counts no contact with the suspect: the car kept on it under the dialog wins nothing.
			Vector3 start = Player.position;
			for (int i = 0; i < 80; i++) {
				Player.position = car.transform.position;
				s = Play.Do ("wait 0.1");
			}
			Assert.Equal (6, Config.Step);
			Assert.DoesNotContain ("逮捕嫌疑人", s);
			Player.position = start;
			Clean ();

			// Retried, it starts as the first try did. The suspect's route is random (its pick at each waypoint, the
			// traffic it swerves around), so a chase may run out of time: a second retry is allowed.
			Image progress = null;
			for (int attempt = 0; attempt < 2 && Config.Step != 9; attempt++) {
				s = Play.Do ("wait 1.5", "click LostRetry", "wait 5", "click Go");
				Assert.Equal (Config.ArrestStatusType.Wait, car.ArrestStatus);
				Assert.True (Config.myPoliceDrift.myArrestBeacon.gameObject.activeSelf && car.ArrestBeacon.activeSelf);
				Assert.DoesNotContain ("button MissionsShow", s);
				progress = GameObject.Find ("ArrestProgress").GetComponent<Image> ();
				Chase (car);
			}
			Assert.Equal (1f, progress.fillAmount);
			Assert.True (car.crashed);
			s = Play.Do ("wait 1.5");
			Assert.Contains ("text: 逮捕嫌疑人", s);
			Assert.Contains ("text: +" + Utils.FormatSpaceNumber (Config.currentRMISSION.EarnCoin), s);
			Assert.False (Siren);
			Clean ();
		}

		// Toward the car, then on it, matching its speed, until the mission ends. Once the car runs, the siren is on and
		// the chase AI drives it.
		static void Chase (TSSimpleCar car) {
			Transform p = Player;
			Rigidbody me = p.GetComponent<Rigidbody> (), it = car.GetComponent<Rigidbody> ();
			Play.Do ("key up 0.1");
			bool ran = false;
			for (int i = 0; i < 3000 && Config.Step == 1; i++) {
				Vector3 d = car.transform.position - p.position;
				d.y = 0f;
				float dist = d.magnitude, v = Vector3.Dot (me.velocity, p.forward);
				Vector3 aim = (dist > 6f ? car.transform.position + it.velocity * Mathf.Clamp (dist / 30f, 0.15f, 1.5f) : car.transform.position + car.transform.forward * 4f) - p.position;
				float angle = Mathf.DeltaAngle (p.eulerAngles.y, Mathf.Atan2 (aim.x, aim.z) * Mathf.Rad2Deg);
				string speed;
				if (Mathf.Abs (angle) > 20f) {
					Play.Do (Steer (angle, 0.3f));
					speed = v < 11f ? "key up 0.05" : "screen";
				} else {
					if (Mathf.Abs (angle) > (dist > 6f ? 4f : 2f)) Play.Do (Steer (angle, 0.4f));
					if (dist > 6f)
						speed = Vector3.Dot (me.velocity - it.velocity, d / dist) > dist - 2f ? "key down 0.05" : "key up 0.1";
					else {
						float target = it.velocity.magnitude - Mathf.Clamp (car.transform.InverseTransformPoint (p.position).z * 1.5f, -6f, 6f);
						speed = v < target ? "key up 0.05" : v > target + 2f ? "key down 0.05" : "wait 0.05";
					}
				}
				Play.Do (speed);
				if (!ran && car.ArrestStatus == Config.ArrestStatusType.Run) {
					ran = true;
					Assert.True (Siren && car.arrestAI.enabled && !car.GetComponent<TSTrafficAI> ().enabled);
				}
			}
			Assert.True (ran);
		}
	}
}
