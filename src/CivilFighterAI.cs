/*
 * Drives an enemy that patrols a loop of waypoints and, once the player is in range, runs between
 * the same points and stops at each to fire. Each frame Update measures the distance to the
 * current target and to the player, updates the static inPlayerInRange flag, and then either runs
 * or walks. On arrival it starts a coroutine: ShootingWait when running, WalkWait when walking.
 * Those coroutines clear and later restore is_run, is_walk and isToBeStopped, which gate what
 * later Update frames do. Because inPlayerInRange is static, all instances and GameStart read and
 * write one shared value.
 */
using UnityEngine;
using System.Collections;

public  class CivilFighterAI : MonoBehaviour
{

    	
	/// <summary>
	/// Turned on only while ShootingWait is in a firing phase, and off at start and whenever a
	/// sequence ends or breaks off.
	/// </summary>
	public GameObject Firing;
    private float next;
    Transform targetobj;
	
    public float moveSpeed;

	public int rotationSpeed = 120;
	
    public float stop;

	public float range = 100f;
	public float range2 = 100f;
	
    public GameObject firing_point2;
	public Transform myTransform;
	/// <summary>
	/// Waypoint loop. Both index (walking) and shootIndex (running) select from this array.
	/// </summary>
	public GameObject[] Points ;
	public GameObject currentPoint ;
	int index ;
	public GameObject[] ShootingPoints;
	/// <summary>
	/// Player distance below which range mode is entered. PlayerInRangeDistance replaces it.
	/// </summary>
	public float enemyStopingDistance = 10f;
	float playerDistance;
	public bool isFound ;
	public int tempIndex ;
    int counter;
	float distance;
	public bool is_dead;
	public bool is_run;
	public bool is_walk;
	int shootIndex ;
	/// <summary>
	/// Shared by every enemy. GameStart forces it false during the level intro and true afterwards.
	/// </summary>
	public static bool inPlayerInRange = false;
	/// <summary>
	/// While true, Update turns the enemy toward the player each frame. ShootingWait sets it for
	/// the firing sequence.
	/// </summary>
	bool isToBeStopped;



    void Start(){
		is_run = true;
		is_dead = false;
		is_walk = true;
		Firing.SetActive(false);
        myTransform = this.gameObject.transform;
        moveSpeed = 1f;
        counter = 1;
		// index starts at 0, so the first target is Points[0]. An empty Points array throws here.
		currentPoint = Points[index];
		targetobj = currentPoint.transform;
		
		
		// Only objects named exactly "Rifler" or "Terror" get a start animation. Other names keep
		// whatever clip is already set.
		if(gameObject.name == "Rifler")
		{
			animation.clip = animation["Reload_squat"].clip;
			animation.CrossFade("Reload_squat", 0.1f, PlayMode.StopAll);
		}
		else if(gameObject.name == "Terror")
		{
			// Same height ShootingWait restores after the crouch phase.
			gameObject.GetComponent<CapsuleCollider>().height = 2.45f;
			
			animation.clip = animation["Walk_Rifle"].clip;
			animation.CrossFade("Walk_Rifle", 0.4f, PlayMode.StopAll);
		}
    }
	/// <summary>
	/// Changes only the threshold for entering range mode. Leaving still uses the fixed 30 units
	/// below.
	/// </summary>
	public void PlayerInRangeDistance(float range)
	{
		enemyStopingDistance = range;
	}
    void Update()
	{
		 // Distance to the current waypoint, used by the arrival checks in both modes.
		 distance = Vector3.Distance(myTransform.position, targetobj.position);
	
		 // Looks up the Player-tagged object every frame, so one must exist or this line throws.
		 Vector3 playerPosition = GameObject.FindWithTag("Player").transform.position;
		 playerDistance = Vector3.Distance(myTransform.position, playerPosition);
		 // Entering uses enemyStopingDistance but leaving needs every enemy more than 30 units away,
		 // so between the two the flag keeps its last value.
		 if(playerDistance < enemyStopingDistance && inPlayerInRange==false)
		 {
		 	inPlayerInRange = true;
		 }
		 else if(playerDistance > 30 && !System.Array.Exists(FindObjectsOfType<CivilFighterAI>(), e =>
		 	Vector3.Distance(e.transform.position, playerPosition) <= 30))
		 {
		 	inPlayerInRange = false;
		 }
		if(inPlayerInRange)
		{
			
		 	if(isToBeStopped)
		 	{
		 		// Slerp clamps t to 1, so with rotationSpeed 120 at 60 fps (120 × 0.0167 ≈ 2) the
		 		// turn completes in a single frame.
		 		myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (GameObject.FindGameObjectWithTag("Player").transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
		 	}
		 	// Cleared by ShootingWait, so the enemy holds still at a shooting point until the
		 	// sequence ends. The walking branch is skipped whenever inPlayerInRange is true,
		 	// whatever is_run holds.
		 	if(is_run)
		 	{

				Debug.Log("inPlayerInRange");
				moveSpeed = 5f;
				// Moves along the current facing before turning toward the target, so the path
				// curves in toward the waypoint.
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
				
		        myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				
				if(gameObject.name == "Rifler")
				{
			  		gameObject.animation.Play("Run");				    
				}
				else if(gameObject.name == "Terror")
				{
					animation.clip = animation["Run_Rifle"].clip;
					animation.CrossFade("Run_Rifle", 0.4f, PlayMode.StopAll);
				}
				
				if (distance < 1)
				{
					// shootIndex is bounded by ShootingPoints but indexes Points, so Points needs at
					// least as many entries as ShootingPoints.
					if(shootIndex < ShootingPoints.Length-1)
					{
						// StartCoroutine runs ShootingWait up to its first yield right away, so
						// is_run is already false before the next frame. With 3 ShootingPoints,
						// shootIndex goes 0→1→2→0.
						DelayShoot();
						shootIndex++;
						Debug.Log("p"+shootIndex);
						tempIndex = shootIndex;
						currentPoint = Points[shootIndex];
						targetobj = currentPoint.transform;
				        
						myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
					}
					else
					{
						DelayShoot();
						shootIndex = 0;
						Debug.Log("p"+shootIndex);
						tempIndex = shootIndex;
						currentPoint = Points[shootIndex];
						targetobj = currentPoint.transform;
				        
						myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
					}
				}	
		 	}
		}
        else if(is_walk)
        {
        	
			// Walking speed. Range mode sets 5 instead.
			moveSpeed = 2f;

			if(gameObject.name == "Terror")
			{
				animation.clip = animation["Walk_Rifle"].clip;
				animation.CrossFade("Walk_Rifle", 0.4f, PlayMode.StopAll);
			}
			   
   			// Between range and range2, inclusive, the enemy only turns. With both at 100 this
   			// band is exactly 100 units. Beyond range2 no branch runs and the enemy stands still.
   			if (distance <= range2 && distance >= range)
            {
                myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);

            }
	

            else if (distance <= range && distance > stop)
            {
                myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
            }
	
            else if (distance <= stop)
            {
				// With 4 points, index cycles 0,1,2,3,0. Delay clears is_walk at once, so the
				// enemy waits instead of re-arriving every frame.
				if(index < Points.Length-1)
				{
					Delay();
					index++;
					tempIndex = index;
					currentPoint = Points[index];
					targetobj = currentPoint.transform;
					myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				    
				}
				else
				{
					Delay();
					index = 0;
					tempIndex = index;
					currentPoint = Points[index];
					targetobj = currentPoint.transform;
					myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				} 	
			}
		}
     }
	
