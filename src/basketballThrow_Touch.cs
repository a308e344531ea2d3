/*
 * Lets a touch grab a spawned ragdoll, drag it on a spring joint and fling it with the last swipe.
 * Awake spawns the ragdoll prefab and fills ragdoll[0..10]. A touch that begins on a rigidbody
 * makes the ragdoll physical, ties a kinematic dragger to ragdoll[1] and starts DragObject, which
 * follows the finger until release, then throws and disables this component. resetPlayer respawns
 * the prefab and re-enables the component for the next throw. Throw power and swipe cap are read
 * back from PlayerPrefs written by the adjust methods, while the sideways multiplier uses
 * forceMult directly.
 */
using UnityEngine;

public class basketballThrow_Touch : MonoBehaviour
{
	public float spring = 50.0f;

	public float damper = 5.0f;

	public float drag = 10.0f;

	public float angularDrag = 5.0f;

	public float distance = 0.2f;

	public float minDist;

	public float maxDist;

	public bool attachToCenterOfMass;

	public float spinforce = 10f;

	public float maxAngVel = 10f;

	public Camera backcam;

	private float difficultyfloat;

	private SpringJoint springJoint;

	private float conversionray;

	private float conversionray2;

	private float mouseylock;

	private float mousezlock;

	public float yplayerpower;

	public float zplayerpower;

	public float forceMult;

	public GameObject mainCharacter;

	/// <summary>
	/// Must already have at least 11 slots, because spawnPlayer writes indices 0 to 10 and
	/// DragObject zeroes all eleven. Index 1 is the body every drag connects to.
	/// </summary>
	public Rigidbody[] ragdoll;

	public bool enableRag;

	public Transform spawnLocation;

	public GameObject ragdollPrefab;

	public GameObject cameraAction;

	public GameObject miniPlatform;

	public float yClamp;

	public Transform windPos;

	public GameObject[] flags;

	private float ySense;

	public virtual void Awake()
	{
		spawnPlayer();
	}

	public virtual void Start()
	{
		windFlags();
	}

