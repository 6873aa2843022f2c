/*
 * Drives single scripts on objects made directly, with time stepped by Host.Frame and Host.Run,
 * and checks what the scripts show, hide or remove.
 */
using UnityEngine;
using Xunit;

// The host, the prefs and time are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Calls that the rest of the game makes, on objects built with the stand-in.
public class ScriptTests
{
	public ScriptTests()
	{
		// Boots one scene whose builder makes nothing, so each test holds only the objects it
		// creates.
		Host.Boot(scene => { }, "Test");
	}

	static GameObject Hidden(string name)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	[Fact]
	public void WavesShowOneAfterAnotherAndStopAfterTheLast()
	{
		var waves = new[] { Hidden("Wave0"), Hidden("Wave1") };
		var manager = new GameObject("Waves").AddComponent<WaveManager>();
		manager.Waves = waves;
		// The first frame wakes and starts the manager, which shows wave 0.
		Host.Frame();
		Assert.True(waves[0].activeSelf);
		manager.nextWave();
		// After nextWave no wave shows at 3.9 s, and the next shows by 4.1 s; after the last wave
		// none shows.
		Host.Run(3.9f);
		Assert.False(waves[0].activeSelf || waves[1].activeSelf);
		Host.Run(0.2f);
		Assert.True(waves[1].activeSelf);
		manager.nextWave();
		Host.Run(5);
		Assert.False(waves[0].activeSelf || waves[1].activeSelf);
	}

	[Fact]
	public void TimedRemovalComesAfterItsSeconds()
	{
		var timed = new GameObject("Timed");
		timed.AddComponent<DestroyInSeconds>().second = 2;
		var body = new GameObject("Body");
		body.AddComponent<Destroyscript>();
		// DestroyInSeconds of 2 removes its object between 1.9 and 2.1 s, while Destroyscript's
		// object goes between 2.1 and 3.1 s.
		Host.Run(1.9f);
		Assert.True(timed);
		Host.Run(0.2f);
		Assert.False(timed);
		Assert.True(body);
		Host.Run(1);
		Assert.False(body);
	}

	[Fact]
	public void HealthBarNarrowsOnXOnly()
	{
		var bar = new GameObject("Bar").AddComponent<EnemyHealthPower>();
		bar.transform.localScale = new Vector3(1, 0.2f, 1);
		bar.DecreaseValue();
		bar.DecreaseValue();
		// Two decreases take scaleValue off x twice and leave y and z as set.
		Assert.Equal(1 - 2 * bar.scaleValue, bar.transform.localScale.x, 5);
		Assert.Equal(0.2f, bar.transform.localScale.y);
		Assert.Equal(1, bar.transform.localScale.z);
	}

	[Fact]
	public void HudHidesAndShowsTheJoystick()
	{
		var hud = new GameObject("HUD").AddComponent<HudController>();
		hud.JoyStick = new GameObject("JoyStick");
		hud.hide_hund();
		// hide_hund hides the joystick so Find misses it, and show_hud brings it back.
		Assert.Null(GameObject.Find("JoyStick"));
		hud.show_hud();
		Assert.NotNull(GameObject.Find("JoyStick"));
	}
}
