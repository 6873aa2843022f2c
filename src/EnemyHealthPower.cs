/*
 * Shortens the x scale by scaleValue on each DecreaseValue call, with no lower limit.
 */
using UnityEngine;

public class EnemyHealthPower : MonoBehaviour {
	public float scaleValue = 0.23f;
	void Start () {
	
	}
	
	void Update () {
	
	}
	public void DecreaseValue()
	{
		transform.localScale = transform.localScale - new Vector3(scaleValue,0,0);
	}
}
