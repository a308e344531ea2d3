/*
 * Lets the player grab the spawned ragdoll with the mouse and fling it with a spring joint, then
 * hands control to the follow camera. Awake spawns the ragdoll and fills the body array, whose
 * slots 0 to 10 must exist. A click in Update, only at normal time scale, turns the bodies to
 * physics and joins a hidden kinematic dragger to the body joint. The DragObject coroutine then
 * moves that dragger along the mouse ray until release. On release it caps velocities, restores
 * drag, disables this component and enables camera_Lookat, and resetPlayer or resetPlayerGameOver
 * reverses that swap and respawns the ragdoll.
 */
using UnityEngine;
using System.Collections;



[System.Serializable]
public class basketballThrow_spring : MonoBehaviour {
	
	/*ALL VARIABLES THAT ADJUST HOW THE PLAYER INTERACTS WITH THE SPRING */
	public float		spring	=	50.0f;
	public float		damper	=	5.0f;
	public float		drag	=	10f;
	public float		angularDrag	=	5.0f;
	public float		distance	=	0.2f;
	/// <summary>
	/// Written to the joint's minDistance and maxDistance when a drag starts, replacing the
	/// maxDistance that Update sets from distance.
	/// </summary>
	public float		minDist;
	public float		maxDist;
	public bool			attachToCenterOfMass = false;
	public float		maxXY;
	public float		spinforce	= 	10.0f;
	public float		maxAngVel	=	10.0f;
	public Camera		backcam;
	private float		difficultyfloat;
	
	/*OTHER VARIABLES FOR DIFFERENT LEVELS */
	private SpringJoint	springJoint;
	private float		conversionray;
	private float		conversionray2;
	private float		mouseylock		=	0.0f;
	private float		mousezlock		=	0.0f;
	public float		yplayerpower;
	public float		zplayerpower;
	public float		forceMult;
	public 	GameObject mainCharacter;
	public	Rigidbody[] ragdoll;
	/// <summary>
	/// Guards enablingRagdoll so the Animator is destroyed and physics switched on once per spawn;
	/// the reset methods clear it.
	/// </summary>
	public bool			enableRag		=	false;
	public Transform	spawnLocation;
	public GameObject	ragdollPrefab;
	public GameObject	cameraAction;
	public GameObject	miniPlatform;
	private float		ySense;
	public float		yClamp;
	
	/// <summary>
	/// Local rotation captured in Start and restored by each reset.
	/// </summary>
	private Vector3 startRot;
	
	
	//These are for TNT STuff
	public GameObject tntScript;
	private bool		TNTMode;
	public Transform windPos;
	public GameObject[] flags;
	
	public void Awake () {
		spawnPlayer();
	}
	

	
	public void enableTNTMode () {
		TNTMode = true;
	}
	
	public void disableTNTMode () {
		TNTMode = false;
	}
	
	public void startWindGame () {
	}
	
	public void Start () {
		windFlags();
		startRot = transform.localEulerAngles;
	}
	
	public void Update () {
		if (Time.timeScale == 1) {
			if (!Input.GetMouseButtonDown(0))
				return;

			
			var mainCamera = FindCamera();
			var hit = new RaycastHit();
			
			// Casts up to 220 units from the cursor with the given layer mask; a miss, a hit
			// without a rigidbody or a camCollider hit leaves the click ignored.
			if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 220, 9))
				return;
			if (!hit.rigidbody || hit.transform.tag == "camCollider")
				return;
			
			
			enablingRagdoll();
			
			
			// The dragger is created on the first grab and reused afterwards; being kinematic, it
			// is moved only by this script and the joint pulls the ragdoll toward it.
			if (!springJoint) {
				var go = new GameObject("Rigidbody dragger");
				Rigidbody body = go.AddComponent<Rigidbody>();
				body.mass = 500;
				springJoint = go.AddComponent<SpringJoint>();
				body.isKinematic = true;
			}
			
			
			// Puts the body joint 0.35 units below the clicked point before the spring is
			// attached.
			ragdoll[1].transform.position = hit.point + new Vector3(0,-0.35f,0);
			
			springJoint.transform.position = hit.point;
			
