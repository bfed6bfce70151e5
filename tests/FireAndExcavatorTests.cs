/*
 * Runs the fire and excavator scenes through the Play helpers. The fire tests count frames to
 * check the fire's health, its bar's width and colour, and the emitter settings as the flames die
 * down. The excavator test taps the camera button and checks each eased move and where the camera
 * looks.
 */
using UnityEngine;
using Xunit;

public class FireAndExcavatorTests
{
	static Drawn Bar ()
	{
		return Engine.drawn.Find(d => d.name == "Rectangle 1 copy 18");
	}

	[Fact]
	public void WaterShrinksTheBarAndPutsTheFireOut ()
	{
		Play.Start("Fire");
		Play.Frames(10);
		Assert.Equal(9890, FireScript.fireHealth);
		Assert.True(Bar().color.g < 1);
		float full = Bar().rect.width;
		// About halfway to zero health, the bar should be near half its width.
		Play.Frames(500);
		Assert.InRange(Bar().rect.width, full * 0.45f, full * 0.55f);
		Play.Frames(490);
		Assert.Equal(0, FireScript.fireHealth);
		Assert.False(Engine.Find("OuterCore").particleEmitter.emit || Engine.Find("InnerCore").particleEmitter.emit);
		Assert.Equal(Vector3.zero, Engine.Find("Smoke").transform.localPosition);
		Assert.Contains("FireExtinguished", Engine.sounds);
	}

	[Fact]
	public void FlamesThinOnceBelowEachStep ()
	{
		Play.Start("Fire");
		ParticleEmitter outer = Engine.Find("OuterCore").particleEmitter;
		ParticleEmitter inner = Engine.Find("InnerCore").particleEmitter;
		Play.Frames(299);
		// The emission drops one step at a time at fixed frame counts, each change happening once
		// as health passes a threshold.
		Assert.Equal(80, outer.maxEmission);
		Play.Frames(100);
		Assert.Equal(40, outer.maxEmission);
		Assert.Equal(10, inner.minEmission);
		Play.Frames(200);
		Assert.Equal(26, outer.maxEmission, 3);
		Play.Frames(300);
		Assert.Equal(13, outer.maxEmission, 3);
		Assert.Equal(1, outer.maxSize, 3);
		Assert.Equal(0.5f, inner.maxSize, 3);
	}

	[Fact]
	public void ExcavatorCameraEasesToEachPointInTurnLookingAtTheMachine ()
	{
		Play.Start("Excavator");
		Transform cam = Engine.Find("ExcavCamera").transform;
		// The camera cycles from point 2 to 3 and back to 1; after 10 frames it is still moving,
		// after 200 more it has arrived.
		foreach(string point in new[] { "CamPoint2", "CamPoint3", "CamPoint1" })
		{
			Play.Tap("CAMERA@");
			Play.Frames(10);
			Assert.True(Vector3.Distance(cam.position, Engine.Find(point).transform.position) > 1);
			Play.Frames(200);
			Assert.True(Vector3.Distance(cam.position, Engine.Find(point).transform.position) < 0.01f);
			Assert.True(Vector3.Angle(cam.forward, Engine.Find("Excavator").transform.position - cam.position) < 0.5f);
		}
	}
}