	public virtual void LateUpdate()
	{
		// Touches are ignored at any time scale other than exactly 1, so pauseGame's pause blocks
		// new grabs.
		if (Time.timeScale == 1f)
		{
			// One drag a touch: it starts only in the frame the finger comes down.
			if (Input.touchCount < 1 || Input.GetTouch(0).phase != TouchPhase.Began)
			{
				return;
			}
			Camera currentCamera = FindCamera();
			RaycastHit hit = default(RaycastHit);
			// The ray reaches 220 units from the main camera. A miss, a hit without a rigidbody or
			// a camCollider hit ends the frame.
			if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit, 220f, 9))
			{
				return;
			}
			if (!hit.rigidbody || hit.transform.tag == "camCollider")
			{
				return;
			}
			// Whatever rigidbody was touched, the ragdoll goes physical here and the joint below
			// is always tied to ragdoll[1].
			enablingRagdoll();
			// The dragger object is created once and reused. It is kinematic with a large mass, so
			// only its position, set each frame, moves it.
			if (!springJoint)
			{
				GameObject go = new GameObject("Rigidbody dragger");
				Rigidbody body = go.AddComponent<Rigidbody>();
				body.mass = 500f;
				springJoint = go.AddComponent<SpringJoint>();
				body.isKinematic = true;
			}
			springJoint.transform.position = hit.point;
			if (attachToCenterOfMass)
			{
				// Takes ragdoll[1]'s centre of mass into world space, then into the dragger's
				// local space, so the anchor sits on it.
				Vector3 anchor = ragdoll[1].transform.TransformDirection(ragdoll[1].centerOfMass) + ragdoll[1].transform.position;
				anchor = springJoint.transform.InverseTransformPoint(anchor);
				springJoint.anchor = anchor;
			}
			else
			{
				springJoint.anchor = Vector3.zero;
			}
			springJoint.spring = spring;
			springJoint.damper = damper;
			springJoint.maxDistance = distance;
			springJoint.connectedBody = ragdoll[1];
			// Passes the hit distance so the dragger stays that far along each later touch ray.
			StartCoroutine("DragObject", hit.distance);
		}
	}

	public virtual void adjustZ(float z)
	{
		zplayerpower = z;
		// DragObject reads this from PlayerPrefs, not from the field, so a power only counts once
		// stored here. An unset key reads as 0 and gives no push on that axis.
		PlayerPrefs.SetFloat("zplayerpower", zplayerpower);
	}

	public virtual void adjustY(float y)
	{
		yplayerpower = y;
		PlayerPrefs.SetFloat("yplayerpower", yplayerpower);
	}

	public virtual void adjustX(float x)
	{
		// Unlike the other adjusters this is not stored, and DragObject uses the field directly.
		forceMult = x;
	}

	public virtual void adjustSens(float sens)
	{
		yClamp = sens;
		PlayerPrefs.SetFloat("yClamp", yClamp);
		GameObject textObject = GameObject.Find("ClampMouseTXT");
		// Needs an object named ClampMouseTXT with a Text in the scene. The value is shown with
		// one decimal.
		textObject.GetComponent<UnityEngine.UI.Text>().text = yClamp.ToString("f1");
	}

	public virtual void setWindSpeed(float speed)
	{
		ragdoll[1].SendMessage("setWindSpeed", speed);
	}

	public virtual System.Collections.IEnumerator DragObject(float distance)
	{
		float mousez = 0f;
		float mousey = 0f;
		float mousex = 0f;
		// The body's own drag values are saved, replaced by the drag settings while it is held,
		// and put back at release.
		float oldDrag = springJoint.connectedBody.drag;
		float oldAngularDrag = springJoint.connectedBody.angularDrag;
		springJoint.connectedBody.drag = drag;
		springJoint.connectedBody.angularDrag = angularDrag;
		Camera mainCamera = FindCamera();
		springJoint.minDistance = minDist;
		springJoint.maxDistance = maxDist;
		// Loops one frame at a time while any finger is down. The values from the last frame held
		// become the throw.
		while (Input.touchCount > 0)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			conversionray = ray.direction.y + 1.3f;
			conversionray2 = 55 / (1 - ray.direction.y + 0.24f);
			springJoint.transform.position = ray.GetPoint(distance);
			// Only upward finger movement counts: a downward delta clamps to 0, and the top is the
			// stored yClamp. Example: a delta of 30 with yClamp 20 gives 20, and zplayerpower 50
			// then makes mousez 1000.
			ySense = Mathf.Clamp(Input.GetTouch(0).deltaPosition.y, 0, PlayerPrefs.GetFloat("yClamp"));
			GameObject speedTxt = GameObject.Find("throwSpeed");
			speedTxt.GetComponent<UnityEngine.UI.Text>().text = ("Throw Speed: " + ySense.ToString("f2"));
			mousez = ySense * PlayerPrefs.GetFloat("zplayerpower");
			mousey = ySense * PlayerPrefs.GetFloat("yplayerpower");
			// Sideways force is the horizontal delta divided by 100, then multiplied by forceMult
			// at release.
			mousex = Input.GetTouch(0).deltaPosition.x / 100;
			if (mousez > mousezlock)
			{
				mousezlock = mousez;
			}
			if (mousey > mouseylock)
			{
				mouseylock = mousey;
			}
			if (mousezlock > 1)
			{
				mousezlock = Mathf.Lerp(mousezlock, 0, Time.deltaTime * 4);
			}
			if (mouseylock > 1)
			{
				mouseylock = Mathf.Lerp(mouseylock, 0, Time.deltaTime * 4);
			}
			yield return null;
		}
		if (Input.touchCount < 1)
		{
			// Waits for the physics step after release, then stops all eleven bodies so the throw
			// starts from rest.
			yield return new WaitForFixedUpdate();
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
			if (!springJoint.connectedBody)
			{
				yield break;
			}
			// Each axis is pushed once with the last frame's values.
			springJoint.connectedBody.AddForce(0, mousey, 0);
			springJoint.connectedBody.AddForce(0, 0, mousez);
			print("yForce: " + mousey + " , " + "zForce: " + mousez);
			springJoint.connectedBody.AddForce(mousex * forceMult, 0, 0);
			springJoint.connectedBody.drag = oldDrag;
			springJoint.connectedBody.angularDrag = oldAngularDrag;
			// Detaching the body ends the drag. The thrown message, the trigger platform and the
			// wind then start the flight, and disabling this component blocks new grabs until
			// resetPlayer.
			springJoint.connectedBody = null;
			gameObject.SendMessage("thrown");
			miniPlatform.GetComponent<Collider>().isTrigger = true;
			ragdoll[1].SendMessage("activateWind");
			GetComponent<basketballThrow_Touch>().enabled = false;
		}
	}

	public virtual Camera FindCamera()
	{
		return !Camera.main ? Camera.main : Camera.main;
	}

	public virtual void enablingRagdoll()
	{
		// enableRag makes this run once per player. The Animator is destroyed so it no longer
		// drives the bones, then every listed body gets physics and gravity.
		if (!enableRag)
		{
			enableRag = true;
			Destroy(mainCharacter.GetComponent<Animator>());
			for (int i = 0; i < ragdoll.Length; i++)
			{
				ragdoll[i].isKinematic = false;
				ragdoll[i].useGravity = true;
			}
		}
	}

	public virtual void spawnPlayer()
	{
		// The new instance is named Player and becomes mainCharacter. Its bodies are found by
		// fixed bone paths, so renaming bones in the prefab breaks these lookups.
		GameObject go = Instantiate(ragdollPrefab, spawnLocation.position, spawnLocation.rotation);
		go.name = "Player";
		mainCharacter = go;
		print(mainCharacter.name);
		ragdoll[0] = go.transform.Find("Root_jnt/Hips_jnt").GetComponent<Rigidbody>();
		ragdoll[1] = go.transform.Find("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody>();
		ragdoll[2] = go.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody>();
		ragdoll[3] = go.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[4] = go.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[5] = go.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[6] = go.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[7] = go.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[8] = go.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[9] = go.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody>();
		ragdoll[10] = go.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody>();
	}

	public virtual void resetPlayer()
	{
		// Restores the state before a throw: a fresh ragdoll, the camera back, input re-enabled,
		// the ragdoll flag cleared and the platform solid again.
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<basketballThrow_Touch>().enabled = true;
		enableRag = false;
		miniPlatform.GetComponent<Collider>().isTrigger = false;
		windFlags();
	}

	public virtual void windFlags()
	{
		print(wind.windMPH);
		for (int i = 0; i < flags.Length; i++)
		{
			// Wind pushes every flag along windPos's forward axis with ten units of acceleration
			// per wind.windMPH. For example, 3 gives 30.
			flags[i].GetComponent<Cloth>().externalAcceleration = windPos.transform.forward * (10f * wind.windMPH);
			// Integer Random.Range excludes the top value, so each axis gets a whole number from 0
			// to 14.
			flags[i].GetComponent<Cloth>().randomAcceleration = new Vector3(Random.Range(0, 15), Random.Range(0, 15), Random.Range(0, 15));
		}
	}

	public virtual void Main()
	{
	}
}
