/*
 * Plays impact, grunt, splash and goal sounds for a body as it meets the island, cups, water and
 * goal triggers, and asks the screenshot camera for pictures. Counters such as hits, hardHits,
 * waterhit, fghit and pongScreen let each effect fire only on its first occurrence, and this class
 * never resets them. Island contacts also start a four-second timer that sends doubleCheckEnd
 * unless stopresetGameDoubleCheck cancels it.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class bouncy : MonoBehaviour {
	
	/* OTHER VARIABLES */
	public AudioClip	punchClip;
	public GameObject	impact;
	public GameObject	waterImpact;
	public AudioClip	waterSound;
	public AudioClip	fgSound;
	private int			hits;
	private int			hardHits;
	private int			screams;
	private Rigidbody	mainRigid;
	private int			waterhit;
	private int			fghit;
	private int			pongScreen;
	
	
	/* SOUND EFFECTS VARIABLES */
	private float		lowPitchRange	=	0.75f; 
	private float		highPitchRange	=	1.5f; 
	private float		velToVol		=	0.2f; 
	private float		velocityClipSplit	=	10f; 
	private int			gruntCount		=	0;
	public AudioClip	crashSoft;
	public AudioClip	crashHard;
	public AudioClip	gruntSoft;
	public AudioClip	gruntHard;
	public	AudioClip	gruntMedium;
	public bool			isResetNeeded;
	
	
	public void Start () {
		mainRigid = GetComponent<Rigidbody>();
		pongScreen = 0;
	}
	
	public void Update () {
		
	}
	
	public void OnCollisionEnter (Collision coll) {
		if(coll.gameObject.tag == "island"){
			// Only the first island hit at speed 6 or more spawns an impact, and only on the mesh
			// named islandmesh; the effect is parented to the hit object.
			if (GetComponent<Rigidbody>().velocity.magnitude >= 6) {
				hits++;
				if (hits < 2){
					if (coll.gameObject.name == "islandmesh") {
						GameObject newImpact = Instantiate(impact, new Vector3(coll.contacts[0].point.x,coll.contacts[0].point.y+0.25f,coll.contacts[0].point.z),Quaternion.identity);
						newImpact.transform.parent = coll.transform;
					}
				}
			}
		}
			

		
		if(coll.gameObject.tag == "island" || coll.gameObject.tag == "cup"){
			
			if (coll.gameObject.tag == "island" || coll.gameObject.tag == "cup") {
				GetComponent<AudioSource>().pitch = Random.Range (lowPitchRange,highPitchRange);
				// Volume is relative speed times 0.2, capped at 0.75: speed 3 gives 0.6, speed 8
				// gives 1.6, capped to 0.75. Below speed 10 the soft crash plays; at 10 or more
				// the punch and a grunt follow, plus a picture on the first such hit in levels
				// below 2. Nothing plays once water has been entered.
				float vol = coll.relativeVelocity.magnitude * velToVol;
				vol = Mathf.Clamp((vol),0, 0.75f);
				if (coll.relativeVelocity.magnitude < velocityClipSplit && waterhit < 1)
					{ 
						GetComponent<AudioSource>().PlayOneShot(crashSoft, vol);
					}else if (waterhit < 1) {
						GetComponent<AudioSource>().PlayOneShot(punchClip, vol);
						StartCoroutine_Auto(hardGrunt(vol));
						hardHits++;
						if (hardHits < 2) {
							if (PlayerPrefs.GetInt("selectedLevel") < 2) {
								StartCoroutine_Auto(snapPicture());
							}
						}
					}
				}
			if(coll.gameObject.tag == "island"){
				// Started by name on every island contact, so several timers can run at once;
				// StopCoroutine by name stops them all.
				StartCoroutine("resetGameDoubleCheck");
			}
		}
		
		
	}
	
	
	public IEnumerator hardGrunt (float gruntVol) {
		gruntCount++;
		// gruntCount rises on every call, so only the first call plays; Random.Range(0,3) yields
		// 0, 1 or 2, picking one clip on the first child's AudioSource.
		if (gruntCount < 2) {
			yield return new WaitForSeconds(0.15f);
			int randomInt = Random.Range(0,3);
			if (randomInt == 0) {
				transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(gruntSoft, gruntVol);
			} 
			if (randomInt == 1) {
				transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(gruntHard, gruntVol);
			} 
			if (randomInt == 2) {
				transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(gruntMedium, gruntVol);
			} 
		}
	}
	
	public void OnTriggerEnter (Collider colls) {

		if (colls.gameObject.tag == "scream") {
			if (screams < 1) {
				screams++;
			}
		}
		
		if (colls.gameObject.tag == "waterTag") {
			waterhit++;
			// Only the first water entry splashes, at a fixed height below the body; pitch is
			// reset because collision sounds randomize it.
			if(waterhit < 2){
				Instantiate(waterImpact, new Vector3(transform.position.x,	-21.286f,transform.position.z),Quaternion.identity);
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().PlayOneShot(waterSound, 0.5f);
				
			}
			
		}
		
		if (colls.gameObject.tag == "5pointfg" || colls.gameObject.tag == "3pointfg" || colls.gameObject.tag == "1pointfg") {
			fghit++;
			// First goal trigger only: the five-point goal plays at pitch 1, the others at 0.9.
			if(fghit < 2){
				if (colls.gameObject.tag == "5pointfg") {
					GetComponent<AudioSource>().pitch = 1;
					GetComponent<AudioSource>().PlayOneShot(fgSound, 1.0f);
				} else {
					GetComponent<AudioSource>().pitch = 0.9f;
					GetComponent<AudioSource>().PlayOneShot(fgSound, 1.0f);
				}
			}
		}
	}
	
	
	
	public void OnTriggerExit (Collider colls) {
		
		if (colls.gameObject.tag == "buddyPongScreenColl" ) {
			pongScreen++;
			// Only in level 2, on the first exit from that collider.
			if (pongScreen < 2 && PlayerPrefs.GetInt("selectedLevel") == 2) {
				print("snapping water picture");
				StartCoroutine_Auto(snapPicture());
			}
		}
	}
	
	public IEnumerator snapPicture () {
		yield return new WaitForSeconds (0.2f);
		// Looked up by name on each call.
		GameObject actionCam = GameObject.Find("CameraAction_Screenshot");
		actionCam.SendMessage("newScreen");
	}
	
	
	public void stopresetGameDoubleCheck () {
		StopCoroutine("resetGameDoubleCheck");
		print ("Coroutine for reset stopped");
	}
	
	public IEnumerator resetGameDoubleCheck () {
		yield return new WaitForSeconds(4);
		gameObject.SendMessage("doubleCheckEnd");
	}
}
