using UnityEngine;
using Xunit;

namespace Game.Tests {
	// The city's world: distance culling, the breakable props, and the ad cadence.
	public class WorldTests {
		static GameObject World (string name) { return GameObject.Find ("World").transform.Find (name).gameObject; }
		static float FromCamera (GameObject go) { return Vector3.Distance (go.transform.position, Camera.main.transform.position); }

		[Fact]
		public void FarObjectsHideAndShowAgain () {
			Play.Start ("City");
			GameObject tower = World ("Tower"), bench = World ("Bench");
			// A tower 520 ahead of the camera, past ObjectDistance (500); a bench 184 ahead, past a third of it.
			Play.Do ("wait 1");
			Assert.True (FromCamera (tower) > Config.ObjectDistance && FromCamera (bench) > Config.ObjectDistance / 3f);
			Assert.False (tower.activeSelf || bench.activeSelf);

			Play.Do ("key up 3", "wait 1");
			Assert.True (FromCamera (tower) < Config.ObjectDistance && FromCamera (bench) < Config.ObjectDistance / 3f);
			Assert.True (tower.activeSelf && bench.activeSelf);

			Play.Do ("key down 10", "wait 1");
			Assert.False (tower.activeSelf || bench.activeSelf);
		}

		[Fact]
		public void PropsBreakWhenHit () {
			Play.Start ("City");
			GameObject cone = World ("Cone"), barrel = World ("Barrel");
			Assert.Null (cone.GetComponent<Rigidbody> ());
			Assert.True (barrel.GetComponent<Rigidbody> ().isKinematic);

			Play.Do ("key up 2");
			Assert.Equal (20f, cone.GetComponent<Rigidbody> ().mass);
			Assert.False (barrel.GetComponent<Rigidbody> ().isKinematic);
			Assert.True (Config.MyPlayer.carPhysics.Speed > 10f);
			Play.Do ("wait 3");
			Assert.True (barrel.transform.position.y < 30f);
			Play.Do ("wait 2");
			Assert.True (cone == null);
		}

		[Fact]
		public void AdCadence () {
			// Closing the win box: an interstitial (and the LoadingAds overlay) on every PubHz-th (3rd) close, counting
			// from 0. The reset button reloads the scene, which wins again.
			Play.Start ("CityDebugWin");
			Play.Do ("wait 2", "click WinContinue");
			Assert.Equal (1, Config.nbMissionJouer);
			Assert.NotNull (GameObject.Find ("LoadingAds(Clone)"));
			Play.Do ("button ResetObject", "wait 2", "click WinContinue", "button ResetObject", "wait 2", "click WinContinue");
			Assert.Equal (3, Config.nbMissionJouer);
			Assert.Null (GameObject.Find ("LoadingAds(Clone)"));
			Play.Do ("button ResetObject", "wait 2", "click WinContinue");
			Assert.Equal (4, Config.nbMissionJouer);
			Assert.NotNull (GameObject.Find ("LoadingAds(Clone)"));

			Play.Start ("CityDebugWin", "noads=1");
			Play.Do ("wait 2", "click WinContinue");
			Assert.Equal (1, Config.nbMissionJouer);
			Assert.Null (GameObject.Find ("LoadingAds(Clone)"));

			// The garage: the second entry shows the ad canvas for 0.2 s.
			Play.Start ("Garage");
			Assert.Equal (1, Config.nbMissionMenu);
			Play.Do ("click Back", "wait 0.2", "click Normal", "wait 0.5", "gui GarageBT", "wait 0.1");
			Assert.Equal (2, Config.nbMissionMenu);
			Assert.NotNull (GameObject.Find ("CanvasADS"));
			Play.Do ("wait 0.2");
			Assert.Null (GameObject.Find ("CanvasADS"));
		}
	}
}
