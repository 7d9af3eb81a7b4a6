/*
 * Checks the garage by booting it with a chosen coin balance and pressing buttons by name through
 * Play.Do. Results are read back with Play.Int, the stat bars, scene objects and the screen text.
 * A purchase is checked by the coin difference and the iap- flag it saves, and a failed one must
 * leave both unchanged.
 */
using System.IO;
using ProgressBar;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	// The garage: cars, unlocks, the time lock, tyres, smoke, paint, rate/update/ad, and leaving.
	public class GarageTests {
		static float Bar (string name) { return GameObject.Find (name).GetComponent<ProgressBarBehaviour> ().Value; }

		[Fact]
		public void BrowseCars () {
			string s = Play.Start ("Garage", "coins=2500");
			// Coins print with a space between thousands, so 2500 shows as 2 500.
			Assert.Contains ("text: 2 500", s);
			// Car 1 is free and is saved; car 2 costs coins: it shows but is not selected.
			Play.Do ("wait 0.2", "click Next", "wait 0.5");
			// The car preference stays 1 while car 2 is only being shown; only the stat bars
			// follow the browsed car.
			Assert.Equal (1, Play.Int ("car"));
			Assert.Equal (new [] { 50f, 55f, 60f }, new [] { Bar ("Acceleration"), Bar ("Speed"), Bar ("Handling") });
			Play.Do ("click Previous", "wait 0.5");
			Assert.Equal (1, Play.Int ("car"));
			Assert.Equal (new [] { 40f, 45f, 55f }, new [] { Bar ("Acceleration"), Bar ("Speed"), Bar ("Handling") });
		}

		[Fact]
		public void UnlockCarWithCoins () {
			Play.Start ("Garage", "coins=2000");
			string s = Play.Do ("wait 0.2", "click Next", "wait 0.5", "click Unlock");
			Assert.Contains ("text: 车辆解锁!", s);
			Assert.Contains ("text: 500", s);
			// 2000 coins before and 500 after put car 2's price at 1500; the unlock also selects
			// the car and saves iap-car2.
			Assert.Equal (500, Play.Int ("coins"));
			Assert.Equal (1, Play.Int ("iap-car2"));
			Assert.Equal (2, Play.Int ("car"));
			// Two more steps reach car 4, which 500 coins cannot buy; the failure offers the Rate
			// button, and neither the coins nor the flag change.
			s = Play.Do ("click Next", "wait 0.5", "click Next", "wait 0.5", "click Unlock", "wait 1");
			Assert.Contains ("text: 你没有足够的金币", s);
			Assert.Contains ("button Rate", s);
			Assert.Equal (500, Play.Int ("coins"));
			Assert.Equal (0, Play.Int ("iap-car4"));
		}

		[Fact]
		public void TimeLockedCar () {
			// The first start in the garage is the first launch: car 3 unlocks three days later.
			Play.Start ("Garage");
			string s = Play.Do ("wait 0.2", "click Next", "wait 0.5", "click Next", "wait 0.5");
			// The countdown reads 72 hours less the time waited so far: about 1.2 s of waiting
			// gives 71h 59m 5Xs, and the Play button stays hidden.
			Assert.Matches ("text: 71h 59m 5\\ds", s);
			Assert.DoesNotContain ("button Play", s);
			Assert.Equal (1, Play.Int ("car"));
			// A slow device's frames do not slow the countdown: 30 s take 30 s off.
			s = Play.Do ("fps 7", "wait 30");
			Assert.Matches ("text: 71h 59m 2\\ds", s);
		}

		[Fact]
		public void Tyres () {
			Play.Start ("Garage", "coins=1000");
			Play.Do ("wait 0.2", "click ViewTire", "wait 1", "click Tire1");
			// Tyre 1 is free, so selecting it saves it at once and puts a copy of its model in the
			// scene.
			Assert.Equal (1, Play.Int ("tire"));
			Assert.NotNull (GameObject.Find ("Tire1(Clone)"));
			string s = Play.Do ("click Tire2");
			Assert.Contains ("button UnlockTire", s);
			Assert.Equal (1, Play.Int ("tire"));
			// Tyre 2 shows an unlock button instead of being selected; unlocking it takes 800 of
			// the 1000 coins, saves iap-tire2 and selects it.
			s = Play.Do ("click UnlockTire");
			Assert.Contains ("text: 轮胎解锁", s);
			Assert.Equal (new [] { 200, 1, 2 }, new [] { Play.Int ("coins"), Play.Int ("iap-tire2"), Play.Int ("tire") });
			// Tyre 3 costs more than the 200 coins left, so the coins, its flag and the saved tyre
			// all stay as they were.
			s = Play.Do ("click Tire3", "click UnlockTire");
			Assert.Contains ("text: 您没有足够的金币", s);
			Assert.Equal (new [] { 200, 0, 2 }, new [] { Play.Int ("coins"), Play.Int ("iap-tire3"), Play.Int ("tire") });
		}

		[Fact]
		public void SmokeColour () {
			Play.Start ("Garage", "coins=1000");
			Play.Do ("wait 0.2", "click ViewSmoke", "wait 1", "click SmokeGrey");
			Assert.Equal (0.4f, PlayerPrefs.GetFloat ("smokecolor-r"), 3);
			Play.Do ("click SmokeRed");
			// While red is locked it only previews on the smoke particles, and the saved colour
			// stays grey until it is bought.
			Assert.Equal (0.4f, PlayerPrefs.GetFloat ("smokecolor-r"), 3);
			Color c = GameObject.Find ("Smoke0").GetComponent<ParticleSystem> ().main.startColor.color;
			Assert.True (c.g < 0.01f && c.r > 0.6f);
			string s = Play.Do ("click UnlockSmoke");
			Assert.Contains ("text: 解锁成功 !", s);
			// Unlocking red costs 600 coins (1000 down to 400) and then saves the colour as 1, 0,
			// 0.
			Assert.Equal (new [] { 400, 1 }, new [] { Play.Int ("coins"), Play.Int ("iap-smokecolor2") });
			Assert.Equal (new [] { 1f, 0f, 0f }, new [] { PlayerPrefs.GetFloat ("smokecolor-r"), PlayerPrefs.GetFloat ("smokecolor-g"), PlayerPrefs.GetFloat ("smokecolor-b") });
			s = Play.Do ("click SmokeBlue", "click UnlockSmoke");
			Assert.Contains ("text: 你没有足够的金币", s);
			Assert.Equal (new [] { 400, 0 }, new [] { Play.Int ("coins"), Play.Int ("iap-smokecolor3") });
		}

		[Fact]
		public void PaintBody () {
			Play.Start ("Garage");
			string s = Play.Do ("wait 0.2", "click ViewPaint", "wait 1");
			Assert.Contains ("text: 油漆", s);
			Transform brushes = GameObject.Find ("BrushContainer").transform;
			Play.Do ("mouse 640 360 down", "wait 0.2", "mouse 640 360 up");
			// One stroke with the starting tool leaves more than three brush marks.
			Assert.True (brushes.childCount > 3);
			Play.Do ("click ToolRight", "wait 0.2", "mouse 640 360 down", "mouse 640 360 up");
			Assert.Equal (1, brushes.childCount);
			Texture firstBake = GameObject.Find ("TexturePainter").GetComponent<TexturePainter> ().baseMaterial.mainTexture;
			Play.Do ("click Undo");
			Assert.Equal (0, brushes.childCount);
			Play.Do ("click ToolRight", "click Render2", "click ToolRight", "wait 0.2", "mouse 640 360 down", "mouse 640 360 up");
			// Picking Render2 saves 2 as this car's renderer choice before anything else is saved.
			Assert.Equal (2, Play.Int ("renderer-car1"));
			Assert.Equal (1, brushes.childCount);
			s = Play.Do ("click Save", "wait 1");
			// Saving writes the painted body as car1.jpg in the data folder, copies the renderer
			// choice to the general key and puts a 256-pixel-wide texture on the car body.
			string file = Path.Combine (Play.DataPath, "car1.jpg");
			Assert.True (File.Exists (file));
			Assert.Equal (2, Play.Int ("renderer"));
			CarInfo car = GameObject.Find ("Car1(Clone)").GetComponent<CarInfo> ();
			Assert.Equal (256, car.BodyRenderer.materials [0].mainTexture.width);
			// The bake on the tool switch is freed once the save's bake replaces it.
			Assert.True (firstBake == null);
			Play.Do ("click ViewPaint", "wait 1", "click Reset");
			Assert.False (File.Exists (file));
		}

		[Fact]
		public void RateUpdateAndAdCoins () {
			Play.Start ("Garage", "coins=100");
			string s = Play.Do ("wait 0.2", "click ViewBuy", "wait 1", "click Rate");
			// Rate opens the store page and saves already_rate, after which the buy view leaves
			// the Rate button out.
			Assert.Contains ("log: OpenURL: market://details?id=", s);
			Assert.Equal (1, Play.Int ("already_rate"));
			s = Play.Do ("wait 1", "click ViewBuy", "wait 1");
			Assert.DoesNotContain ("button Rate", s);
			s = Play.Do ("click UpdateGame");
			Assert.Contains ("log: OpenURL: market://details?id=", s);
			s = Play.Do ("click AdCoins");
			Assert.Contains ("text: 100", s);
			Assert.Equal (100, Config.COINS);
		}

		[Fact]
		public void Leave () {
			Play.Start ("Garage");
			string s = Play.Do ("wait 0.2", "click ViewTire", "wait 1", "click Back");
			// Back or Escape from a sub-view returns to the garage's main view, and Escape from
			// there goes to the menu without asking it to start the game.
			Assert.StartsWith ("== Garage", s);
			Assert.Contains ("button Previous", s);
			s = Play.Do ("wait 1", "click ViewSmoke", "wait 1", "key escape");
			Assert.StartsWith ("== Garage", s);
			Assert.Contains ("button Previous", s);
			s = Play.Do ("wait 1", "key escape");
			Assert.StartsWith ("== Menu", s);
			Assert.False (Config.DirectStartGame);

			Play.Start ("Garage");
			// Play goes through the menu, which starts the city at once.
			s = Play.Do ("wait 0.2", "click Play");
			Assert.StartsWith ("== City", s);
		}
	}
}