			if(attachToCenterOfMass) {
				// Turns the body's centre of mass into a world position, then into the dragger's
				// local space, because SpringJoint.anchor is local to the jointed object.
				var anchor = ragdoll[1].transform.TransformDirection(ragdoll[1].centerOfMass) + ragdoll[1].transform.position;
				anchor = springJoint.transform.InverseTransformPoint(anchor);
				springJoint.anchor = anchor;
			}
			else {
				springJoint.anchor = Vector3.zero;
			}
			
			springJoint.spring = spring;
			springJoint.damper = damper;
			springJoint.maxDistance = distance;
			springJoint.connectedBody = ragdoll[1];
			
			// The hit distance keeps the dragger at the clicked depth along each new mouse ray.
			StartCoroutine("DragObject", hit.distance);		
		}
	}
	
	
	
	
	/// <summary>
	/// float.Parse throws on text that is not a number; the new value reaches the joint on the next
	/// grab, when Update copies it.
	/// </summary>
	public void adjustDamper(string damps) {
		damper = float.Parse(damps);
		
	}
	
	public void adjustSpring(string springs) {
		spring = float.Parse(springs);
	}
	
	public void adjustX(float x) {
		forceMult = x;
	}
	
	public void adjustSensitivity(string sensitivity) {
		// Stored in PlayerPrefs rather than in a field, under its own key.
		PlayerPrefs.SetFloat("Sensitivity", float.Parse(sensitivity));
	}
	
	public void adjustmaxVelocity(string sens) {
		PlayerPrefs.SetFloat("maxVelocity", float.Parse(sens));
	}
	
	public void setWindSpeed(string speed) {
		ragdoll[1].SendMessage("setWindSpeed", float.Parse(speed));
	}
	
	/*-----THE The Main Script for Throwing the PLayer  ----*/
	public IEnumerator DragObject (float distance) {
		
		// Drag values are saved for restoring on release; while held, the drag and angularDrag
		// fields damp the body's swinging.
		var oldDrag = springJoint.connectedBody.drag;
		var oldAngularDrag = springJoint.connectedBody.angularDrag;
		springJoint.connectedBody.drag = drag;
		springJoint.connectedBody.angularDrag = angularDrag;
		
		var mainCamera = FindCamera();
		// StartCoroutine runs this code up to the first yield at once, so these distances override
		// the maxDistance Update has just set.
		springJoint.minDistance = minDist;
		springJoint.maxDistance = maxDist;
		
		while (Input.GetMouseButton(0))
		{
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			conversionray = ray.direction.y + 1.3f;
			conversionray2 = (55) / (1-ray.direction.y + 0.24f);
			springJoint.transform.position = ray.GetPoint(distance);
			
			
			
			var mousex = Input.GetAxis("Mouse X");
			
			// Keeps only upward mouse motion, clamped to the yClamp preference; if that key is
			// missing GetFloat returns 0 and ySense stays 0.
			ySense = Mathf.Clamp (Input.GetAxis("Mouse Y"),0,PlayerPrefs.GetFloat("yClamp"));
			
			if (mouseylock > 1){
				mouseylock = Mathf.Lerp (mouseylock,0,Time.deltaTime*4);
			}
			
			yield return null;
		}
		
		
		if (!Input.GetMouseButton(0))
		{
			
			print("released");
			// Caps upward and forward speed of all eleven bodies: with maxVelocity 20, a y of 26
			// becomes 20 and a z of 18 becomes 15, while smaller or negative values are left
			// alone.
			for (int i = 0; i < 11; i++) {
				if (ragdoll[i].velocity.y > PlayerPrefs.GetFloat("maxVelocity")) {
					var newVelY = PlayerPrefs.GetFloat("maxVelocity");
					var newVel = ragdoll[i].velocity;
					newVel.y = newVelY;
					ragdoll[i].velocity = newVel;
					
				}
				
				if (ragdoll[i].velocity.z > PlayerPrefs.GetFloat("maxVelocity")*0.75f) {
					var newVelZ = PlayerPrefs.GetFloat("maxVelocity")*0.75f;
					var newVel = ragdoll[i].velocity;
					newVel.z = newVelZ;
					ragdoll[i].velocity = newVel;
					
				}
				
			}
			

			var mousez = ySense * PlayerPrefs.GetFloat("zplayerpower");
			var mousey = ySense * PlayerPrefs.GetFloat("yplayerpower");
			
			
			// Detaching the body and making the platform a trigger let the ragdoll fly free and
			// pass through it; the follow camera, given its target by findTarget, then takes over
			// from this component.
			if (springJoint.connectedBody) {
				springJoint.connectedBody.drag = oldDrag;
				springJoint.connectedBody.angularDrag = oldAngularDrag;
				springJoint.connectedBody = null;
				miniPlatform.GetComponent<Collider>().isTrigger = true;	
				
				if (!TNTMode) {
					ragdoll[1].SendMessage ("activateWind");
				}
				gameObject.SendMessage("findTarget");
				GetComponent<camera_Lookat>().enabled = true;
				GetComponent<basketballThrow_spring>().enabled = false;
			}
		}
	}
	
	
	public Camera FindCamera () {
		return Camera.main;
	}
	
	
	public void enablingRagdoll () {
		if (enableRag == false) {
			//Enable Ragdoll && Gravity
			enableRag = true;
			Destroy(mainCharacter.GetComponent<Animator>());
			
			foreach (Rigidbody bod in ragdoll) {
				bod.isKinematic =false;
			}
			foreach (Rigidbody bod1 in ragdoll) {
				bod1.useGravity =true;
			}
		}
	}
	
	
	/*-----SPAWNS THE PLAYER-----*/
	
	public void spawnPlayer() {
		// Each limb is found by its path under the spawned prefab; a renamed bone makes Find
		// return null and GetComponent throw. Slot 1 is the body joint that Update grabs.
		GameObject spawn = 	Instantiate(ragdollPrefab, spawnLocation.position, spawnLocation.rotation);
		spawn.name = "Player";
		mainCharacter = spawn;
		
		print (mainCharacter.name);
		ragdoll[0] = spawn.transform.Find("Root_jnt/Hips_jnt").GetComponent<Rigidbody>();
		ragdoll[1] = spawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody>();
		ragdoll[2] = spawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody>();
		ragdoll[3] = spawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[4] = spawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[5] = spawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[6] = spawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[7] = spawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[8] = spawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[9] = spawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody>();
		ragdoll[10] = spawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody>();
	}
	
	
	/// <summary>
	/// The old ragdoll is destroyed before a new one refills the array, and enableRag is cleared so
	/// the next click turns physics on again.
	/// </summary>
	public void resetPlayer() {
		if (TNTMode) {
			tntScript.SendMessage("resetTNT");
		}
		transform.localEulerAngles = startRot;
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<camera_Lookat>().enabled = false;
		GetComponent<basketballThrow_spring>().enabled = true;
		enableRag = false;
		miniPlatform.GetComponent<Collider>().isTrigger = false;
		windFlags();
	}
	
	/// <summary>
	/// Same steps as resetPlayer.
	/// </summary>
	public void resetPlayerGameOver() {
		if (TNTMode) {
			tntScript.SendMessage("resetTNT");
		}
		transform.localEulerAngles = startRot;
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<camera_Lookat>().enabled = false;
		GetComponent<basketballThrow_spring>().enabled = true;
		enableRag = false;
		miniPlatform.GetComponent<Collider>().isTrigger = false;
		windFlags();
	}
	
	
	public void windFlags () {
		print(wind.windMPH );
		for (int i = 0; i < flags.Length; i++) { 
			// Wind pushes along windPos's forward axis at 10 times the static windMPH, so windMPH
			// 3 gives a magnitude of 30. Random.Range with int arguments returns whole numbers
			// from 0 to 14 on each axis.
			flags[i].GetComponent<Cloth>().externalAcceleration = windPos.transform.forward*10*wind.windMPH;
			flags[i].GetComponent<Cloth>().randomAcceleration = new Vector3(Random.Range(0,15),Random.Range(0,15),Random.Range(0,15));	
			
		}
	}
}
