/*
 * Calls Destroy on its own GameObject with a delay of `second` seconds, once every frame.
 */
using UnityEngine;

public class DestroyInSeconds : MonoBehaviour {
	public int second;
	void Start () {
	
	}
	
	void Update () {
	
		Destroy(gameObject,second);
	}
}
