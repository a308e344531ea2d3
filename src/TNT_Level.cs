/*
 * Spawns scattered TNT barrels for level 1. External calls set the scale through scaleExp and the
 * starting barrel count through tntSizeStart. Each resetTNT clears objects tagged tnt_Destroy and
 * raises the barrel count by one. When the static TNTMode flag is on, it then places that many
 * barrels around this object.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TNT_Level : MonoBehaviour
{
public GameObject tnt;
private int totalBarrels ;

public GameObject pointsCollect;
private float scaleTNT ;
public Transform islandParent;

	/// <summary>
	/// A default scale of 1 gives a spawn radius of 26.2 and a barrel scale of 13.73725 until
	/// scaleExp changes it.
	/// </summary>
	public TNT_Level (){
		scaleTNT = 1;
	}
	
	public virtual void  scaleExp (string thisScale){
		scaleTNT = UnityBuiltins.parseFloat(thisScale);
	}
	
	public virtual void  tntSizeStart (int startSize){
		totalBarrels = startSize;
	}
	
	public virtual void  resetTNT (){
		GameObject[] deleteTnts;
		
		if (PlayerPrefs.GetInt("selectedLevel") == 1)
		{
			GC.Collect();
			
			// Clamping before the increment caps the count at 13. A stored 12 or 40 gives 13
			// barrels, and a negative count gives 1.
			totalBarrels = Mathf.Clamp(totalBarrels, 0, 12);
			totalBarrels++;
			
			deleteTnts = GameObject.FindGameObjectsWithTag("tnt_Destroy");
			foreach (GameObject deleteTnt in deleteTnts)
				Destroy(deleteTnt);
			
			if (basketballThrow_TouchY.TNTMode)
			{

					for (int i = 0; i < totalBarrels; i++)

					{
						// Only the x and z of the sphere sample are used, so barrels land in a
						// disc of radius 26.2 × scaleTNT at the island's height.
						Vector3 randomTNT = UnityEngine.Random.insideUnitSphere * 26.2f * scaleTNT;
						Vector3 tntPos = new Vector3(transform.position.x + randomTNT.x, islandParent.position.y, transform.position.z + randomTNT.z);
						GameObject tntSpawn = Instantiate(tnt, tntPos, Quaternion.identity);
						
						tntSpawn.transform.localScale = new Vector3(scaleTNT * 13.73725f, scaleTNT * 13.73725f, scaleTNT * 13.73725f);
						tntSpawn.name = "tnt";
					
					}
				
			}
		}
		
	}
	
	public virtual void  DestroyTNT (){
		GameObject[] deleteTnts = GameObject.FindGameObjectsWithTag("tnt_Destroy");
		foreach (GameObject deleteTnt in deleteTnts)
			Destroy(deleteTnt);
		
	}

	public virtual void  Main (){
	}
}
