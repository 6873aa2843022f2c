/*
 * Handles the music and sound settings and every named UI button. Awake syncs the toggles from
 * PlayerPrefs, only in scene 0, and starts or stops the music. ToggleMusic and ToggleSound store 1
 * or 0. BtnControl reads a button's name according to which menu object is present, checked in the
 * order MainMenu, PauseMenu, GameOver, LevelUp, so names like Retry or Main act per menu. Pause
 * opens its menu through GameManager and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIController : MonoBehaviour {
	public Toggle Tmusic ;
	public AudioSource Musix ;
	public Toggle Sounds;
	public AudioSource btnSound ;

	void Awake()
	{
		CheckSoundToggle();
		
	
		
		// An unset music value reads as 0, so music starts off until toggled on.
		if(PlayerPrefs.GetInt("music")==1)
		{
			if(Application.loadedLevel == 0)
			{
				Tmusic.isOn = true;
			}
			Musix.Play();
		}
		else
		{
			if(Application.loadedLevel == 0)
			{
			Tmusic.isOn = false;
			}
			Musix.Stop();
		}
	}
	void Start ()
	{
		// The pause-menu Retry reloads the scene with timeScale still 0. When this component is in
		// the reloaded scene, this restores normal speed.
		Time.timeScale = 1 ;
	}
	void CheckSoundToggle()
	{
		if(PlayerPrefs.GetInt("sound")==1)
		{
			if(Application.loadedLevel == 0)
			{
			Sounds.isOn = true;
			}
		}
		else
		{
			if(Application.loadedLevel == 0)
			{
			Sounds.isOn = false;
			}
		}
	}
	public void BtnControl(string btnName)
	{
		// If several menus are present, the first match in this chain wins.
		if(GameObject.Find("MainMenu"))
		{
			if(btnName == "Play")
			{
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				Application.LoadLevel("LevelSelection");
			}
			else if(btnName == "Rate")
			{
				
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.dalledex.crime.life.gang.war");
			}
			else if(btnName == "More")
			{
				
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				
				Application.OpenURL("https://play.google.com/store/apps/developer?id=VelbeNo");
			}
			
		}
		else if(GameObject.Find("PauseMenu"))
		{
			if(btnName == "Resume")
			{
				
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				// Closes the menu with the same argument Pause uses to open it, then unfreezes
				// time.
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Time.timeScale = 1;
			}
			else if(btnName == "Retry")
			{
				
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(Application.loadedLevel);
			}
			else if(btnName == "Main")
			{
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				Time.timeScale = 1;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(0);
			}
			
		}
		else if(GameObject.Find("GameOver"))
		{
			if(btnName == "Retry")
			{
				
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(Application.loadedLevel);
			}
			else if(btnName == "Main")
			{
				
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				Application.LoadLevel("MainMenu");
			}
			
			
		}
		else if(GameObject.Find("LevelUp"))
		{

			Debug.Log("Level complete");
			if(btnName == "Next")
			{
			 // Next after the last level, 5, returns to the main menu instead of advancing.
			 if(PlayerPrefs.GetInt("Levelup") == 5)
			 {
			     Application.LoadLevel(0);
			 }
              else
			 { GameObject.Find("GameManager").SendMessage("UnLoadMenu",3);
			  // With Levelup 2 this stores 3 before Level1 loads, so GameStart.Awake there opens
			  // level 3. This path plays no click sound.
			  PlayerPrefs.SetInt("Levelup",PlayerPrefs.GetInt("Levelup")+1);

              Application.LoadLevel("Level1");
			 }
			}
			else if(btnName == "Main")
			{
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				Debug.Log("main button press");
				Application.LoadLevel("MainMenu");
			}
			else if(btnName == "Retrys")
			{
				if(PlayerPrefs.GetInt("sound") == 1)
				{
					btnSound.Play();
				}
				Time.timeScale = 1;
				GameObject.Find("GameManager").SendMessage("UnLoadMenu",1);
				Application.LoadLevelAsync(Application.loadedLevel);
			}
			
		}
		else
		{

			if(PlayerPrefs.GetInt("sound") == 1)
			{
				btnSound.Play();
			}

			if(btnName == "Pause")
			{
				if(GameObject.Find("PauseMenu")||GameObject.Find("LevelUp")||GameObject.Find("GameOver"))
				{
					return ;
				}
				new GameObject("HeyAP").AddComponent<HeyzapAdding>();
				GameObject.Find("GameManager").SendMessage("LoadMenu",1);
				// A timeScale of 0 freezes Time.deltaTime movement and WaitForSeconds coroutines
				// until a button sets it back to 1.
				Time.timeScale = 0 ;
			}
		}
	}
	public void ToggleMusic()
	{
		if(Tmusic.isOn)
		{
			PlayerPrefs.SetInt("music",1);

				Musix.Play();

		}
		else
		{
			PlayerPrefs.SetInt("music",0);
				Musix.Pause();

		}
	}
	/// <summary>
	/// Only stores the choice. Every button reads "sound" again on each click.
	/// </summary>
	public void ToggleSound()
	{
		if(Sounds.isOn)
		{
			PlayerPrefs.SetInt("sound",1);
		
		}
		else
		{
			PlayerPrefs.SetInt("sound",0);

		}
	}
}
