/*
 * Keeps a few gulls in the scene. Each frame Update starts a spawn coroutine unless birdParent
 * already holds five or more children. The shared spawnTrigger flag makes every coroutine started
 * during a cooldown end at once, so at most one gull appears per cooldown.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SpawnBirds : MonoBehaviour
{
public GameObject gull;
public GameObject birdParent;
private bool spawnTrigger ;

	public virtual void  Start (){
	}
	
	
	public virtual void  Update (){
		if (birdParent.transform.childCount > 4)
			return;
		
		StartCoroutine(randomSpawnBird());
		
	}
	
	
	public virtual IEnumerator  randomSpawnBird (){
		
		if (!spawnTrigger)
		{
			spawnTrigger = true;
			
			// The spawn points are the children of this object, so it needs at least one child for
			// GetChild to find.
			int randomInt = UnityEngine.Random.Range(0, transform.childCount);
			GameObject gullSpawn =Instantiate(gull, transform.GetChild(randomInt).transform.position, Quaternion.Euler(0 , -90, 0));
			gullSpawn.transform.parent = birdParent.transform;
			
			// Integer Range excludes its upper bound, so the cooldown is a whole 4 to 7 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(4, 8));
			spawnTrigger = false;
			
		}
		
	}


	public virtual void  Main (){
	}
}
