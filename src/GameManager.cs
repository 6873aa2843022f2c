using UnityEngine;

/// <summary>
/// Receives what the other scripts send to the "GameManager" object: the player's start, the menus,
/// the player's health and the kills, each level's values indexed by the saved Levelup.
/// </summary>
public class GameManager : MonoBehaviour {
	public GameObject Player;
	public Transform[] StartPoints;
	// 1 PauseMenu, 2 GameOver, 3 LevelUp
	public GameObject[] Menus;
	public int playerHealth = 100;
	public int[] EnemyCounts;
	int kills;

	public void playerPosition()
	{
		Player.transform.position = StartPoints[PlayerPrefs.GetInt("Levelup")].position;
	}
	public void LoadMenu(int menu)
	{
		Menus[menu].SetActive(true);
	}
	public void UnLoadMenu(int menu)
	{
		Menus[menu].SetActive(false);
	}
	public void CalculatePlayerHealth(int damage)
	{
		playerHealth = playerHealth - damage;
		if(playerHealth <= 0)
		{
			LoadMenu(2);
		}
	}
	public void EnemyCount(int count)
	{
		kills = kills + count;
		int levelup = PlayerPrefs.GetInt("Levelup");
		if(kills == EnemyCounts[levelup])
		{
			LoadMenu(3);
			// Winning level N opens button N+1 (LevelComplete opens buttons below Level).
			if(PlayerPrefs.GetInt("Level") < levelup + 2)
			{
				PlayerPrefs.SetInt("Level", levelup + 2);
			}
		}
	}
}
