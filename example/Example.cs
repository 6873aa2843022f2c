// The example: plays the Unity player's part on the stand-in. It builds each scene's objects in code
// when the host loads it, wired as the scripts expect, and reads a player's commands from standard
// input in place of the screen, the joystick and the gun (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Most of these statics are per-scene references: Build resets and refills them on every load,
/// because the host destroys the previous scene's objects.
/// </summary>
public static class Example
{
	/// <summary>
	/// These are the menu objects the status line lists when found active. In scene 0 the canvas
	/// itself is named MainMenu, so it is listed there.
	/// </summary>
	static readonly string[] menus = { "MainMenu", "PauseMenu", "GameOver", "LevelUp" };
	/// <summary>
	/// The buttons click accepts, indexed by the loaded scene's build index: scene 0 is the main
	/// menu, 1 is level selection, and 3 is the level scene, whose pause, game-over and level-up
	/// buttons share one list.
	/// </summary>
	static readonly string[][] buttons = { new[] { "Play", "Rate", "More" }, new[] { "0", "1", "2", "3", "4", "5", "back" }, null, new[] { "Pause", "Resume", "Retry", "Main", "Next", "Retrys" } };
	static UIController ui;
	static LevelComplete back;
	static GameManager manager;
	static GameObject player;
	static GameObject[] enemies;

	/// <summary>
	/// Prints the first status, then runs one command per input line until input ends.
	/// </summary>
	public static void Main()
	{
		Console.WriteLine(Start());
		for (string line; (line = Console.ReadLine()) != null; )
			Console.WriteLine(Run(line));
	}

	public static string Start()
	{
		// Scene build indexes follow this order, so loadedLevel 3 is Level1. Boot clears the prefs
		// and loads scene 0 through Build.
		Host.Boot(Build, "MainMenu", "LevelSelection", null, "Level1");
		return Status();
	}

