using UnityEngine;

public class HudController : MonoBehaviour {

	public GameObject JoyStick ;
	void Start () {
	
	}
	
	void Update () {
	
	}
	/// <summary>
	/// Both HUD methods are empty, so calling them has no effect.
	/// </summary>
	public void hide_hund()
	{
	}
	public void show_hud()
	{
	}
}
