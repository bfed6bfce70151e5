/*
 * Plays the hunting level through the Play helpers, aiming by tilt and shooting with taps. The
 * tests assert the deer's numeric states, health and positions, plus the shared static flags for
 * game over, level clear, pause and stop. Several tests restart the scene mid-way with Play.Start,
 * so each part begins from a fresh install.
 */
using UnityEngine;
using Xunit;

public class HuntTests
{
	static AnimalBehavior Deer (string name)
	{
		return Engine.Find(name).GetComponent<AnimalBehavior>();
	}

	// The gun starts on the target deer's body; this raises it onto the head.
	static void AimAtTheHead ()
	{
		// Tilt(0, 0) sets the device level again without running a frame, so the aim stays on the
		// head.
		Play.Tilt(-0.5f, 7);
		Play.Tilt(0, 0);
	}

	[Fact]
	public void AnimalsWalkTurnAndFleeFromAShotToAnEscapeThatFails ()
	{
		Play.Start("Level_1");
		AnimalBehavior walker = Deer("Deer2");
		Play.Frames(200);
		Assert.True(walker.transform.position.z > 30);
		// Waits up to 600 frames for the walker to reach state 6, the state the turn checks need.
		for(int i = 0; i < 600 && walker.state != 6; i++)
			Play.Frames(1);
		float heading = walker.transform.rotation.eulerAngles.y;
		Play.Frames(30);
		Assert.True(walker.transform.rotation.eulerAngles.y > heading + 5);

		// A full tilt for 30 frames aims off the target, so the shot only scares the herd: state
		// 2, then 3 as it runs.
		Play.Tilt(-1, 30);
		Play.Tilt(0, 0);
		Play.Tap("FIRE@");
		Play.Frames(3);
		Assert.Equal(2, Deer("Deer1").state);
		Play.Frames(20);
		Assert.Equal(3, Deer("Deer1").state);
		Play.Frames(140);
		Assert.Null(Engine.Find("Deer1"));
		Assert.True(GamePlayScript.gameOver && Play.Shows("FAILED"));
		Play.Tap("RESTART");
		// Restarting after a failure loads scene index 3.
		Assert.Equal(3, Application.loadedLevel);
		// A walk point on its left turns it left, the short way.
		Play.Start("Level_1");
		walker = Deer("Deer2");
		// Moving the second walk point to x -17 puts it on the deer's left, so it must turn left.
		walker.walkPoints[1].position = new Vector3(-17, 0, 5);
		for(int i = 0; i < 600 && walker.state != 6; i++)
			Play.Frames(1);
		Play.Frames(30);
		Assert.True(walker.transform.forward.x < -0.1f);
	}

	[Fact]
	public void EscapeDoesNotFailWhileShootingIsNotAllowed ()
	{
		Play.Start("Level_1");
		Play.Tilt(-1, 30);
		Play.Tilt(0, 0);
		Play.Tap("FIRE@");
		// Turning shooting off just after the shot must stop the escape from counting as a
		// failure.
		Gun.allowShoot = false;
		Play.Frames(200);
		Assert.Null(Engine.Find("Deer1"));
		Assert.False(GamePlayScript.gameOver);
	}

