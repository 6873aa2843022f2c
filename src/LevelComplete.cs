/*
 * Backs the level-select buttons. Each button's name is parsed as its level number, and the button
 * is enabled only below the saved "Level" value. BtnControl stores the chosen level as Levelup and
 * loads scene 3.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelComplete : MonoBehaviour {
	public int num;
	public AudioSource btnSound ;
	Button myButton;
	// Use this for initialization
	void Awake()
	{
		if(gameObject.GetComponent<Button>()){
			myButton = GetComponent<Button>();
			// The button's name must be integer text, or int.Parse throws.
			num = int.Parse(myButton.name);
			}
	}
	void Start () {
		if(myButton)
		{
			
			// With Level 3, buttons "0" to "2" are enabled. An unset Level defaults to 1, which
			// leaves only "0".
			if(num < PlayerPrefs.GetInt("Level", 1))
			{
				myButton.interactable = true ;
			}
			else
			{
				myButton.interactable = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void BtnControl(int level)
	{
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			btnSound.Play();
		}
		Application.LoadLevel(3);
		PlayerPrefs.SetInt("Levelup",level);
	}
	public void BtnBack(string  btnback)
	{
		
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			btnSound.Play();
		}
		// Any argument other than "back" only plays the sound.
		if(btnback == "back")
		{
			Application.LoadLevel(0);
		}
		
	}
}
