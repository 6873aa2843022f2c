/*
 * Keeps an enemy's hit points and casts a ray toward the player every frame. When hp falls below
 * zero, ApplyDamage reports the kill to GameManager, spawns EnemyDead in place and destroys this
 * object.
 */
using UnityEngine;

public class EnemyDie : MonoBehaviour {

	public GameObject EnemyDead ;
	public int Enemy_hp ;
	public static bool is_raycst = false;

	void Start () {
	
	}
	
	void Update () {
		PlayerRayCast();
	}

	void ApplyDamage(int damage)
	{
		Enemy_hp = Enemy_hp-damage ;
		// The test is below zero, not at zero. With 10 hp, a 10-point hit leaves 0 and the enemy
		// lives.
		if(Enemy_hp < 0)
		{
			GameObject.Find("GameManager").SendMessage("EnemyCount",1);
			Instantiate(EnemyDead , transform.position , transform.rotation);
			Destroy(gameObject);
		}
	}
	public void PlayerRayCast()
	{
		RaycastHit hit ;
		Vector3 direction = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
		// The ray starts 1 unit above the pivot.
		Vector3 enemyFireFrom = new Vector3 (transform.position.x,transform.position.y+ 1,transform.position.z);
		if (Physics.Raycast (enemyFireFrom, direction, out hit, 1000)) {
			Debug.DrawRay(enemyFireFrom, direction);
			// Sends one damage message per frame while both conditions hold.
			if((hit.collider.tag == "PlayerSoldier") && (is_raycst == true))
			{
				GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth",1);
			}
		}
	}
}
