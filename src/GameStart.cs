/*
 * Starts the level stored as Levelup in PlayerPrefs. Awake activates that level object and hides
 * the player, joystick and shoot button. GetReady then shows that level's intro camera, waits a
 * level-specific time, and hands over control. It writes CivilFighterAI.inPlayerInRange directly:
 * false during the intro, then true, immediately for levels 0–2 and after a PlayerRange delay of
 * 1–3 s for levels 3–5. ChangeLevel swaps level objects and runs GetReady again.
 */
using UnityEngine;
using System.Collections;

public class GameStart : MonoBehaviour {
	public Camera[] myStartSceneCamera ;
	public GameObject[] PlayerCarCamera;
	public GameObject[] MyPlayerCar;

	public GameObject[] Levels;
	public GameObject playerJoyStick;
	public GameObject Player;
	public GameObject ShootButton;

	void Awake()
	{
		// An unset Levelup reads as 0. The same index selects from Levels, myStartSceneCamera and
		// PlayerCarCamera, so each array must be that long.
		Levels[PlayerPrefs.GetInt("Levelup")].SetActive(true);
		Player.SetActive(false);
		playerJoyStick.SetActive(false);
		ShootButton.SetActive(false);

	}
	void Start ()
	{
		StartCoroutine(GetReady());
	}
	
	IEnumerator  GetReady()
	{
		Player.SetActive(false);
		playerJoyStick.SetActive(false);
		CivilFighterAI.inPlayerInRange = false;
		ShootButton.SetActive(false);
		myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(true);
		PlayerCarCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);

		// Level 0 waits before sending playerPosition. Levels 1–5 send it first and then wait. For
		// any Levelup outside 0–5 no branch runs, and the player stays hidden.
		if(PlayerPrefs.GetInt("Levelup")== 0)
		{
			yield return new WaitForSeconds(15f);
			GameObject.Find("GameManager").SendMessage("playerPosition");
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			CivilFighterAI.inPlayerInRange = true;


		}
		else if(PlayerPrefs.GetInt("Levelup") == 1)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(10f);
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			CivilFighterAI.inPlayerInRange = true;
		}
		else if(PlayerPrefs.GetInt("Levelup") == 2)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(10f);
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
			CivilFighterAI.inPlayerInRange = true;
		}
		else if(PlayerPrefs.GetInt("Levelup") == 3)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(12f);
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);

			// Levels 3, 4 and 5 delay range mode by 1, 2 and 3 seconds. For level 4 that is 16 s +
			// 2 s = 18 s after GetReady starts.
			StartCoroutine(PlayerRange(1));
		}

		else if(PlayerPrefs.GetInt("Levelup") == 4)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(16f);
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
		
			StartCoroutine(PlayerRange(2));
		}
		else if(PlayerPrefs.GetInt("Levelup") == 5)
		{
			GameObject.Find("GameManager").SendMessage("playerPosition");
			yield return new WaitForSeconds(6f);
			Player.SetActive(true);
			playerJoyStick.SetActive(true);
			ShootButton.SetActive(true);
			myStartSceneCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
		
			StartCoroutine(PlayerRange(3));
		}
	}

	/// <summary>
	/// Waits 12 s, hides the car camera and enables the player and joystick. Unlike GetReady, it
	/// leaves ShootButton hidden.
	/// </summary>
	IEnumerator PlayerCarAnimation()
	{
		yield return new WaitForSeconds(12f);
		PlayerCarCamera[PlayerPrefs.GetInt("Levelup")].gameObject.SetActive(false);
		Player.SetActive(true);
		playerJoyStick.SetActive(true);
		GameObject.Find("GameManager").SendMessage("playerPosition");
	}
	void Update () {
	
	}
	/// <summary>
	/// level must be at least 1. GetReady reads Levelup from PlayerPrefs, not this argument, so
	/// cameras follow the saved value.
	/// </summary>
	public void ChangeLevel(int  level)
	{
		Levels[level-1].SetActive(false);
		Levels[level].SetActive(true);
		GameObject.Find("GameManager").SendMessage("playerPosition");
		StartCoroutine(GetReady());
	}
	IEnumerator  PlayerRange(int seconds)
	{
		yield return new WaitForSeconds(seconds);
		CivilFighterAI.inPlayerInRange = true;
	}
}
