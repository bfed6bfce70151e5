/*
 * Plays the cargo game scene level by level, writing the level and help choice into fresh
 * PlayerPrefs before the scene loads. Each test feeds tilt, taps and held buttons over counted
 * frames. It then asserts on scene objects, static game state and what was drawn. The private
 * helpers are fixed input scripts whose frame counts fit a vehicle's starting position, so a test
 * chaining them must call them in the order shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CargoTests
{
	/// <summary>
	/// The prefs run inside the callback, before Engine.Load, so the scene's scripts read them on
	/// their first frame; help true stores NoHelp as 0, which brings up the help panel.
	/// </summary>
	static void Level (int n, bool help = false)
	{
		Play.Start("Game", () =>
		{
			PlayerPrefs.SetInt("LoadedLevel", n);
			PlayerPrefs.SetInt("NoHelp", help ? 0 : 1);
		});
	}

	static GameObject Find (string name)
	{
		return Engine.Find(name);
	}

	// From the heli's start: over the first container, magnet open, down until it hangs.
	static void HeliPicksUpTheFirstContainer ()
	{
		// Tilt(0, 60) levels the heli and lets it settle over the container; the magnet opens
		// before the 40 frames of descent so the load can latch.
		Play.Tilt(-0.2f, 60);
		Play.Tilt(0, 60);
		Play.Tap("MAGNET@");
		Play.Hold("DOWN@", 40);
	}

	static void HeliFliesToTheFirstZone ()
	{
		// The single level frame after 90 frames of forward tilt leaves the heli at rest above the
		// zone.
		Play.Tilt(-0.3f, 90);
		Play.Tilt(0, 1);
	}

	// From the crane's start: down onto the first closed container, then left to the ship.
	static void CraneCarriesTheFirstContainer ()
	{
		// Each hold is long enough to reach the end of travel, so the same script works from the
		// crane's start whatever the exact distance.
		Play.Hold("DOWN@", 300);
		Play.Hold("LEFT@", 300);
	}

	[Fact]
	public void LevelTurnsOnItsStageAndHelpHoldsPlayUntilClosed ()
	{
		Level(5, help: true);
		Assert.True(Find("crane").activeInHierarchy && Find("craneCam").activeInHierarchy && Find("ShipZone").activeInHierarchy);
		Assert.False(Find("heli").activeInHierarchy || Find("truck").activeInHierarchy);
		Assert.True(Find("HelpPanel3").activeInHierarchy);
		// A zero timeScale while the help panel is up is what holds play, and the HUD buttons stay
		// hidden until it closes.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Play.Shows("PAUSE") || Play.Shows("LEFT@"));
		Play.Tap("Do Not Show Again");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Shows("PAUSE") && Play.Shows("LEFT@"));
		Assert.False(Find("HelpPanel3").activeInHierarchy);
		// Again keeps the PlayerPrefs file, so the tap's stored choice must keep the panel away on
		// the next run while the timer still starts.
		Play.Again("Game");
		Assert.False(Play.Shows("Close"));
		Assert.True(HTC_Timer.startTimer);
	}

	[Fact]
	public void EachLevelSetsItsStageTimeAndCargo ()
	{
		// Indexed by level minus one: level 4, for example, expects stage 2, 300 seconds and 2
		// containers.
		int[] stage = { 1, 2, 3, 2, 3, 2, 3, 2 }, time = { 180, 180, 180, 300, 300, 400, 400, 600 }, count = { 1, 1, 1, 2, 2, 3, 3, 4 };
		for(int n = 1; n <= 8; n++)
		{
			Level(n);
			Assert.Equal(stage[n - 1], HTC_LevelControl.currentState);
			// One frame has already run after the load, so the timer may sit just under its full
			// value.
			Assert.InRange(HTC_Timer.timer, time[n - 1] - 1, time[n - 1]);
			Assert.Equal(count[n - 1], DummyTruckScript.count);
			// Containers are active only outside stage 1, and drop points only in stage 2; level 1
			// has neither.
			Assert.Equal(stage[n - 1] == 1 ? 0 : count[n - 1], Enumerable.Range(1, 4).Count(i => Find("Container" + i).activeInHierarchy));
			Assert.Equal(stage[n - 1] == 2 ? count[n - 1] : 0, Enumerable.Range(1, 4).Count(i => Find("ContainerPoint" + i).activeInHierarchy));
		}
	}

	[Fact]
	public void TimerShowsTheHudAndObjectiveAndFailsAtZero ()
	{
		Level(2);
		Play.Frames(60);
		// One start frame plus 60 is 61 frames at 1/30 s, about 2.03 s, leaving 177.97, which the
		// HUD is expected to show as 177.
		Assert.True(Play.Shows("Remaining: 1") && Play.Shows("177"));
		Assert.True(Find("Objective").activeInHierarchy);
		Play.Frames(270);
		Assert.False(Find("Objective").activeInHierarchy);
		// Setting one second left and running 31 frames (1.03 s) crosses zero, which must open the
		// failure screen with only RESTART.
		HTC_Timer.timer = 1;
		Play.Frames(31);
		Assert.True(Play.Shows("MISSION FAILED") && Play.Shows("RESTART"));
		Assert.False(Play.Shows("RESUME") || Play.Shows("NEXT"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TruckParkedInTheContainerCompletesLevelOneAndNextGoesOn ()
	{
		Level(1, help: true);
		Play.Tap("Close");
		Assert.False(Play.Shows("Remaining: 1"));
		Play.Hold("UP@", 80);
		Play.Frames(20);
		Assert.False(Play.Shows("PAUSE"));
		// A black overlay with alpha strictly between 0 and 1 shows a fade in progress before the
		// completion screen.
		Assert.Contains(Engine.drawn, d => d.name == "black" && d.color.a > 0 && d.color.a < 1);
		Play.Frames(60);
		Assert.True(Play.Shows("MISSION COMPLETE"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedLevel2"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("RateUs"));
		Play.Tap("NEXT");
		Assert.True(Play.Shows("Mission 2"));
	}

	[Fact]
	public void HeliCarriesTheContainerToItsZone ()
	{
		Level(2);
		RadarSystem radar = Find("heli").GetComponent<RadarSystem>();
		Assert.Equal(2, Play.Count("BLIP@"));
		HeliPicksUpTheFirstContainer();
		Assert.Equal(Find("heli").transform, Find("Container1").transform.parent);
		// The radar's tag list is expected to change with the load and change back once it is
		// dropped.
		Assert.Equal(new[] { "Arm", "Target" }, radar.EnemyTag);
		HeliFliesToTheFirstZone();
		Assert.Null(Find("Container1").transform.parent);
		Assert.False(Find("ContainerPoint1").activeInHierarchy);
		Assert.Equal(new[] { "Container", "Arm" }, radar.EnemyTag);
		Play.Frames(80);
		Assert.True(Play.Shows("MISSION COMPLETE"));
	}

	[Fact]
	public void HeliTakesALoadOnlyWithItsMagnetOpenAndSlow ()
	{
		Level(2);
		HeliController heli = Find("heli").GetComponent<HeliController>();
		Play.Tilt(-0.2f, 60);
		Play.Tilt(0, 60);
		Play.Hold("DOWN@", 40);
		Assert.Null(Find("Container1").transform.parent);
		// Tilting at 0.5 for 15 frames builds a speed below -5, so opening the magnet now must not
		// latch the container.
		Play.Tilt(0.5f, 15);
		Play.Tap("MAGNET@");
		Assert.True(heli.magnetOpened && heli.currentSpeed < -5 && heli.transform.position.z > 9);
		Play.Frames(30);
		Assert.Null(Find("Container1").transform.parent);
	}

	[Fact]
	public void LoadedHeliKeepsItsMagnetOpenAndStopsAboveTheGround ()
	{
		Level(2);
		HeliController heli = Find("heli").GetComponent<HeliController>();
		HeliPicksUpTheFirstContainer();
		float low = heli.transform.position.y;
		Play.Hold("DOWN@", 30);
		// Compared to 3 decimals: once loaded, further descent is expected to stop at the same
		// height.
		Assert.Equal(low, heli.transform.position.y, 3);
		Play.Tap("MAGNET@");
		Assert.True(heli.magnetOpened && heli.attached);
		Play.Hold("UP@", 30);
		Assert.True(heli.transform.position.y > low + 1);
	}

	[Fact]
	public void CraneCarriesTheContainerToTheShipAndItsCameraCycles ()
	{
		Level(3);
		Transform magnet = Find("CraneMagnet").transform;
		Play.Hold("DOWN@", 300);
		Assert.Equal(Find("MagnetTrigger").transform, Find("Container1").transform.parent);
		float low = magnet.position.y;
		Play.Hold("DOWN@", 30);
		Assert.Equal(low, magnet.position.y, 3);
		Play.Hold("LEFT@", 300);
		Assert.Null(Find("Container1").transform.parent);
		Play.Frames(80);
		Assert.True(Play.Shows("MISSION COMPLETE"));

		// A fresh load resets the crane for the camera check.
		Level(3);
		Transform cam = Find("craneCam").transform;
		for(int view = 1; view <= 3; view++)
		{
			Play.Tap("CAMERA@");
			Assert.Equal(Find("CraneView" + view).transform.position, cam.position);
		}
		Play.Tap("CAMERA@");
		Assert.NotEqual(Find("CraneView3").transform.position, cam.position);
		// A fourth tap leaves the fixed views for one placed 14 along the arm's right and 6 above
		// it.
		Assert.Equal(Find("Arm").transform.position + Find("Arm").transform.right * 14 + Vector3.up * 6, cam.position);
	}

	[Fact]
	public void CraneHoldsTheShipZoneUntilTheLastDrop ()
	{
		// Level 5 has two containers, so one drop must leave the zone open and the level
		// unfinished.
		Level(5);
		CraneCarriesTheFirstContainer();
		Assert.Null(Find("Container1").transform.parent);
		Assert.True(Find("ShipZone").activeInHierarchy);
		Assert.True(Play.Shows("Remaining: 1"));
		Play.Frames(80);
		Assert.False(Play.Shows("MISSION COMPLETE"));
	}

	[Fact]
	public void LevelEightReloadsInItsCraneStageThenCompletesWithoutNext ()
	{
		Level(8);
		// Forcing the cargo count to 1 lets one delivery end the heli stage, which reloads into
		// stage 3 with time carried over.
		DummyTruckScript.count = 1;
		HeliPicksUpTheFirstContainer();
		HeliFliesToTheFirstZone();
		Play.Frames(80);
		Assert.Equal(3, HTC_LevelControl.currentState);
		Assert.True(Find("crane").activeInHierarchy && !Find("heli").activeInHierarchy);
		Assert.InRange(HTC_Timer.timer, 500, 590);
		DummyTruckScript.count = 1;
		CraneCarriesTheFirstContainer();
		Play.Frames(80);
		Assert.True(Play.Shows("MISSION COMPLETE") && Play.Shows("RESTART"));
		Assert.False(Play.Shows("NEXT"));
		Play.Tap("RESTART");
		// 185 frames outlast the loading scene, and the restart must go back to stage 2 with the
		// full 600 seconds.
		Play.Frames(185);
		Assert.Equal(2, HTC_LevelControl.currentState);
		Assert.Equal(600, HTC_Timer.timer, 0);
	}

	[Fact]
	public void PauseFreezesPlayAndItsButtonsKeepTheSoundSetting ()
	{
		Play.Start("Game", () =>
		{
			PlayerPrefs.SetInt("LoadedLevel", 2);
			PlayerPrefs.SetInt("NoHelp", 1);
			// Sound FALSE is expected to leave the listener muted once play resumes.
			PlayerPrefs.SetString("Sound", "FALSE");
		});
		Play.Tap("PAUSE");
		Assert.True(Pause.p && Play.Shows("GAME PAUSED"));
		Assert.Equal(0, Time.timeScale);
		float left = HTC_Timer.timer;
		Play.Frames(30);
		Assert.Equal(left, HTC_Timer.timer);
		Assert.False(Play.Shows("CAMERA@"));
		Play.Tap("RESUME");
		Assert.False(Pause.p);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Play.Tap("PAUSE");
		Play.Tap("RESTART");
		// Leaving through RESTART must also restore the time scale, or the next scene would start
		// frozen.
		Assert.Equal("Loading", Play.Scene);
		Assert.Equal(1, Time.timeScale);
		Play.Frames(185);
		Play.Tap("PAUSE");
		Play.Tap("MENU");
		Assert.Equal("MainMenu", Play.Scene);
	}

	[Fact]
	public void HeliHittingTheBuildingTakesItsDamageAndIsDestroyedAtZero ()
	{
		Level(2);
		// With 60 damage per hit, one hit leaves 40 HP, and the second hit's 60 takes it past
		// zero, destroying the heli.
		Find("heli").GetComponent<FlightOnHit>().Damage = 60;
		Play.Tilt(0.5f, 60);
		Assert.Equal(40, Find("heli").GetComponent<DamageManager>().HP);
		Play.Tilt(-0.5f, 60);
		Play.Tilt(0.5f, 120);
		Assert.Null(Engine.Find("heli"));
		Assert.NotNull(Engine.Find("Explosion(Clone)"));
		Assert.Contains("crash", Engine.sounds);
	}

	[Fact]
	public void MainCameraCullDistancesFollowItsTable ()
	{
		Level(2);
		LODcam lod = Find("Main Camera").GetComponent<LODcam>();
		Assert.Equal(150, Camera.main.layerCullDistances[8]);
		// A fresh all-zero table with layer 3 at 42 must be copied to the camera within one frame.
		lod.lodDistances = new float[32];
		lod.lodDistances[3] = 42;
		Play.Frames(1);
		Assert.Equal(42, Camera.main.layerCullDistances[3]);
	}

	[Fact]
	public void TrailerMeshIsTurnedHalfRoundAtAwake ()
	{
		Level(1);
		Vector3[] v = Find("trailer").GetComponent<MeshFilter>().mesh.vertices;
		// Values are rounded to 3 decimals because the half turn leaves small float errors in each
		// vertex.
		Assert.Equal(new[] { 1f, 0, 3 }, new[] { v[0].x, v[0].y, v[0].z }.Select(f => (float)System.Math.Round(f, 3)));
		Assert.Equal(new[] { -1f, 3, -3 }, new[] { v[1].x, v[1].y, v[1].z }.Select(f => (float)System.Math.Round(f, 3)));
	}

	[Fact]
	public void CalibrationMakesTheCurrentTiltNeutralForTheHeli ()
	{
		Level(2);
		HeliController heli = Find("heli").GetComponent<HeliController>();
		Play.Tilt(-0.5f, 30);
		Assert.Equal(-0.5f, AccelerometerCalibrator.CalliberatedInput.y);
		Assert.True(heli.currentSpeed > 5);
		// Calibrating takes the present -0.5 tilt as neutral, so after 150 frames the heli must
		// slow to about zero.
		AccelerometerCalibrator.Calliberate();
		Play.Frames(150);
		Assert.Equal(Vector3.zero, AccelerometerCalibrator.CalliberatedInput);
		Assert.InRange(heli.currentSpeed, -0.5f, 0.5f);
	}
}
