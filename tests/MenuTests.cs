/*
 * Runs the main menu and loading scenes through the Play helpers, checking that settings, the rate
 * prompt and level locks come from PlayerPrefs and persist across runs. Play.Again reopens a scene
 * on the same prefs file, as a second launch would.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuSettingsAreStoredAndKeptForTheNextRun ()
	{
		Play.Start("MainMenu");
		Assert.Equal(1, AudioListener.volume);
		Play.Tap("2");
		Play.Tap("ON");
		Assert.Equal(0, AudioListener.volume);
		Play.Again("MainMenu");
		// After a relaunch the menu must show the stored settings and keep the listener muted.
		Assert.True(Play.Shows("0") && Play.Shows("OFF"));
		Assert.Equal(0, AudioListener.volume);
		Play.Tap("OFF");
		Assert.Equal(0, PlayerPrefs.GetInt("NoHelp"));
		Play.Tap("MORE APPS");
		Assert.Contains(Engine.events, e => e.StartsWith("open url: "));
		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RatePromptShowsOnceAndHoldsTheMenu ()
	{
		Play.Start("MainMenu", () => PlayerPrefs.SetString("RateUs", "TRUE"));
		Assert.True(Play.Shows("RATE US"));
		Assert.False(Play.Shows("PLAY"));
		// While the rate prompt is up, Escape must not quit.
		Engine.Key(KeyCode.Escape);
		Assert.False(Engine.quit);
		Play.Tap("DO NOT SHOW AGAIN");
		Assert.Equal(1, PlayerPrefs.GetInt("NeverShowRate"));
		Assert.True(Play.Shows("PLAY"));
		Play.Again("MainMenu");
		Assert.False(Play.Shows("RATE US"));

		Play.Again("MainMenu", () => PlayerPrefs.SetString("RateUs", "TRUE"));
		Play.Tap("CLOSE");
		Assert.True(Play.Shows("PLAY"));
		Play.Again("MainMenu", () => PlayerPrefs.SetString("RateUs", "TRUE"));
		Play.Tap("RATE NOW");
		Assert.Contains(Engine.events, e => e.StartsWith("open url: "));
		Assert.True(Play.Shows("PLAY"));
	}

	[Fact]
	public void PickedLevelStartsThroughTheLoadingScreen ()
	{
		// A stale stage left from earlier is set so that START can be seen resetting it to 0.
		Play.Start("MainMenu", () => HTC_LevelControl.currentState = 3);
		Play.Tap("PLAY");
		Play.Tap("TRUCK MISSIONS");
		Assert.False(Play.Shows("START"));
		Play.Tap("1");
		Play.Tap("START");
		Assert.Equal(1, PlayerPrefs.GetInt("LoadedLevel"));
		Assert.Equal(0, HTC_LevelControl.currentState);
		Assert.Contains("ads: banner destroyed", Engine.events);
		Assert.Equal("Loading", Play.Scene);
	}

	[Fact]
	public void LevelsStayLockedInEveryListUntilTheirKeyIsTrue ()
	{
		Play.Start("MainMenu");
		Play.Tap("PLAY");
		foreach ((string list, int locked) in new[] { ("CAMPAIGN", 7), ("CRANE MISSIONS", 3), ("HELI MISSIONS", 3), ("TRUCK MISSIONS", 0) })
		{
			Play.Tap(list);
			// Locked levels are counted by the "n" marks drawn in each list.
			Assert.Equal(locked, Play.Count("n"));
			Play.Tap("BACK");
		}

		// Only "TRUE" opens a level: level 5 stays locked in the campaign and as crane mission 2.
		Play.Again("MainMenu", () =>
		{
			for (int i = 2; i <= 8; i++)
				PlayerPrefs.SetString("UnlockedLevel" + i, i == 5 ? "true" : "TRUE");
		});
		Play.Tap("PLAY");
		Play.Tap("CAMPAIGN");
		Assert.Equal(1, Play.Count("n"));
		Play.Tap("8");
		Assert.Equal(8, PlayerPrefs.GetInt("LoadedLevel"));
		Play.Tap("BACK");
		Assert.False(Play.Shows("START"));
		Play.Tap("CRANE MISSIONS");
		Assert.Equal(1, Play.Count("n"));
		Play.Tap("3");
		// Crane mission 3 stores level 7.
		Assert.Equal(7, PlayerPrefs.GetInt("LoadedLevel"));
		Play.Tap("BACK");
		Play.Tap("HELI MISSIONS");
		Play.Tap("1");
		Assert.Equal(2, PlayerPrefs.GetInt("LoadedLevel"));
	}

	[Fact]
	public void LoadingShowsTheStoredLevelsGoalsThenLoadsTheGame ()
	{
		Play.Start("Loading", () => PlayerPrefs.SetInt("LoadedLevel", 4));
		Assert.True(Play.Shows("Mission 4"));
		Assert.True(Play.Shows("Time Limit: 300"));
		Assert.True(Play.Shows("1) Take Both Containers and release them near the crane."));
		// Still loading after 170 frames; 15 more must reach the game.
		Play.Frames(170);
		Assert.Equal("Loading", Play.Scene);
		Play.Frames(15);
		Assert.Equal("Game", Play.Scene);
	}
}
