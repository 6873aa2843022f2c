using UnityEngine;

public class HudController : MonoBehaviour {

	public GameObject JoyStick ;
	void Start () {
	
	}
	
	void Update () {
	
	}
	/// <summary>
	/// hide_hund hides the joystick, show_hud shows it again.
	/// </summary>
	public void hide_hund()
	{
		JoyStick.SetActive(false);
	}
	public void show_hud()
	{
		JoyStick.SetActive(true);
	}
}
