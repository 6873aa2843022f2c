/*
 * Calls Destroy on its GameObject with a 3-second delay every frame.
 */
using UnityEngine;
public class Destroyscript : MonoBehaviour {
	void Start () {
	
	}
	void Update () {
		Destroy(gameObject,3f);
	}
}
