/*
 * Keeps one wave object active at a time. Start shows the first; nextWave hides the current one
 * and shows the next after 4 seconds.
 */
using UnityEngine;
using System.Collections;

public class WaveManager : MonoBehaviour {
	public GameObject[] Waves;
	int wav_number = 0;
	void Start () {
	
		Waves[wav_number].SetActive (true);
		
	}
	
	void Update () {
	
	}
	public  void nextWave()
	{
		
		Waves[wav_number].SetActive (false);
		
		StartCoroutine(NextWaveWait());
			
		
	}
	IEnumerator NextWaveWait()
	{
		yield return new WaitForSeconds(4);
		
		
		// With 3 waves the index goes 0→1→2 and then stays at 2, so nothing is shown after the
		// last wave. Two calls within 4 s advance two waves.
		if(wav_number < Waves.Length - 1)
		{
			wav_number++;
			Waves[wav_number].SetActive (true);
		}
	}
}
