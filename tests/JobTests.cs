/*
 * Plays the example's scenes through Example.Run as a player's commands would, then checks the
 * status line, the saved prefs and the objects the scripts show or hide. Every command also runs
 * one frame, so the waits in these tests include those extra 0.02 s frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What the player does, played through the example's own scenes and commands.
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each one boots afresh into the main menu with
	/// no prefs saved.
	/// </summary>
	public JobTests()
	{
		Example.Start();
	}

	/// <summary>
	/// Runs the commands in order and returns only the last status line.
	/// </summary>
	static string Play(params string[] commands)
	{
		var status = "";
		foreach (var command in commands)
			status = Example.Run(command);
		return status;
	}

	/// <summary>
	/// Tells whether a level-selection button, named by its number, is open.
	/// </summary>
	static bool Open(string button)
	{
		return GameObject.Find(button).GetComponent<Button>().interactable;
	}

	static string Win()
	{
		// 11 damage each drops both enemies of the current level, meeting EnemyCounts' 2 kills.
		return Play("shoot Rifler 11", "shoot Terror 11");
	}

	[Fact]
	public void MainMenuOpensFromTheSavedSettingsAndLeadsOn()
	{
		var output = new StringWriter();
		// Host.Log writes through Console, so redirecting it captures the OpenURL lines that Rate
		// and More log.
		Console.SetOut(output);
		Assert.StartsWith("[MainMenu] menus=MainMenu time=1 music=off sound=off", Play("click Rate", "click More"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer", output.ToString());
		Assert.StartsWith("[LevelSelection]", Play("music", "sound", "click Play"));
		// Build makes these toggles anew and off, so finding them on shows the saved settings were
		// applied when the menu started.
		Assert.StartsWith("[MainMenu] menus=MainMenu time=1 music=on sound=on", Play("click back"));
		Assert.True(GameObject.Find("Music").GetComponent<Toggle>().isOn && GameObject.Find("Sound").GetComponent<Toggle>().isOn);
	}

	[Fact]
	public void TogglesSaveTheSettingsAndTheClickSoundFollowsSound()
	{
		var click = GameObject.Find("BtnSound").GetComponent<AudioSource>();
		Assert.Contains("music=on", Play("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Contains("music=off", Play("music"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		// With sound off the click sound stays silent; after sound is turned on, the same click
		// plays it.
		Play("click Rate");
		Assert.False(click.isPlaying);
		Play("sound", "click Rate");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(click.isPlaying);
	}

	[Fact]
	public void LevelSelectionOpensOnlyTheLevelsBelowTheSavedLevel()
	{
		Play("click Play");
		Assert.True(Open("0"));
		// With Level 0, only button 0 is open, and clicking the closed button 1 keeps the scene.
		Assert.False(Open("1"));
		Assert.StartsWith("[LevelSelection]", Play("click 1"));
		Assert.StartsWith("[MainMenu]", Play("click back"));
		PlayerPrefs.SetInt("Level", 3);
		Play("click Play");
		Assert.True(Open("2"));
		Assert.False(Open("3"));
		// Level 3 opens buttons 0 to 2, and playing 2 saves Levelup 2 before loading Level1.
		Assert.StartsWith("[Level1] menus= time=1 music=off sound=off Level=3 Levelup=2", Play("click 2"));
	}

	[Fact]
	public void LevelOpensOnTheIntroThenShowsThePlayerAtItsStart()
	{
		PlayerPrefs.SetInt("Level", 6);
		// The scene loads at the end of the click's frame. wait 11.9 then runs 595 + 1 frames,
		// 11.92 s, with the player still hidden. wait 0.2 adds 11 more frames, reaching 12.14 s,
		// by which time the start camera is gone.
		Assert.Contains("player=hidden", Play("click Play", "click 3", "wait 11.9"));
		Assert.True(GameObject.Find("Level3") && GameObject.Find("StartCamera3"));
		Assert.Null(GameObject.Find("JoyStick"));
		Assert.Contains("player=shown", Play("wait 0.2"));
		Assert.Null(GameObject.Find("StartCamera3"));
		Assert.True(GameObject.Find("JoyStick") && GameObject.Find("ShootButton"));
		// Level 3's start point was built at x 3.
		Assert.Equal(3, GameObject.Find("Player").transform.position.x);
		// Between 10 and 30 from the enemies the flag keeps what GameStart set, 1 s after the intro.
		Play("move 0 25", "wait 0.7");
		Assert.False(CivilFighterAI.inPlayerInRange);
		Play("wait 0.3");
		Assert.True(CivilFighterAI.inPlayerInRange);
		PlayerPrefs.SetInt("Levelup", 4);
		// Switching to level 4 hides the player again and swaps level 3's objects for level 4's.
		GameObject.Find("GameManager").GetComponent<GameStart>().ChangeLevel(4);
		Assert.Contains("player=hidden", Play("wait 1"));
		Assert.True(!GameObject.Find("Level3") && GameObject.Find("Level4") && GameObject.Find("StartCamera4"));
	}

	[Fact]
	public void EnemyPatrolsThenRunsAndFiresAtEachPointUntilThePlayerLeaves()
	{
		Play("click Play", "click 0", "wait 16");
		var rifler = GameObject.Find("Rifler");
		var ai = rifler.GetComponent<CivilFighterAI>();
		// At 16 s, past the intro, the Rifler still stands at its first point, z 40.
		Assert.Equal(40, rifler.transform.position.z, 2);
		Play("wait 3");
		Assert.InRange(rifler.transform.position.z, 41, 43);
		Play("wait 4");
		// It walks toward z 50, then is found stopped near 49 and idling.
		Assert.InRange(rifler.transform.position.z, 48.9f, 49.1f);
		Assert.Equal("Idle", rifler.animation.clip.name);
		// Placing the player between its points makes it fire. After 8 s its Firing object is off
		// and its collider is 1 high; then it fires again.
		Play("move -5 45", "wait 2");
		Assert.True(ai.Firing.activeSelf);
		Play("wait 8");
		Assert.False(ai.Firing.activeSelf);
		Assert.Equal(1, rifler.GetComponent<CapsuleCollider>().height);
		Play("wait 2");
		Assert.True(ai.Firing.activeSelf);
		Play("wait 4");
		Assert.False(ai.Firing.activeSelf);
		// With the player far behind, the flag goes off and the Rifler walks on at about 2 per
		// second.
		Play("move 0 -100");
		var z = rifler.transform.position.z;
		Play("wait 1");
		Assert.False(CivilFighterAI.inPlayerInRange);
		Assert.InRange(rifler.transform.position.z - z, 1.8f, 2.2f);
	}

	[Fact]
	public void AFarEnemyLeavesTheNearEnemysAttackAlone()
	{
		Play("click Play", "click 0", "wait 16");
		// inPlayerInRange is one static for all enemies. This checks that the Terror, moved far
		// away, does not clear what the Rifler's attack set.
		GameObject.Find("Terror").transform.position = new Vector3(5, 0, 200);
		Play("move -5 45", "wait 11");
		Assert.True(CivilFighterAI.inPlayerInRange);
		Assert.Equal(1, GameObject.Find("Rifler").GetComponent<CapsuleCollider>().height);
	}

	[Fact]
	public void EnemyFireCostsHealthUntilGameOver()
	{
		Play("click Play", "click 0", "wait 15.5");
		var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		var hp = manager.playerHealth;
		// By 15.5 s the enemies have already cut the 500 health, but not below 400.
		Assert.InRange(hp, 400, 499);
		EnemyDie.is_raycst = false;
		Play("wait 1");
		EnemyDie.is_raycst = true;
		// With EnemyDie.is_raycst off for 1 s, health holds; once it is back on, GameOver shows
		// within 5 s.
		Assert.Equal(hp, manager.playerHealth);
		Assert.Contains("menus=GameOver", Play("wait 5"));
	}

	[Fact]
	public void KillingEveryEnemyShowsLevelUpAndOpensTheNextLevel()
	{
		Assert.Contains("enemies=Rifler,Terror", Play("click Play", "click 0", "shoot Rifler 10"));
		var at = GameObject.Find("Rifler").transform.position;
		// 10 damage leaves the Rifler up and one more drops it. This is still during the intro, so
		// the player is hidden. Its EnemyDead copy appears where it stood.
		Assert.Contains("menus= time=1 music=off sound=off Level=0 Levelup=0 player=hidden hp=500 enemies=Terror", Play("shoot Rifler 1"));
		Assert.Equal(at.x, GameObject.Find("EnemyDead(Clone)").transform.position.x);
		// Both kills of level 0 show LevelUp and save Level 0 + 2 = 2, which opens button 1 on the
		// next visit.
		Assert.Contains("menus=LevelUp time=1 music=off sound=off Level=2", Play("shoot Terror 11"));
		Play("click Main", "click Play");
		Assert.True(Open("1"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndLeadsToRetryOrMain()
	{
		Play("click Play", "click 0", "wait 5");
		// Pause sets timeScale 0, so frames add no time. The 20 s wait leaves the intro where it
		// was, and after Resume the player shows within 10.5 s.
		Assert.Contains("menus=PauseMenu time=0", Play("click Pause"));
		Assert.NotNull(GameObject.Find("HeyAP"));
		Assert.Contains("player=hidden", Play("wait 20"));
		Assert.Contains("menus= time=1", Play("click Resume"));
		Assert.Contains("player=shown", Play("wait 10.5"));
		// Retry reloads Level1 from its intro, and Main goes back to the main menu.
		Assert.Contains("[Level1] menus= time=1 music=off sound=off Level=0 Levelup=0 player=hidden", Play("click Pause", "click Retry"));
		Assert.StartsWith("[MainMenu] menus=MainMenu time=1", Play("click Pause", "click Main"));
	}

	[Fact]
	public void GameOverMenuRetriesOrGoesToTheMainMenu()
	{
		Play("click Play", "click 0");
		// One hit of 500 takes the 500 health to 0, which opens GameOver.
		GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 500);
		Assert.Contains("menus=GameOver", Play("wait 0.1"));
		// Retry reloads the level with health back at 500.
		Assert.Contains("menus= time=1 music=off sound=off Level=0 Levelup=0 player=hidden hp=500", Play("click Retry"));
		GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", 500);
		Assert.StartsWith("[MainMenu]", Play("click Main"));
	}

	[Fact]
	public void LevelUpMenuPlaysOnUntilTheLastLevel()
	{
		PlayerPrefs.SetInt("Level", 6);
		Play("click Play", "click 3");
		// Winning level 3 shows LevelUp but keeps Level 6, since 6 is not below 3 + 2. Pause over
		// it changes neither the menu nor time.
		Assert.Contains("menus=LevelUp time=1 music=off sound=off Level=6 Levelup=3", Win());
		Assert.Contains("menus=LevelUp time=1", Play("click Pause"));
		// Retrys replays level 3 with both enemies back.
		Assert.Contains("menus= time=1 music=off sound=off Level=6 Levelup=3 player=hidden hp=500 enemies=Rifler,Terror", Play("click Retrys"));
		Win();
		// Next moves to level 4 within the same scene.
		Assert.Contains("menus= time=1 music=off sound=off Level=6 Levelup=4", Play("click Next"));
		Assert.NotNull(GameObject.Find("Level4"));
		Win();
		Assert.StartsWith("[MainMenu]", Play("click Main"));
		Play("click Play", "click 5");
		Win();
		// After the last level, 5, Next goes to the main menu, and Level becomes 5 + 2 = 7.
		Assert.StartsWith("[MainMenu] menus=MainMenu time=1 music=off sound=off Level=7 Levelup=5", Play("click Next"));
	}
}