	/// <summary>
	/// Entry point Update uses to start the firing sequence.
	/// </summary>
	public void DelayShoot()
	{
		
		StartCoroutine(ShootingWait());
	
	}
	/// <summary>
	/// With the player in range for the whole sequence, the timeline is: fire 8 s, crouch and play
	/// "Check" 2 s, fire 4 s, then resume running, 14 s in total. Before each phase it re-checks
	/// inPlayerInRange. If the player has left, it turns firing off, restores the run and walk
	/// flags, and ends.
	/// </summary>
	IEnumerator ShootingWait()
	{
		is_run = false;
	
		if(inPlayerInRange)
		{
			Firing.SetActive(true);
			isToBeStopped = true;
			animation.clip = animation["Shot_Rifle"].clip;
			animation.CrossFade("Shot_Rifle", 0.4f, PlayMode.StopAll);
		}
		else
		{
			Debug.Log("Break");
			Firing.SetActive(false);
			is_run = true;
			isToBeStopped = false;
			is_walk = true;
			yield break;
		}
       yield return new WaitForSeconds(8);


       if(inPlayerInRange)
       		{
				Firing.SetActive(false);
				// The lower collider height matches the crouch; it is set back to 2.45 when firing
				// resumes or the player has left.
				gameObject.GetComponent<CapsuleCollider>().height = 1f;
				animation.clip = animation["Check"].clip;
				animation.CrossFade("Check", 0.4f, PlayMode.StopAll);
				
       		}
       else
       {
       	Debug.Log("Break");
       	Firing.SetActive(false);
       	is_run = true;
		isToBeStopped = false;
		is_walk = true;
       	yield break;
       }
       yield return new WaitForSeconds(2);

       if(inPlayerInRange)
       		{
       			Firing.SetActive(true);
				gameObject.GetComponent<CapsuleCollider>().height = 2.45f;
				animation.clip = animation["Shot_Rifle"].clip;
				animation.CrossFade("Shot_Rifle", 0.4f, PlayMode.StopAll);
				

       		}
       else
       {
       	Debug.Log("Break");
       	Firing.SetActive(false);
		gameObject.GetComponent<CapsuleCollider>().height = 2.45f;
       	is_run = true;
		isToBeStopped = false;
		is_walk = true;
       	yield break;
       }
       
        // After the final volley only is_run is restored. is_walk was left true by the earlier
        // paths.
        yield return new WaitForSeconds(4);
       		isToBeStopped = false;
       		Firing.SetActive(false);
       		is_run = true;
       
   
	}
	public void Delay()
	{
		
		StartCoroutine(WalkWait());
	
	}
	/// <summary>
	/// Idles for 3 seconds, then re-enables walking. is_walk is false the whole time, so Update
	/// skips the walking branch.
	/// </summary>
	IEnumerator WalkWait()
	{
		is_walk = false;
		animation.clip = animation["Idle"].clip;
		animation.CrossFade("Idle", 0.4f, PlayMode.StopAll);
		yield return new WaitForSeconds(3);
		is_walk = true;
	}

}
