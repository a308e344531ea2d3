/*
 * Handles a drag-and-flick throw of a ragdoll player: a click that hits a rigidbody switches the
 * character to physics and pins its body to a kinematic spring dragger. The DragObject coroutine
 * moves that dragger along the pointer ray while measuring the last upward stroke, then on release
 * converts the stroke's speed into forces on the body. Tuning values are shared through
 * PlayerPrefs: adjustthePower seeds them on Awake, the string setters overwrite them, and
 * DragObject reads them at release. After a throw this component disables itself, and resetPlayer
 * or resetPlayerGameOver respawn the player and enable it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class basketballThrow_TouchY : MonoBehaviour
{
	public float yPowerFlick;

	public float zPower;

	public float xPower;

	public float velocityClamp;

	public float spring;

	public float damper;

	public float drag;

	public float angularDrag;

	public float distance;

	public float minDist;

	public float maxDist;

	public bool attachToCenterOfMass;

	public float maxXY;

	public float spinforce;

	public float maxAngVel;

	public Camera backcam;

	private float difficultyfloat;

	private SpringJoint springJoint;

	private float conversionray;

	private float conversionray2;

	private float mouseylock;

	private float mousezlock;

	private Vector2 inputCombine;

	public float yplayerpower;

	public float zplayerpower;

	public float forceMult;

	public GameObject mainCharacter;

	public Rigidbody[] ragdoll;

	public bool enableRag;

	private Rigidbody headRigid;

	private GameObject purchasableheadRigid;

	private GameObject rightHandRigid;

	private GameObject leftHandRigid;

	private GameObject rightFootRigid;

	private GameObject leftFootRigid;

	public Transform spawnLocation;

	public GameObject ragdollPrefab;

	public GameObject cameraAction;

	public GameObject miniPlatform;

	public float yClamp;

	public Transform windPos;

	public GameObject[] flags;

	private float ySense;

	private Vector3 startRot;

	public GameObject tntScript;

	/// <summary>
	/// Static, so one flag is shared by every instance; it decides whether resets send resetTNT and
	/// whether wind starts after a throw.
	/// </summary>
	[NonSerialized]
	public static bool TNTMode;

	public Vector2 startTouchPos;

	private float startTime;

	private Vector2 endPos;

	private Vector2 flickspeed;

	private float flickspeedz;

	public GameObject characterPrefsScript;

	public Transform positionTest;

	public float forceTest;

	public int layerMask;

	public basketballThrow_TouchY()
	{
		spring = 50f;
		damper = 5f;
		drag = 10f;
		angularDrag = 5f;
		distance = 0.2f;
		spinforce = 10f;
		maxAngVel = 10f;
		// Passed as the mask to the click raycast in Update.
		layerMask = -268435457;
	}

	public virtual void enableTNTMode()
	{
		TNTMode = true;
	}

	public virtual void disableTNTMode()
	{
		TNTMode = false;
	}

	public virtual void Awake()
	{
		// spawnPlayer writes ragdoll indices 0 to 10, so the inspector array must already hold at
		// least 11 slots.
		spawnPlayer();
		adjustthePower();
	}

	public virtual void adjustthePower()
	{
		// GetInt returns 0 for a missing key, so an unset level takes this first branch.
		if (PlayerPrefs.GetInt("selectedLevel") >= 0)
		{
			zPower = 80000f;
			velocityClamp = 7350f;
		}
		else
		{
			zPower = 120000f;
			velocityClamp = 8000f;
		}
		// Runs on every Awake, so values stored earlier by the string setters below are
		// overwritten with these defaults.
		PlayerPrefs.SetFloat("yplayerpower", yPowerFlick);
		PlayerPrefs.SetFloat("zplayerpower", zPower);
		PlayerPrefs.SetFloat("XValue", xPower);
		PlayerPrefs.SetFloat("maxVelocity", velocityClamp);
		PlayerPrefs.SetFloat("startPoFlick", 0.8f);
		PlayerPrefs.SetFloat("windSpeed", 40f);
	}

	public virtual void Start()
	{
		startRot = transform.localEulerAngles;
	}

	public virtual void Update()
	{
		// Clicks are ignored while the game is paused with a zero time scale.
		if (!(Time.timeScale <= 0f) && Input.GetMouseButtonDown(0))
		{
			FindCamera();
			RaycastHit hitInfo = default(RaycastHit);
			// The raycast reaches at most 40 units and must hit a rigidbody whose object is not
			// tagged camCollider.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitInfo, 40f, layerMask) && hitInfo.rigidbody && !(hitInfo.transform.tag == "camCollider"))
			{
				enablingRagdoll();
				// The dragger object is created once and reused for later grabs; being kinematic,
				// it moves only where code places it.
				if (!springJoint)
				{
					GameObject go = new GameObject("Rigidbody dragger");
					Rigidbody body = go.AddComponent<Rigidbody>();
					body.mass = 500f;
					springJoint = go.AddComponent<SpringJoint>();
					body.isKinematic = true;
				}
				// The grab always attaches ragdoll[1], the Body_jnt rigidbody, moved 0.35 units
				// below the hit point, whichever rigidbody the ray actually hit.
				ragdoll[1].transform.position = hitInfo.point + new Vector3(0f, -0.35f, 0f);
				springJoint.transform.position = hitInfo.point;
				if (attachToCenterOfMass)
				{
					// Builds a world point from the body's center of mass, then expresses it in
					// the dragger's local space because the joint anchor is local.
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
				// The coroutine is started by name with the hit distance, which then keeps the
				// dragger at that same depth along each new pointer ray.
				StartCoroutine("DragObject", hitInfo.distance);
			}
		}
	}

	public virtual void zPowerFunc(string damps)
	{
		PlayerPrefs.SetFloat("zplayerpower", UnityBuiltins.parseFloat(damps));
	}

	public virtual void adjustForgiveness(string forgive)
	{
		PlayerPrefs.SetFloat("forgiveness", UnityBuiltins.parseFloat(forgive));
	}

	public virtual void adjustStart(string start)
	{
		PlayerPrefs.SetFloat("startPoFlick", UnityBuiltins.parseFloat(start));
	}

	public virtual void adjustSensitivity(string sense)
	{
		PlayerPrefs.SetFloat("yplayerpower", UnityBuiltins.parseFloat(sense));
	}

	public virtual void adjustX(string x)
	{
	}

	public virtual void adjustWind(string x)
	{
		PlayerPrefs.SetFloat("windSpeed", UnityBuiltins.parseFloat(x));
	}

	public virtual void adjustmaxVelocity(string sens)
	{
		PlayerPrefs.SetFloat("maxVelocity", UnityBuiltins.parseFloat(sens));
	}

	/// <summary>
	/// The parameter shadows the distance field, so GetPoint below uses the hit distance, not the
	/// spring's rest distance.
	/// </summary>
	public virtual System.Collections.IEnumerator DragObject(float distance)
	{
		// The body's own drag values are saved so the heavier dragging drag can be undone just
		// before the throw forces.
		float oldDrag = springJoint.connectedBody.drag;
		float oldAngularDrag = springJoint.connectedBody.angularDrag;
		springJoint.connectedBody.drag = drag;
		springJoint.connectedBody.angularDrag = angularDrag;
		Camera mainCamera = FindCamera();
		springJoint.minDistance = minDist;
		springJoint.maxDistance = maxDist;
		ySense = 0f;
		if (Input.GetMouseButton(0))
		{
			startTime = Time.time;
			startTouchPos = Input.mousePosition;
		}
		// Runs once per frame until the button is released.
		while (Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			conversionray = ray.direction.y + 1.3f;
			conversionray2 = 55 / (1 - ray.direction.y + 0.24f);
			springJoint.transform.position = ray.GetPoint(distance);
			inputCombine = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
			// Whenever the pointer moves slower than startPoFlick or not upward, the stroke's
			// start time and position are reset to now, so only the final continuous fast upward
			// stroke is measured.
			if (!(inputCombine.magnitude > PlayerPrefs.GetFloat("startPoFlick")))
			{
				startTime = Time.time;
				float normalizedX = Input.mousePosition.x / Screen.width;
				float normalizedY = Input.mousePosition.y / Screen.height;
				// Positions are scaled to a 750 by 1334 space so flick speed does not depend on
				// screen resolution.
				startTouchPos = new Vector2(normalizedX * 750f, normalizedY * 1334f);
			}
			if (!(Input.GetAxis("Mouse Y") > 0f))
			{
				startTime = Time.time;
				float normalizedX = Input.mousePosition.x / Screen.width;
				float normalizedY = Input.mousePosition.y / Screen.height;
				startTouchPos = new Vector2(normalizedX * 750f, normalizedY * 1334f);
			}
			if (!(mouseylock <= 1f))
			{
				mouseylock = Mathf.Lerp(mouseylock, 0f, Time.deltaTime * 4f);
			}
			yield return null;
		}
		if (!Input.GetMouseButton(0))
		{
			print("released");
			// Assumes indices 0 to 10 of ragdoll are filled, which spawnPlayer does.
			for (int i = 0; i < 11; i++)
			{
				ragdoll[i].velocity = Vector3.zero;
			}
			float mousez = PlayerPrefs.GetFloat("zplayerpower");
			float mousey = PlayerPrefs.GetFloat("yplayerpower");
			if (springJoint.connectedBody != null)
			{
				float normalizedX = Input.mousePosition.x / Screen.width;
				float normalizedY = Input.mousePosition.y / Screen.height;
				endPos = new Vector2(normalizedX * 750f, normalizedY * 1334f);
				flickspeed = endPos - startTouchPos;
				// Example: a stroke from (375, 300) to (375, 900) in 0.3 s gives (0, 600) / 0.3 =
				// (0, 2000).
				flickspeed /= Time.time - startTime;
				// Vertical speed is limited to the range 0 to maxVelocity, 7350 by default for
				// levels 0 and up, so downward flicks add no lift.
				flickspeed.y = Mathf.Clamp(flickspeed.y, 0f, PlayerPrefs.GetFloat("maxVelocity"));
				// Continuing the example, magnitude 2000 is not above 2000, so forward force is
				// 2000 times yplayerpower; above 2000 the stored zplayerpower is used as a fixed
				// forward force.
				if (!(flickspeed.magnitude > 2000f))
				{
					mousez = flickspeed.magnitude * mousey;
				}
				else
				{
					mousez = PlayerPrefs.GetFloat("zplayerpower");
				}
				springJoint.connectedBody.drag = oldDrag;
				springJoint.connectedBody.angularDrag = oldAngularDrag;
				// All three forces use mousey, the stored yplayerpower, not the yplayerpower
				// field.
				springJoint.connectedBody.AddForce(0f, flickspeed.y * mousey, 0f);
				springJoint.connectedBody.AddForce(flickspeed.x * mousey, 0f, 0f);
				springJoint.connectedBody.AddForce(0f, 0f, mousez);
				// Detaching the body ends the spring pull so the ball flies freely.
				springJoint.connectedBody = null;
				// Making the platform a trigger lets the thrown body pass through it.
				miniPlatform.GetComponent<Collider>().isTrigger = true;
				if (!TNTMode || PlayerPrefs.GetInt("selectedLevel") == 0)
				{
					ragdoll[1].SendMessage("activateWind");
				}
				SendMessage("findTarget");
				GameObject speedTxt = GameObject.Find("throwSpeed");
				speedTxt.GetComponent<Text>().text = "Throw Speed: " + flickspeed.ToString("f2");
				GetComponent<camera_Lookat>().enabled = true;
				StartCoroutine(snapPicture());
				// Disabling this component stops Update from starting another grab until a reset
				// enables it again.
				GetComponent<basketballThrow_TouchY>().enabled = false;
			}
		}
	}

	public virtual Camera FindCamera()
	{
		if (Camera.main)
		{
			return Camera.main;
		}
		return Camera.main;
	}

	public virtual void enablingRagdoll()
	{
		// enableRag makes the switch to physics run once per spawned player; resets clear it.
		if (!enableRag)
		{
			enableRag = true;
			// Removing the Animator stops animation from overriding the physics-driven bones.
			Destroy(mainCharacter.GetComponent<Animator>());
			foreach (Rigidbody body in ragdoll)
			{
				body.isKinematic = false;
				body.useGravity = true;
			}
			if (headRigid)
			{
				headRigid.isKinematic = false;
				headRigid.useGravity = true;
			}
			// Accessory groups are found by object name; hat and shoe children are switched only
			// when they carry a Rigidbody.
			purchasableheadRigid = GameObject.Find("Purchasable_Hats");
			for (int j = 0; j < purchasableheadRigid.transform.childCount; j++)
			{
				if (purchasableheadRigid.transform.GetChild(j).GetComponent<Rigidbody>())
				{
					purchasableheadRigid.transform.GetChild(j).GetComponent<Rigidbody>().isKinematic = false;
					purchasableheadRigid.transform.GetChild(j).GetComponent<Rigidbody>().useGravity = true;
				}
			}
			rightHandRigid = GameObject.Find("Right_Hand_Acc");
			for (int k = 0; k < rightHandRigid.transform.childCount; k++)
			{
				rightHandRigid.transform.GetChild(k).GetComponent<Rigidbody>().isKinematic = false;
				rightHandRigid.transform.GetChild(k).GetComponent<Rigidbody>().useGravity = true;
			}
			leftHandRigid = GameObject.Find("Left_Hand_Acc");
			for (int l = 0; l < leftHandRigid.transform.childCount; l++)
			{
				leftHandRigid.transform.GetChild(l).GetComponent<Rigidbody>().isKinematic = false;
				leftHandRigid.transform.GetChild(l).GetComponent<Rigidbody>().useGravity = true;
			}
			rightFootRigid = GameObject.Find("Shoes_Right");
			for (int m = 0; m < rightFootRigid.transform.childCount; m++)
			{
				if (rightFootRigid.transform.GetChild(m).GetComponent<Rigidbody>())
				{
					rightFootRigid.transform.GetChild(m).GetComponent<Rigidbody>().isKinematic = false;
					rightFootRigid.transform.GetChild(m).GetComponent<Rigidbody>().useGravity = true;
				}
			}
			leftFootRigid = GameObject.Find("Shoes_Left");
			for (int n = 0; n < leftFootRigid.transform.childCount; n++)
			{
				if (leftFootRigid.transform.GetChild(n).GetComponent<Rigidbody>())
				{
					leftFootRigid.transform.GetChild(n).GetComponent<Rigidbody>().isKinematic = false;
					leftFootRigid.transform.GetChild(n).GetComponent<Rigidbody>().useGravity = true;
				}
			}
		}
	}

	public virtual void spawnPlayer()
	{
		// The spawned object is named Player and becomes mainCharacter, replacing any earlier
		// reference.
		GameObject player = Instantiate(ragdollPrefab, spawnLocation.position, spawnLocation.rotation);
		player.name = "Player";
		mainCharacter = player;
		characterPrefsScript.SendMessage("resetScriptStart");
		print(mainCharacter.name);
		ragdoll[0] = player.transform.Find("Root_jnt/Hips_jnt").GetComponent<Rigidbody>();
		ragdoll[1] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody>();
		ragdoll[2] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody>();
		ragdoll[3] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[4] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[5] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[6] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[7] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[8] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody>();
		// Each ragdoll slot is looked up by a fixed bone path, so the prefab hierarchy must match
		// these paths.
		ragdoll[9] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody>();
		ragdoll[10] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody>();
		headRigid = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head/Hat_jnt").GetComponent<Rigidbody>();
	}

	public virtual void resetPlayer()
	{
		// Shared TNTMode flag decides whether the TNT object is reset too.
		if (TNTMode)
		{
			tntScript.SendMessage("resetTNT");
		}
		// Restores the rotation captured in Start, undoing any turn made by camera_Lookat during
		// the throw.
		transform.localEulerAngles = startRot;
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<camera_Lookat>().enabled = false;
		GetComponent<basketballThrow_TouchY>().enabled = true;
		// Clearing this lets the next grab switch the new player to ragdoll physics.
		enableRag = false;
		miniPlatform.GetComponent<Collider>().isTrigger = false;
	}

	/// <summary>
	/// Same reset as resetPlayer, plus it asks the Tutorial object to show itself.
	/// </summary>
	public virtual void resetPlayerGameOver()
	{
		if (TNTMode)
		{
			tntScript.SendMessage("resetTNT");
		}
		transform.localEulerAngles = startRot;
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<camera_Lookat>().enabled = false;
		GetComponent<basketballThrow_TouchY>().enabled = true;
		enableRag = false;
		GameObject tutorial = GameObject.Find("Tutorial");
		tutorial.SendMessage("showTutorial");
		miniPlatform.GetComponent<Collider>().isTrigger = false;
	}

	public virtual System.Collections.IEnumerator snapPicture()
	{
		GameObject actionCam = GameObject.Find("CameraAction_Screenshot");
		// The 1.5 second wait and screenshot happen only if the screenshot camera exists in the
		// scene.
		if (actionCam != null)
		{
			yield return new WaitForSeconds(1.5f);
			actionCam.SendMessage("newScreen");
		}
	}

	public virtual void Main()
	{
	}
}
