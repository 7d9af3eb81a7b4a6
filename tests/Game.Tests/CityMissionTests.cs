/*
 * Each test boots a scene with Play.Start, sometimes with preset prefs given as "key=value", and
 * drives it with Play.Do command strings: "wait" seconds, "click" or "slider" on a named control,
 * "gui" on a named control, "key" with a direction and seconds, and "fps". Play.Do returns text
 * whose "text:" and "button" lines are searched for what the screen shows. The game's state is
 * checked through Config.Step and Config.MissionStep, PlayerPrefs read with Play.Int,
 * Time.timeScale and found objects. A test can call Play.Start again partway through to check a
 * second path from a fresh boot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
	// The city's mission flow: offers, win and loss, the pause menu, the low-FPS prompt, stars, the missions list,
	// respawn and the debug launcher.
	public class CityMissionTests {
		/// <summary>
		/// Looks the player up on each read, so it gives the position after a respawn rather than a
		/// stale one.
		/// </summary>
		static Vector3 PlayerAt { get { return GameObject.Find ("Player").transform.position; } }

		[Fact]
		public void OfferAcceptLoadGoRefuseTimeout () {
			Play.Start ("City");
			// The first offer is already on screen after 20.5 s: mission ID 2, stored as
			// currentmission 1, with a 48-second limit and a $1 000 reward.
			string s = Play.Do ("wait 20.5");
			Assert.Contains ("text: 紧急呼叫", s);
			Assert.Contains ("text: 到达目的地 - 时间限制 : <color=orange>00:48</color>", s);
			Assert.Contains ("text: $1 000", s);
			Assert.Contains ("text: 17", s);
			Assert.Equal (2, Config.currentRMISSION.ID);
			Assert.Equal (1, Play.Int ("currentmission"));
			// Accepting gives Step 8 and MissionStep 1, but Go is still hidden while loading. It
			// appears by 1.3 + 3.8 = 5.1 s after Accept.
			s = Play.Do ("click Accept", "wait 1.3");
			Assert.Equal (new [] { 8, 1 }, new [] { Config.Step, Config.MissionStep });
			Assert.Contains ("text: 1000", s);
			Assert.Contains ("text: 加 载 中...", s);
			Assert.DoesNotContain ("button Go", s);
			s = Play.Do ("wait 3.8");
			Assert.Contains ("button Go", s);
			Play.Do ("click Go");
			Assert.Equal (new [] { 5, 2 }, new [] { Config.Step, Config.MissionStep });

			// Second path: refusing clears the offer. The next one, "驾驶训练", arrives within 10.2 s
			// and moves currentmission from 1 to 2.
			Play.Start ("City");
			s = Play.Do ("wait 20.5", "click Refuse");
			Assert.Null (Config.currentRMISSION);
			Assert.DoesNotContain ("button Accept", s);
			s = Play.Do ("wait 10.2");
			Assert.Contains ("text: 驾驶训练", s);
			Assert.Equal (2, Play.Int ("currentmission"));
			// Left unanswered for 17.2 s, that offer lapses and no Accept button remains.
			s = Play.Do ("wait 17.2");
			Assert.Null (Config.currentRMISSION);
			Assert.DoesNotContain ("button Accept", s);
		}

		[Fact]
		public void WinRewardRankAchievementContinueRetry () {
			Play.Start ("CityDebugWin", "coins=1000");
			string s = Play.Do ("wait 2");
			Assert.Contains ("text: +1 000", s);
			Assert.Contains ("text: $1000", s);
			// From the preset 1000 coins, the 1000 reward gives 2000; rank rises to 1000 and the
			// first achievement is set.
			Assert.Equal (new [] { 2000, 1000, 1 }, new [] { Play.Int ("coins"), Play.Int ("rank"), Play.Int ("achiev1") });
			WinGui win = Object.FindObjectOfType<WinGui> ();
			Assert.Equal (new [] { "Rank1", "Rank1", "Rank2" }, new [] { win.imgYourRank.sprite.name, win.imgPreviousRank.sprite.name, win.imgNextRank.sprite.name });
			// The debug offer's 17 s run out under the dialog, which stays alone.
			s = Play.Do ("wait 17");
			Assert.Contains ("text: 2 000", s);
			Assert.DoesNotContain ("button Accept", s);
			Play.Do ("click WinContinue");
			Assert.Equal (new [] { 5, 0 }, new [] { Config.Step, Config.MissionStep });
			s = Play.Do ("wait 3.1");
			Assert.Contains ("button AchievementBack", s);
			Play.Do ("click AchievementBack");
			Assert.Null (GameObject.Find ("Achievement(Clone)"));
			Assert.False (Object.FindObjectOfType<ManageDialog> ().activeAchievement);

			Play.Start ("CityDebugWin");
			// Retry after the win restarts the mission at Step 8 and MissionStep 1, and Go shows
			// within 0.1 s.
			s = Play.Do ("wait 18", "click WinRetry", "wait 0.1");
			Assert.Equal (new [] { 8, 1 }, new [] { Config.Step, Config.MissionStep });
			Assert.Contains ("button Go", s);
		}

		[Fact]
		public void LossPenaltyRetryAbortHome () {
			Play.Start ("CityDebugLose", "rank=3000");
			string s = Play.Do ("click Accept", "wait 1.2", "click Go", "wait 1.5");
			Assert.Contains ("text: DEBUG", s);
			Assert.Contains ("text: -700", s);
			// The preset rank of 3000 less the 700 loss penalty leaves 2300.
			Assert.Equal (2300, Play.Int ("rank"));
			Play.Do ("click LostRetry");
			Assert.Equal (new [] { 8, 1 }, new [] { Config.Step, Config.MissionStep });

			Play.Start ("CityDebugLose");
			Play.Do ("click Accept", "wait 1.2", "click Go", "wait 1.5", "click LostAbort");
			Assert.Equal (-1, Play.Int ("rank"));
			Assert.Equal (new [] { 5, 0 }, new [] { Config.Step, Config.MissionStep });

			Play.Start ("CityDebugLose");
			// LostHome is reached without accepting any offer: the debug loss comes on its own
			// within 2 s.
			s = Play.Do ("wait 2", "click LostHome");
			Assert.StartsWith ("== Menu", s);
		}

		[Fact]
		public void PauseMenu () {
			Play.Start ("City");
			string s = Play.Do ("gui PauseBT");
			Assert.Equal (3, Config.Step);
			Assert.Equal (0f, Time.timeScale);
			Assert.Contains ("text: 重 生", s);
			// In free roam the pause menu has no RetryMission. It appears only once a mission has
			// started, as the second part of this test shows.
			Assert.DoesNotContain ("button RetryMission", s);
			ManageGUI gui = Object.FindObjectOfType<ManageGUI> ();
			s = Play.Do ("click CtrlWheel");
			Assert.Contains ("text: 控 制：方 向 盘", s);
			Assert.True (gui.guiSteerPad.gameObject.activeSelf && !gui.guiRightPad.gameObject.activeSelf);
			Play.Do ("click CtrlGyro");
			Assert.False (gui.guiSteerPad.gameObject.activeSelf || gui.guiRightPad.gameObject.activeSelf);
			Assert.Equal (0, Play.Int ("pad"));
			s = Play.Do ("slider Quality 0");
			Assert.Contains ("text: 质 量：低", s);
			// Moving the quality slider to 0 stores -1 in the "quality" pref.
			Assert.Equal (-1, Play.Int ("quality"));
			Play.Do ("click LeftHand", "click Resume");
			Assert.Equal (0, Play.Int ("lefthand"));
			Assert.Equal (new [] { 5f, 1f }, new [] { Config.Step, Time.timeScale });
			// LeftHand moves the left pad left of x = 640, the middle of a 1280-pixel-wide screen.
			Assert.True (GameObject.Find ("LeftPad").GetComponent<GUITexture> ().pixelInset.x < 640f);

			s = Play.Do ("wait 20.5", "click Accept", "wait 5", "click Go", "gui PauseBT");
			Assert.Contains ("text: 中 止 任 务", s);
			Play.Do ("click RetryMission");
			Assert.Equal (new [] { 8, 1 }, new [] { Config.Step, Config.MissionStep });
			Play.Do ("wait 5", "click Go", "gui PauseBT", "click Respawn");
			Assert.Equal (new [] { 5, 0 }, new [] { Config.Step, Config.MissionStep });

			// Leaving the paused game for the garage, or for the menu below, sets the time scale
			// back to 1.
			s = Play.Do ("gui PauseBT", "click Garage", "wait 0.1");
			Assert.StartsWith ("== Garage", s);
			Assert.Equal (1f, Time.timeScale);
			Play.Start ("City");
			s = Play.Do ("gui PauseBT", "click Home", "wait 0.1");
			Assert.StartsWith ("== Menu", s);
			Assert.Equal (1f, Time.timeScale);
		}

		[Fact]
		public void LowFpsPrompt () {
			// A slow device: 15 frames a second.
			Play.Start ("City");
			// With 15 frames a second for 12 s of driving, the low-FPS prompt pauses the game at
			// Step 33 and stores checklowfps 1.
			string s = Play.Do ("fps 15", "key up 12");
			Assert.Contains ("button IncreasePerf", s);
			Assert.Equal (new [] { 33, 1 }, new [] { Config.Step, Play.Int ("checklowfps") });
			Assert.Equal (0f, Time.timeScale);
			Play.Do ("click IncreasePerf");
			// IncreasePerf drops quality to -1 and resumes play.
			Assert.Equal (new [] { 5, -1 }, new [] { Config.Step, Config.Quality });
			Assert.Equal (1f, Time.timeScale);

			Play.Start ("City", "checklowfps=1", "quality=1");
			// With checklowfps=1 preset, FpsNo keeps quality at 1 and stores checklowfps 2. After
			// that, another 12 slow seconds bring no prompt.
			s = Play.Do ("fps 15", "key up 12", "click FpsNo");
			Assert.Equal (new [] { 5, 1, 2 }, new [] { Config.Step, Config.Quality, Play.Int ("checklowfps") });
			s = Play.Do ("key up 12");
			Assert.DoesNotContain ("button FpsNo", s);
		}

		[Fact]
		public void CollectHiddenStar () {
			Play.Start ("City");
			// Three seconds driving forward from the spawn reaches a hidden star. It adds $10 000
			// to both coins and rank and marks star 1 as found.
			string s = Play.Do ("key up 3");
			Assert.Contains ("text: 你找到了 $10 000", s);
			Assert.Contains ("text: (奖金 : 1 / 10)", s);
			Assert.Equal (new [] { 10000, 10000, 1, 1 }, new [] { Play.Int ("coins"), Play.Int ("rank"), Play.Int ("findstars"), Play.Int ("star-1") });

			// Rebooting the scene keeps the found star hidden, while stars not yet found, such as
			// Star3, are still placed.
			Host.Game.Boot ("City");
			Assert.Null (GameObject.Find ("Star1"));
			Assert.NotNull (GameObject.Find ("Star3"));
		}

		[Fact]
		public void MissionsList () {
			Play.Start ("City");
			string s = Play.Do ("click MissionsShow");
			Assert.Equal (11, Config.Step);
			// The list holds 24 mission items, and Play starts a fade.
			Assert.Equal (24, Object.FindObjectsOfType<ItemMission> ().Length);
			Assert.Contains ("text: DriftPoint", s);
			Assert.Contains ("text: 1 500", s);
			Play.Do ("click Play");
			Assert.NotNull (GameObject.Find ("Fade(Clone)"));
			s = Play.Do ("click MissionsHide");
			Assert.Equal (5, Config.Step);
			Assert.DoesNotContain ("DriftPoint", s);
		}

		[Fact]
		public void RespawnInFreeRoam () {
			Play.Start ("City");
			Play.Do ("key up 1", "key left 1");
			Assert.NotEqual (new Vector3 (-319f, 41f, -985f), PlayerAt);
			Play.Do ("gui PauseBT", "click Respawn");
			Assert.Equal (5, Config.Step);
			// Respawn puts the player back exactly at the free-roam spawn point.
			Assert.Equal (new Vector3 (-319f, 41f, -985f), PlayerAt);
		}

		[Fact]
		public void DebugLauncher () {
			string s = Play.Start ("CityDebug", "coins=500");
			Assert.Contains ("text: 紧急呼叫", s);
			Assert.Contains ("gui: Label \"0\" [GameLabelMission]", s);
			// Starting from the label's "0", three "++" presses and then GO start the mission with
			// ID 3.
			s = Play.Do ("gui ++", "gui ++", "gui ++", "gui GO");
			Assert.Contains ("text: 驾驶训练", s);
			Assert.Equal (3, Config.currentRMISSION.ID);
			Play.Do ("gui Reset");
			// Reset removes the preset coins, so the "coins" key no longer exists.
			Assert.False (PlayerPrefs.HasKey ("coins"));
		}
	}
}