	[Fact]
	public void TwoBodyShotsKillTheTargetAndClearTheLevel ()
	{
		Play.Start("Level_1");
		AnimalBehavior target = Deer("Deer1");
		Play.Tap("FIRE@");
		// Each body shot takes 50 health here, so the second shot kills and clears the level.
		Assert.Equal(50, target.health);
		Assert.Equal(4, target.state);
		Assert.True(Play.Shows("BODY SHOT"));
		Assert.False(GamePlayScript.levelClear);
		Play.Frames(5);
		Play.Tap("FIRE@");
		Assert.Equal(0, target.health);
		Assert.True(GamePlayScript.levelClear && Play.Shows("HUNT COMPLETED"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedLevel2"));
		Play.Tap("NEXT");
		Play.Frames(1);
		// NEXT goes to scene index 5, which shows the next objective before Level_2 loads 185
		// frames later.
		Assert.Equal(5, Application.loadedLevel);
		Assert.True(Play.Shows("HUNT DOWN THE RARE BROWN DEER"));
		Play.Frames(185);
		Assert.Equal("Level_2", Play.Scene);
	}

	[Fact]
	public void TargetCountsOnlyAsItsShotFlagsSay ()
	{
		// Body shots only: a head kill does not count, and the dead deer stays down.
		Play.Start("Level_1");
		Deer("Deer1").headShot = false;
		AimAtTheHead();
		Play.Tap("FIRE@");
		Assert.Equal(5, Deer("Deer1").state);
		Assert.True(Play.Shows("HEAD SHOT"));
		Vector3 fell = Deer("Deer1").transform.position;
		// After 46 frames the label is gone, and the dead deer must not have moved or counted.
		Play.Frames(46);
		Assert.False(Play.Shows("HEAD SHOT"));
		Assert.Equal(1, GamePlayScript.targetNumber);
		Assert.False(GamePlayScript.levelClear);
		Assert.Equal(5, Deer("Deer1").state);
		Assert.Equal(fell, Deer("Deer1").transform.position);

		// Head shots only: a body kill does not count, a head kill does.
		Play.Start("Level_1");
		Deer("Deer1").bodyShot = false;
		Play.Tap("FIRE@");
		Play.Frames(5);
		Play.Tap("FIRE@");
		Assert.Equal(0, Deer("Deer1").health);
		Assert.Equal(1, GamePlayScript.targetNumber);
		Play.Start("Level_1");
		Deer("Deer1").bodyShot = false;
		AimAtTheHead();
		Play.Tap("FIRE@");
		Assert.Equal(0, GamePlayScript.targetNumber);
		Assert.True(GamePlayScript.levelClear);
	}

	[Fact]
	public void StopFreezesEveryAnimalUntilAHit ()
	{
		Play.Start("Level_1");
		AnimalBehavior walker = Deer("Deer2");
		Play.Frames(60);
		// Stop is expected to freeze every animal, not just the one it is called on, until a shot
		// lands.
		Deer("Deer1").Stop();
		Vector3 held = walker.transform.position;
		Play.Frames(60);
		Assert.Equal(held, walker.transform.position);
		Play.Tap("FIRE@");
		Assert.False(AnimalBehavior.stop);
		Play.Frames(60);
		Assert.NotEqual(held, walker.transform.position);
		// A dead deer's fall, frozen with the rest, goes on once a hit ends the freeze.
		Play.Start("Level_1");
		walker = Deer("Deer2");
		// Zero health plus a head hit makes the walker dead, so its fall is what stays frozen.
		walker.health = 0;
		walker.GotHit("HEAD SHOT", "Head");
		Play.Frames(2);
		Deer("Deer1").Stop();
		Play.Frames(30);
		Play.Tap("FIRE@");
		Play.Frames(30);
		Assert.Contains("fall", Engine.sounds);
	}

	[Fact]
	public void DirectRunBeforeStartFleesAtOnce ()
	{
		Play.Start("Level_1");
		// Reloading without running a frame calls DirectRunState before the deer's Start has run.
		Engine.Load("Level_1");
		Deer("Deer2").DirectRunState();
		Play.Frames(30);
		Assert.Equal(3, Deer("Deer2").state);
		Assert.NotEqual(3, Deer("Deer1").state);
		Assert.True(Deer("Deer2").transform.position.x < -17);
		Assert.Contains("runActive", Engine.sounds);
	}

	[Fact]
	public void HuntPausesKeepsTheSoundSettingAndMovesOn ()
	{
		Play.Start("Level_1", () => PlayerPrefs.SetString("Sound", "FALSE"));
		Assert.Contains("analytics: screen Level_1", Engine.events);
		Play.Tap("pauseButton");
		Assert.True(GamePlayScript.pause && Play.Shows("GAME PAUSED"));
		Assert.Equal(0, Time.timeScale);
		Play.Tap("RESUME");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		// The P key must pause just as the on-screen button does.
		Engine.Key(KeyCode.P);
		Assert.True(GamePlayScript.pause);
		Play.Tap("RESTART");
		Assert.Equal(3, Application.loadedLevel);
		Play.Frames(185);
		Assert.Equal("Level_1", Play.Scene);
		Engine.Key(KeyCode.P);
		Play.Tap("MENU");
		Assert.Equal("MainMenu", Play.Scene);

		Play.Start("Level_1");
		AimAtTheHead();
		Play.Tap("FIRE@");
		Assert.True(Play.Shows("HUNT COMPLETED"));
		// The U key is expected to store the next objective as soon as the hunt is completed.
		Engine.Key(KeyCode.U);
		Assert.Equal("HUNT DOWN THE RARE BROWN DEER", PlayerPrefs.GetString("MissionObjective"));
		Play.Frames(185);
		Assert.Equal("Level_2", Play.Scene);
	}
}