	// One command, one frame, then the status line; an unknown one only says so.
	public static string Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The key is the first word plus the word count: "shoot Rifler 11" gives "shoot3". A
		// command with too few or too many words therefore falls through to unknown.
		var command = (w.Length > 0 ? w[0] : "") + w.Length;
		float a = 0, b = 0;
		int damage = 0;
		// Only a three-word command looks for a target, and only among standing enemies. A name
		// that matches none leaves it null, and shoot is rejected.
		var target = w.Length == 3 ? Standing().FirstOrDefault(e => e.name == w[1]) : null;
		// A button outside the current scene's list is reported unknown and runs no frame.
		if (command == "click2" && buttons[Application.loadedLevel].Contains(w[1]))
			Click(w[1]);
		else if (command == "music1")
		{
			// Flips the toggle and then calls UIController's handler for it; sound below is
			// handled the same way.
			ui.Tmusic.isOn = !ui.Tmusic.isOn;
			ui.ToggleMusic();
		}
		else if (command == "sound1")
		{
			ui.Sounds.isOn = !ui.Sounds.isOn;
			ui.ToggleSound();
		}
		else if (command == "wait2" && Number(w[1], out a))
			Host.Run(a);
		else if (command == "move3" && player && Number(w[1], out a) && Number(w[2], out b))
			player.transform.position = new Vector3(a, 0, b);
		else if (command == "shoot3" && target && int.TryParse(w[2], out damage))
			target.SendMessage("ApplyDamage", damage);
		else
			return "unknown command or button: " + line;
		// Every accepted command runs this extra frame, wait included. "wait 1" runs Host.Run's
		// round(1 / 0.02) = 50 frames and then this one, 1.02 s in all. move sets y to 0 and needs
		// the level scene's player; shoot sends ApplyDamage with an integer amount.
		Host.Frame();
		return Status();
	}

	static bool Number(string text, out float value)
	{
		// Uses the invariant culture, so "11.9" parses the same whatever the machine's locale.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static void Click(string name)
	{
		// back is listed only for scene 1, so the back field is always the LevelComplete that
		// Build put on that scene's canvas. In level selection a number button acts only while its
		// Button is interactable; a closed one is ignored, but the frame still runs.
		if (name == "back")
			back.BtnBack(name);
		else if (Application.loadedLevel != 1)
			ui.BtnControl(name);
		else if (GameObject.Find(name).GetComponent<Button>().interactable)
			GameObject.Find(name).GetComponent<LevelComplete>().BtnControl(int.Parse(name));
	}

	static string Status()
	{
		// Music is reported from whether the Musix source is playing, sound from the saved pref.
		var status = "[" + Host.Scenes[Application.loadedLevel] + "] menus=" + string.Join(",", menus.Where(m => GameObject.Find(m)))
			+ " time=" + Time.timeScale.ToString(CultureInfo.InvariantCulture) + " music=" + (ui.Musix.isPlaying ? "on" : "off")
			+ " sound=" + (PlayerPrefs.GetInt("sound") == 1 ? "on" : "off") + " Level=" + PlayerPrefs.GetInt("Level") + " Levelup=" + PlayerPrefs.GetInt("Levelup");
		// manager is set only when scene 3 is built, so player, hp and enemies appear only in the
		// level scene.
		if (manager)
			status += " player=" + (player.activeSelf ? "shown" : "hidden") + " hp=" + manager.playerHealth
				+ " enemies=" + string.Join(",", Standing().Select(e => e.name));
		return status;
	}

	static IEnumerable<GameObject> Standing()
	{
		// An enemy is standing while it is not destroyed and is active along with all its parents.
		// Those in a hidden level, or already killed, drop out.
		return enemies.Where(e => e && e.activeInHierarchy);
	}

	static GameObject Make(string name, GameObject parent, float x = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.parent = parent ? parent.transform : null;
		g.transform.position = new Vector3(x, 0, z);
		g.SetActive(active);
		return g;
	}

	static void Build(int scene)
	{
		// Cleared so that status and commands never reach the scene just destroyed. enemies is
		// emptied rather than nulled because Standing enumerates it.
		manager = null;
		player = null;
		enemies = new GameObject[0];
		// Every scene gets a UIController canvas with music and sound toggles and two audio
		// sources, all off as built.
		var canvas = Make(scene == 0 ? "MainMenu" : "Canvas", null);
		ui = canvas.AddComponent<UIController>();
		ui.Tmusic = Make("Music", canvas).AddComponent<Toggle>();
		ui.Sounds = Make("Sound", canvas).AddComponent<Toggle>();
		ui.Musix = Make("Musix", canvas).AddComponent<AudioSource>();
		ui.btnSound = Make("BtnSound", canvas).AddComponent<AudioSource>();
		if (scene == 1)
		{
			// For level selection, the canvas LevelComplete serves the back button. Six buttons
			// named "0" to "5" each carry their own LevelComplete, which Click finds by name.
			back = canvas.AddComponent<LevelComplete>();
			back.btnSound = ui.btnSound;
			for (var i = 0; i < 6; i++)
			{
				var button = Make(i.ToString(), canvas);
				button.AddComponent<Button>();
				button.AddComponent<LevelComplete>().btnSound = ui.btnSound;
			}
		}
		if (scene == 3)
			BuildLevels();
	}

	static void BuildLevels()
	{
		var gameManager = Make("GameManager", null);
		manager = gameManager.AddComponent<GameManager>();
		var start = gameManager.AddComponent<GameStart>();
		player = Make("Player", null);
		player.tag = "Player";
		var soldier = Make("Soldier", player);
		soldier.tag = "PlayerSoldier";
		soldier.AddComponent<CapsuleCollider>().radius = 1.5f;
		start.Player = manager.Player = player;
		start.playerJoyStick = Make("JoyStick", null);
		start.ShootButton = Make("ShootButton", null);
		// With 500 health, a single CalculatePlayerHealth of 500 brings it to 0.
		manager.playerHealth = 500;
		// Slot 0 is left null. The three menus start hidden, and Status lists each by name once it
		// is shown.
		manager.Menus = new[] { null, Make("PauseMenu", null, active: false), Make("GameOver", null, active: false), Make("LevelUp", null, active: false) };
		// Two per level, matching the Rifler and Terror each level gets, so killing both reaches
		// the count.
		manager.EnemyCounts = new[] { 2, 2, 2, 2, 2, 2 };
		manager.StartPoints = new Transform[6];
		start.Levels = new GameObject[6];
		start.myStartSceneCamera = new Camera[6];
		start.PlayerCarCamera = new GameObject[6];
		EnemyDie.is_raycst = true;
		// Host.Prefab takes the dead-enemy object out of the scene, so it only serves as a source
		// for Instantiate. Each copy carries DestroyInSeconds 5 and is removed 5 s after it
		// starts.
		var dead = Host.Prefab(Make("EnemyDead", null));
		dead.AddComponent<DestroyInSeconds>().second = 5;
		enemies = new GameObject[12];
		// Level i's start point is at x = i, so level 3 starts at x 3. Its enemies sit at x -5 and
		// 5 and are stored at 2i and 2i+1, so Standing covers all twelve.
		for (var i = 0; i < 6; i++)
		{
			var level = start.Levels[i] = Make("Level" + i, null, active: false);
			start.myStartSceneCamera[i] = Make("StartCamera" + i, null, active: false).AddComponent<Camera>();
			start.PlayerCarCamera[i] = Make("CarCamera" + i, null, active: false);
			manager.StartPoints[i] = Make("Start" + i, level, i).transform;
			enemies[2 * i] = Enemy("Rifler", level, -5, dead);
			enemies[2 * i + 1] = Enemy("Terror", level, 5, dead);
		}
	}

	// Stands at its first patrol point, 40 ahead of the level's start; the second is 10 further on.
	static GameObject Enemy(string name, GameObject level, float x, GameObject dead)
	{
		// The enemy and both points are children of the level, so they show and hide with it.
		var enemy = Make(name, level, x, 40);
		enemy.AddComponent<CapsuleCollider>();
		enemy.AddComponent<Animation>();
		var ai = enemy.AddComponent<CivilFighterAI>();
		ai.stop = 1;
		ai.Firing = Make("Firing", enemy);
		// Patrol and shooting points are the same two-element array.
		ai.Points = ai.ShootingPoints = new[] { Make("Point", level, x, 40), Make("Point", level, x, 50) };
		var die = enemy.AddComponent<EnemyDie>();
		die.EnemyDead = dead;
		// With 10 hit points, the tests need 11 damage in all to drop one; 10 leaves it standing.
		die.Enemy_hp = 10;
		return enemy;
	}
}
