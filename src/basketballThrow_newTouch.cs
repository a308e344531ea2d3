using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class basketballThrow_newTouch : MonoBehaviour
{
	// Attaches a force to a Rigidbody created at the clicked point.

	// Spring force used for throwing
	public float spring = 50.0f;

	// How much to dampen the dragging. When Dragging around the spring's position is set, so this leaves
	// the direction the same, but restricts how far you can drag the object away from it.
	public float damper = 5.0f;

	// Rigidbody drag when dragging the object. Less drag makes it easier to throw them by spinning around quickly.
	public float drag = 10.0f;

	// Rigidbody angular drag, similiar to the drag applied to an arm when it is stuck into something.
	public float angularDrag = 5.0f;

	// For how long the Rigidbody can get pulled towards the ragdoll
	public float distance = 0.2f;
	public float minDist;
	public float maxDist;


	// check if the spring is attached to center of mass
	public bool attachToCenterOfMass = false;

	public float maxXY;

	// spin force of the character when the player clicks
	
	public float spinforce = 10;

	// the maximum angular velocity that we want the object to be throw at

	public float maxAngVel = 10;

	public Camera backcam;

	// Difficulty Float
	private float difficultyfloat;

	// SringJoint stuff
	private SpringJoint springJoint;

	// Conversion floats
	private float conversionray;
	private float conversionray2;

	private float mouseylock;

	private float mousezlock;
	
	public float yplayerpower;
	
	public float zplayerpower;
	
	public float forceMult;
	
	// variables used to swtich between the Mecanim model to the ragdoll
	public GameObject mainCharacter;
	public Rigidbody[]  ragdoll;
	public bool enableRag;
	public Transform spawnLocation;
	public GameObject ragdollPrefab;
	public GameObject cameraAction;
	
	public GameObject miniPlatform;
	
	public float yClamp;

	public Transform windPos;
	public GameObject[] flags;
	private float ySense;

	private Vector3 startRot;

	/// <summary>
	/// Spawning in Awake fills ragdoll before Start and before any touch is handled.
	/// </summary>
	public void Awake()
	{
		spawnPlayer();
	}

	public void Start () 
	{
		windFlags();

		startRot = transform.localEulerAngles;
	}

	private bool touching = false;
	private float startTime;
	private float initialTouchPos;
	private float endPos;


	public GameObject tntScript;

	public void Update()
	{	
		// Input is ignored whenever time is paused or scaled.
		if(Time.timeScale == 1)
		{
			// One drag a touch: it starts only in the frame the finger comes down.
			if(Input.touchCount < 1 || Input.GetTouch(0).phase != TouchPhase.Began)
			{
				return;
			}

			Camera mainCamera = FindCamera();

			// We need to actually hit an object
			RaycastHit hit = new RaycastHit();
			if (!Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 220, 9))
				return;
				// We need to hit a rigidbody that is not kinematic
			if (!hit.rigidbody || hit.transform.tag == "camCollider")
				return;
			
			enablingRagdoll();
			
			// The dragger is created once and reused. Being kinematic, it moves only by having its
			// position set.
			if (!springJoint) 
			{
				GameObject go = new GameObject("Rigidbody dragger");
				Rigidbody body = go.AddComponent<Rigidbody>();
				body.mass = 500;
				springJoint = go.AddComponent<SpringJoint>();
				body.isKinematic = true;
			}

			springJoint.transform.position = hit.point;
			
			if(attachToCenterOfMass){
			
				// The center of mass is found in world space, then converted to the dragger's
				// local space because SpringJoint.anchor is local.
				Vector3 anchor = ragdoll[1].transform.TransformDirection(ragdoll[1].centerOfMass) + ragdoll[1].transform.position;
				anchor = springJoint.transform.InverseTransformPoint(anchor);
				springJoint.anchor = anchor;
			}

			else
			
			springJoint.anchor = Vector3.zero;
	
			springJoint.spring = spring;
			springJoint.damper = damper;
			springJoint.maxDistance = distance;
			springJoint.connectedBody = ragdoll[1];

			StartCoroutine("DragObject", hit.distance);

		}
	}

	public void adjustZ (float z)
	{

		zplayerpower = z;
		PlayerPrefs.SetFloat("zplayerpower", zplayerpower);
	}


	public void adjustY (float y)
	{


		yplayerpower = y;
		PlayerPrefs.SetFloat("yplayerpower", yplayerpower);
	}
	
	/// <summary>
	/// Single.Parse throws on text that is not a number, and then nothing is saved.
	/// </summary>
	public void adjustYString (string y)
	{

		yplayerpower = System.Single.Parse(y);
		PlayerPrefs.SetFloat("yplayerpower", yplayerpower);
	}

	public void adjustZString( string z)
	{
		zplayerpower = System.Single.Parse(z);
		PlayerPrefs.SetFloat("zplayerpower", zplayerpower);
	}

	public void adjustMouseClamp(string sens)
	{
		yClamp = System.Single.Parse(sens);

		PlayerPrefs.SetFloat("yClamp", yClamp);
	}

	public void adjustSensitivity(string sensitivity){
		PlayerPrefs.SetFloat("Sensitivity", System.Single.Parse(sensitivity));
	}
	
	public void adjustX (float x)
	{
		forceMult = x;
	}

	public void adjustSens (float sens)
	{
		yClamp = sens;

		PlayerPrefs.SetFloat("yClamp", yClamp);

		GameObject mouseClampTXT = GameObject.Find ("ClampMouseTXT");
		mouseClampTXT.GetComponent<Text>().text = yClamp.ToString("f1");
	}

	public void setWindSpeed (float speed)
	{
		ragdoll[1].SendMessage("setWindSpeed", speed);
	}

	// Drag the ball around till the player releases it
	public IEnumerator DragObject (float distance)
	{
		float mousex = 0;
		
		float oldDrag = springJoint.connectedBody.drag;
		float oldAngularDrag = springJoint.connectedBody.angularDrag;
		springJoint.connectedBody.drag = drag;
		springJoint.connectedBody.angularDrag = angularDrag;


		Camera mainCamera = FindCamera();


		float flickspeed;

		// These limits replace the maxDistance set when the touch began.
		springJoint.minDistance = minDist;
		springJoint.maxDistance = maxDist;

		Touch touch = Input.GetTouch(0);

			if (Input.touchCount > 0)
			{
				// Start time and position are captured only when the first sampled touch is in its
				// Began phase. Otherwise the previous drag's values are used.
				if(touch.phase == TouchPhase.Began)
				{
					startTime = Time.time; initialTouchPos = touch.position.y;

					print(initialTouchPos);
				}

				while (Input.touchCount > 0)
				{
					touch = Input.GetTouch(0);

					// The dragger follows the finger at the original hit distance from the camera.
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					springJoint.transform.position = ray.GetPoint(distance);


					mousex = Input.GetAxis("Mouse X");
					
					GameObject speedTxt = GameObject.Find ("throwSpeed");
					speedTxt.GetComponent<Text>().text = "Throw Speed: " + ySense.ToString("f2");
					
					// An unsaved yClamp reads as 0, which pins ySense to 0.
					ySense = Mathf.Clamp(ySense, 0, PlayerPrefs.GetFloat("yClamp"));

					yield return null;
				}
			}	

		if (!springJoint.connectedBody)
			yield break;

			endPos = touch.position.y;

			print(endPos);

			// Vertical flick speed in pixels per second. A swipe from y 200 to 800 over 0.5 s
			// gives 1200, a downward swipe gives a negative value, and a zero elapsed time makes
			// it infinite or NaN.
			flickspeed = endPos - initialTouchPos;
			flickspeed /= (Time.time - startTime);

		// All eleven parts are zeroed so the throw starts from rest. ragdoll must hold at least
		// eleven entries, which spawnPlayer fills.
		ragdoll[0].velocity = Vector3.zero;
		ragdoll[1].velocity = Vector3.zero;
		ragdoll[2].velocity = Vector3.zero;
		ragdoll[3].velocity = Vector3.zero;
		ragdoll[4].velocity = Vector3.zero;
		ragdoll[5].velocity = Vector3.zero;
		ragdoll[6].velocity = Vector3.zero;
		ragdoll[7].velocity = Vector3.zero;
		ragdoll[8].velocity = Vector3.zero;
		ragdoll[9].velocity = Vector3.zero;
		ragdoll[10].velocity = Vector3.zero;
		
			// The powers come from saved settings, not the fields. A missing key reads as 0, which
			// removes that force.
			float mousez = PlayerPrefs.GetFloat("zplayerpower");
			float mousey = PlayerPrefs.GetFloat("yplayerpower");

			GameObject speedTxt2 = GameObject.Find ("throwSpeed");
			speedTxt2.GetComponent<Text>().text = "Throw Speed: " + flickspeed;

			// AddForce uses ForceMode.Force by default, so power 2 with speed 1200 pushes 2400 on
			// the body for one physics step.
			springJoint.connectedBody.AddForce (0, mousey * flickspeed, 0);
			springJoint.connectedBody.AddForce (0, 0, mousez * flickspeed);
			springJoint.connectedBody.AddForce (mousex * forceMult, 0, 0);
			springJoint.connectedBody.drag = 0;
			springJoint.connectedBody.angularDrag = 0.05f;
			springJoint.connectedBody = null;
			
			// Lets the launched body pass through the platform. resetPlayer turns this back off.
			miniPlatform.GetComponent<Collider>().isTrigger = true;
			
			ragdoll[1].SendMessage("activateWind");
			gameObject.SendMessage("findTarget");
			GetComponent<camera_Lookat>().enabled = true;
			// Stops Update from grabbing again until resetPlayer re-enables this component.
			GetComponent<basketballThrow_newTouch>().enabled = false;
	}

	public Camera FindCamera ()
	{
		if (Camera.main)
		       return Camera.main;

		return Camera.main;
	}
	
	public void enablingRagdoll()
	{
		if(!enableRag)
		{
			enableRag = true;
			
			// Without the Animator, the bones follow physics instead of animation.
			Destroy(mainCharacter.GetComponent<Animator>()); //destroys main playeres Mecanim animation
			for(int i = 0; i < ragdoll.Length; i++)
			{
				ragdoll[i].isKinematic = false;// activates ragdoll physics
				ragdoll[i].useGravity = true;
			}
		}
		
	}
	
	public void spawnPlayer()
	{
		GameObject spawnedObj = Instantiate(ragdollPrefab, spawnLocation.position, spawnLocation.rotation);
		spawnedObj.name = "Player";
		
		mainCharacter = spawnedObj;
		
		// These paths must match the prefab hierarchy. Find returns null on a mismatch, and
		// GetComponent then throws.
		ragdoll[0] = spawnedObj.transform.Find("Root_jnt/Hips_jnt").GetComponent<Rigidbody>();
		ragdoll[1] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody>();
		ragdoll[2] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody>();
		ragdoll[3] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[4] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[5] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[6] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[7] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[8] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[9] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody>();
		ragdoll[10] = spawnedObj.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody>();
		
		
		
	}
	
	public void resetPlayer()
	{
		tntScript.SendMessage("resetTNT");
	
		transform.localEulerAngles = startRot;

		// Destroy takes effect at the end of the frame, so the old and new characters briefly
		// coexist.
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<camera_Lookat>().enabled = false;
		GetComponent<basketballThrow_newTouch>().enabled = true;
		// Cleared so the next touch strips the new character's Animator and frees its bodies.
		enableRag = false;
		
		miniPlatform.GetComponent<Collider>().isTrigger = false;
		
		windFlags();
	}


	public void windFlags ()
	{
		for (var i = 0; i < flags.Length; i++) 
		{
			// Wind scales by 10 per mph along windPos forward, so 3 mph gives a magnitude of 30.
			flags[i].GetComponent<Cloth>().externalAcceleration = windPos.transform.forward*10*wind.windMPH;
			
			// Random.Range with int arguments excludes the maximum, so each axis gets a whole
			// number from 0 to 14.
			flags[i].GetComponent<Cloth>().randomAcceleration = new Vector3(Random.Range(0,15), Random.Range(0,15), Random.Range(0,15));
		}
	}
}
