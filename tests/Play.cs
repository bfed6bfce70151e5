using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the example's scenes through the engine's host API, on a PlayerPrefs file of the test's
/// own, and fails on any error a script raised.
/// </summary>
static class Play
{
	/// <summary>A fresh install: new PlayerPrefs, the prefs given, then the scene and one frame.</summary>
	public static void Start (string scene, Action prefs = null)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Again(scene, prefs);
	}

	/// <summary>A new run on the same PlayerPrefs, as after quitting the app.</summary>
	public static void Again (string scene, Action prefs = null)
	{
		Scenes.Register();
		HTC_LevelControl.currentState = 0;
		Pause.p = false;
		prefs?.Invoke();
		Engine.Load(scene);
		Frames(1);
	}

	public static void Frames (int n)
	{
		Engine.Step(n);
		Assert.DoesNotContain(Engine.events, e => e.StartsWith("exception"));
	}

	/// <summary>The device tilted forward or back (y) from now on, for the frames given.</summary>
	public static void Tilt (float y, int frames)
	{
		Engine.acceleration = new Vector3(0, y, 0);
		Frames(frames);
	}

	public static void Tap (string name)
	{
		Assert.True(Engine.Tap(name), name + " is not on screen");
		Frames(0);
	}

	public static void Hold (string name, int frames)
	{
		Assert.True(Engine.Hold(name, frames), name + " is not on screen");
		Frames(0);
	}

	public static bool Shows (string name)
	{
		return Engine.drawn.Any(d => d.name == name);
	}

	public static int Count (string name)
	{
		return Engine.drawn.Count(d => d.name == name);
	}

	public static string Scene
	{
		get { return Application.loadedLevelName; }
	}
}
