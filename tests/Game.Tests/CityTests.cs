/*
 * Checks the city scene end to end by booting it through Play.Start and feeding typed commands
 * through Play.Do. Play.Start gives a fresh data folder and, when lines are passed, a saved
 * preferences file. The tests then assert on Config statics, component fields and the returned
 * screen text. The helpers look objects up by name on every call, so after a restart they read the
 * new scene. Several tests restart mid-way to compare saved settings with defaults, or one control
 * layout with its mirror.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	// The city: boot, the HUD controls, driving with the keyboard and with touch, and the graphics quality.
	public class CityTests {
		static GameObject Player { get { return GameObject.Find ("Player"); } }
		static RCC_CarControllerV3 Car { get { return Player.GetComponent<RCC_CarControllerV3> (); } }
		static Rect Inset (string name) { return GameObject.Find (name).GetComponent<GUITexture> ().pixelInset; }
		// The camera's yaw away from the car's heading, -180..180.
		static float CameraTurn () { return Mathf.DeltaAngle (Player.transform.eulerAngles.y, Camera.main.transform.eulerAngles.y); }

		[Fact]
		public void BootLoadsSavedProgress () {
			// The trailing f makes smokecolor-r a float preference, while green and blue are not
			// saved, so the expected colour below keeps 1 for them: (0.5, 1, 1).
			Play.Start ("City", "coins=1234", "rank=3000", "car=1", "tire=1", "smokecolor-r=0.5f", "pad=2", "quality=1", "lefthand=0", "muteall=1");
			Assert.Equal (new [] { 1234, 3000, 1, 1, 2, 1 }, new [] { Config.COINS, Config.RANK, Config.CAR, Config.TIRE, Config.PadMode, Config.Quality });
			Assert.Equal (new Color (0.5f, 1f, 1f), Config.COLORSMOKE);
			Assert.False (Config.leftHand);
			Assert.True (Config.muteAll && AudioListener.pause);
			Assert.Equal ("car1", Player.GetComponent<CarInfoInGame> ().ID);

			// With no saved lines no preferences file is written, so the defaults show: 0 coins,
			// rank -1, car 1, tyre 0, pad mode 1, quality 0, white smoke, left hand on and sound
			// playing.
			Play.Start ("City");
			Assert.Equal (new [] { 0, -1, 1, 0, 1, 0 }, new [] { Config.COINS, Config.RANK, Config.CAR, Config.TIRE, Config.PadMode, Config.Quality });
			Assert.Equal (Color.white, Config.COLORSMOKE);
			Assert.True (Config.leftHand);
			Assert.False (Config.muteAll || AudioListener.pause);
			Assert.Equal ("car1", Player.GetComponent<CarInfoInGame> ().ID);
		}

		[Fact]
		public void HudControlsLaidOut () {
			string s = Play.Start ("City");
			Assert.Contains ("gui: Button \"\" [PauseBT]", s);
			Assert.Contains ("gui: Button \"\" [GarageBT]", s);
			// Left hand (the default): throttle on the right, steering on the left, the look pad between.
			Assert.True (Inset ("LeftPad").x > 640 && Inset ("RightPad").x < 640 && Inset ("SteerPad").x < 640);
			Assert.True (Inset ("BreakButton").xMax < Inset ("LeftPad").x);
			Assert.True (Inset ("CenterPad").x > Inset ("SteerPad").xMax && Inset ("CenterPad").xMax < Inset ("LeftPad").x);
			// The throttle pad's touch zone equals its drawn inset, so a touch lands exactly where
			// the pad is drawn.
			Assert.Equal (Inset ("LeftPad"), GameObject.Find ("LeftPad").GetComponent<GuiPadVertical> ().touchZone);

			Play.Start ("City", "lefthand=0");
			Assert.True (Inset ("LeftPad").x < 640 && Inset ("RightPad").x > 640 && Inset ("SteerPad").x > 640);
			Assert.True (Inset ("BreakButton").x > Inset ("LeftPad").xMax);

			// The garage button's screen is the garage after its first frame, with none of the city's HUD.
			s = Play.Do ("gui GarageBT");
			Assert.StartsWith ("== Garage", s);
			Assert.DoesNotContain ("PauseBT", s);
			Assert.DoesNotContain ("button Unlock", s);
		}

		[Fact]
		public void DriveWithKeyboard () {
			Play.Start ("City");
			// Step is 5 before any input and the handbrake is fully on; the first throttle press
			// moves Step to 1.
			Assert.Equal (5, Config.Step);
			Assert.Equal (1f, Car.handbrakeInput);
			float z = Player.transform.position.z;
			Play.Do ("key up 1");
			Assert.Equal (1, Config.Step);
			Assert.True (Player.transform.position.z > z + 3f);
			Assert.True (Player.GetComponent<CarPhysics> ().Speed > 0f);
			Play.Do ("key left 0.5");
			// A yaw of 270..355 is a left turn of 5 to 90 degrees, because eulerAngles wraps
			// negative angles into 0..360.
			Assert.InRange (Player.transform.eulerAngles.y, 270f, 355f);
			Play.Do ("key right 1");
			Assert.InRange (Player.transform.eulerAngles.y, 5f, 90f);
			Play.Do ("key down 4");
			Assert.True (Player.GetComponent<CarPhysics> ().Speed < 0f);

			GUITexture brake = GameObject.Find ("BreakButton").GetComponent<GUITexture> ();
			GyroManage gyro = Player.GetComponent<GyroManage> ();
			// The brake button toggles the siren, the roof light and the button texture together,
			// and the second press turns all three off.
			Assert.Contains ("siren=on", Play.Do ("button Brake"));
			Assert.True (gyro.Siren.isPlaying && gyro.Gyrophare.activeSelf);
			Assert.Equal ("break1", brake.texture.name);
			Play.Do ("button Brake");
			Assert.False (gyro.Siren.isPlaying || gyro.Gyrophare.activeSelf);
			Assert.Equal ("break0", brake.texture.name);

			// A 60-pixel drag held for half a second turns the camera 5 to 15 degrees, and after
			// release it settles back behind the car within 3 s.
			Play.Do ("mouse 640 400 down", "mouse 700 400 move", "wait 0.5");
			Assert.InRange (CameraTurn (), 5f, 15f);
			Play.Do ("mouse 700 400 up", "wait 3");
			Assert.InRange (CameraTurn (), -1f, 1f);

			// A tap near the bottom-right corner shows the mission label, and a tap elsewhere
			// hides it again.
			string s = Play.Do ("mouse 1250 700 down", "mouse 1250 700 up", "wait 0.5");
			Assert.Contains ("gui: Label \"1\" [GameLabelMission]", s);
			s = Play.Do ("mouse 600 300 down", "mouse 600 300 up", "wait 0.5");
			Assert.DoesNotContain ("GameLabelMission", s);
		}

		[Fact]
		public void DriveWithTouch () {
			// Buttons (left hand): the throttle pad on the right, the steering pad on the left.
			Play.Start ("City");
			// Touch id 1 holds the throttle pad while id 2, on the steering pad, is a second
			// finger down at the same time.
			Play.Do ("touch 1 1200 250 began", "wait 1");
			Assert.Equal (1, Config.Step);
			Assert.Equal (1f, Car.gasInput);
			Play.Do ("touch 2 100 100 began", "wait 1");
			Assert.Equal (-0.7f, Car.steerInput);
			Play.Do ("touch 2 100 100 ended", "touch 1 1200 250 ended", "wait 0.5");
			Assert.Equal (0f, Car.gasInput);
			Assert.Equal (0f, Car.steerInput);

			Play.Start ("City", "pad=2");
			Play.Do ("touch 1 1200 250 began", "wait 1", "touch 2 280 150 began", "wait 0.5");
			Assert.InRange (Car.steerInput, 0.5f, 1f);

			Play.Start ("City", "pad=0");
			// Pad mode 0 steers by tilt: a tilt x of 0.2 gives a pitch of 0.2 × 90 / 35 ≈ 0.514,
			// checked to 3 decimals.
			Play.Do ("tilt 0.2 0 -1", "touch 1 1200 250 began", "wait 1");
			Assert.Equal (0.2f * 90f / 35f, Player.GetComponent<InputGyro> ().pitch, 3);
			Assert.InRange (Car.steerInput, 0.1f, 0.5f);
		}

		[Fact]
		public void QualityAppliedAtStart () {
			// Quality -1 gives the low settings: 500 for both object distance and far clip,
			// vertex-lit rendering and no HD interior. Quality 1 gives 550, 1300, forward
			// rendering and the interior.
			Play.Start ("City", "quality=-1");
			Assert.Equal (500f, Config.ObjectDistance);
			Assert.Equal (500f, Camera.main.farClipPlane);
			Assert.Equal (RenderingPath.VertexLit, Camera.main.renderingPath);
			Assert.False (Config.MyPlayer.InteriorHD.activeSelf);

			Play.Start ("City", "quality=1");
			Assert.Equal (550f, Config.ObjectDistance);
			Assert.Equal (1300f, Camera.main.farClipPlane);
			Assert.Equal (RenderingPath.Forward, Camera.main.renderingPath);
			Assert.True (Config.MyPlayer.InteriorHD.activeSelf);
		}
	}
}
