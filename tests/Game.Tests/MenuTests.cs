/*
 * Checks the menu scene: the showroom car built from saved preferences, the two play buttons that
 * load the city with different driving behaviour, the timed tips popups and the buttons that call
 * out to the platform. Each test starts from Play.Start and reads the returned screen text, log
 * lines and scene objects.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	// The menu: the showroom, play in normal or drift mode, the tips popups and the links.
	public class MenuTests {
		[Fact]
		public void ShowroomShowsTheSavedCar () {
			// The free tyre and the free grey smoke.
			Play.Start ("Menu", "car=1", "tire=1", "smokecolor-r=0.4f", "smokecolor-g=0.4f", "smokecolor-b=0.4f");
			CarInfo car = GameObject.Find ("Player").GetComponent<CarInfo> ();
			Assert.Equal ("car1", car.ID);
			Assert.Equal ("Tire1(Clone)", car.wheels [0].GetChild (0).name);
			Color smoke = Object.FindObjectOfType<CarMenu> ().SmokeParticles [0].main.startColor.color;
			// The smoke particles start grey and no brighter than the saved 0.4.
			Assert.True (smoke.r > 0f && smoke.r <= 0.4f && smoke.g == smoke.r && smoke.b == smoke.r);
			Quaternion wheel = car.wheels [2].localRotation;
			Play.Do ("wait 0.5");
			// Half a second later a wheel has turned, so the showroom car's wheels spin.
			Assert.NotEqual (wheel, car.wheels [2].localRotation);
		}

		[Fact]
		public void PlayInNormalOrDriftMode () {
			Play.Start ("Menu");
			Assert.Contains ("== City", Play.Do ("click Drift"));
			Assert.Equal (RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
			// This returns to the menu through the city's garage button and the garage's Back, and
			// Normal then sets the behaviour to Custom.
			Assert.Contains ("== City", Play.Do ("wait 0.5", "gui GarageBT", "wait 0.2", "click Back", "wait 0.2", "click Normal"));
			Assert.Equal (RCC_Settings.BehaviorType.Custom, RCC_Settings.Instance.behaviorType);
		}

		[Fact]
		public void TipsPopups () {
			Play.Start ("Menu");
			string s = Play.Do ("wait 0.1");
			Assert.Contains ("button HealthTipsOK", s);
			Assert.Contains ("button PlayTimeTipsOK", s);
			// After both popups are dismissed, 59 s pass with none showing. By 60.5 s the rest tip
			// appears, is logged and shows a Tips call on the current activity, and the play-time
			// tip returns.
			s = Play.Do ("click HealthTipsOK", "click PlayTimeTipsOK", "wait 59");
			Assert.DoesNotContain ("TipsOK", s);
			s = Play.Do ("wait 1.5");
			Assert.Contains ("button RestTipsOK", s);
			Assert.Contains ("log: 休息一下。", s);
			Assert.Contains ("currentActivity.Tips)", s);
			Assert.Contains ("button PlayTimeTipsOK", s);
			Assert.DoesNotContain ("RestTipsOK", Play.Do ("click RestTipsOK"));

			// Back in the menu later in the run, the health tips stay hidden.
			s = Play.Do ("click Normal", "wait 0.5", "gui GarageBT", "wait 0.2", "click Back", "wait 0.1");
			Assert.Contains ("== Menu", s);
			Assert.DoesNotContain ("HealthTipsOK", s);
		}

		[Fact]
		public void Links () {
			Play.Start ("Menu");
			string s = Play.Do ("click MoreGames");
			Assert.Contains ("currentActivity.MoreGame)", s);
			Assert.Contains ("log: 更多精彩", s);
			s = Play.Do ("click CustomerService");
			Assert.Contains ("currentActivity.CCTS)", s);
			Assert.Contains ("log: 联系客服", s);
			Assert.Contains ("log: OpenURL: http://203.0.113.10/x1/privacy.html", Play.Do ("click Privacy"));
		}
	}
}
