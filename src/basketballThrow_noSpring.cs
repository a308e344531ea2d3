/*
 * Spawns a ragdoll character, lets the player click it and drag its body with a joint, and on
 * mouse release throws it with forces scaled by upward mouse motion. Awake spawns the character
 * and fills the ragdoll array from hierarchy paths; a click in LateUpdate turns on ragdoll physics
 * and starts the DragObject coroutine. DragObject moves the joint's kinematic anchor along the
 * mouse ray each frame; on release it applies the forces, restores drag and disables this
 * component. resetPlayer respawns the character, re-enables the script and reapplies flag wind.
 * Tuning values set by the adjust methods are saved to PlayerPrefs and read back during the drag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
[System.Serializable]
public class basketballThrow_noSpring : MonoBehaviour
{
	public float spring;
	public float damper;
	public float drag;
	public float angularDrag;
	public float distance;
	public int throwForce;
	public int throwRange;
	public bool attachToCenterOfMass;
	public float spinforce;
	public float maxAngVel;
	public Camera backcam;
	private float difficultyfloat;
	private ConfigurableJoint configurableJoint;
	private float conversionray;
	private float conversionray2;
	private float mouseylock;
	private float mousezlock;
	public float springMass;
	public float yplayerpower;
	public float zplayerpower;
	public float forceMult;
	public GameObject mainCharacter;
	public Rigidbody[] ragdoll;
	public bool enableRag;
	public Transform spawnLocation;
	public GameObject ragdollPrefab;
	public GameObject cameraAction;
	public GameObject miniPlatform;

	public float yClamp;

	public Transform windPos;
	public GameObject[] flags;

	/// <summary>
	/// Defaults for a freshly added component; values serialized in the inspector replace them when
	/// Unity loads the object.
	/// </summary>
	public basketballThrow_noSpring()
	{
		this.spring = 50f;
		this.damper = 5f;
		this.drag = 10f;
		this.angularDrag = 5f;
		this.distance = 0.2f;
		this.throwForce = 50000;
		this.throwRange = 100000;
		this.spinforce = 10f;
		this.maxAngVel = 10f;
	}
	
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
		// Clicks are handled only while timeScale is exactly 1, so a paused or slowed game ignores
		// them.
		if (UnityEngine.Time.timeScale == 1)
		{
			if (!Input.GetMouseButtonDown(0))
			{
				return;
			}
			Camera mainCamera = this.FindCamera();
			RaycastHit raycastHit = default(RaycastHit);
			if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out raycastHit, 220, 9))
			{
				return;
			}
			// The hit needs a rigidbody and must not carry the camCollider tag.
			if (!raycastHit.rigidbody || raycastHit.transform.tag == "camCollider")
			{
				return;
			}
			this.enablingRagdoll();
			// The dragger object is created on the first grab and reused afterwards; being
			// kinematic, it moves only when its position is set and pulls the connected body
			// through the joint.
			if (!this.configurableJoint)
			{
				GameObject go = new GameObject("Rigidbody dragger");
				Rigidbody body = go.AddComponent<Rigidbody>();
				body.mass = this.springMass;
				this.configurableJoint = go.AddComponent<ConfigurableJoint>();
				body.isKinematic = true;
			}
			this.configurableJoint.transform.position = raycastHit.point;
			if (this.attachToCenterOfMass)
			{
				// centerOfMass is local to ragdoll[1], so it is turned into a world point and then
				// into the dragger's local space for the joint anchor.
				Vector3 anchor = this.ragdoll[1].transform.TransformDirection(this.ragdoll[1].centerOfMass) + this.ragdoll[1].transform.position;
				anchor = this.configurableJoint.transform.InverseTransformPoint(anchor);
				this.configurableJoint.anchor = anchor;
			}
			else
			{
				this.configurableJoint.anchor = Vector3.zero;
			}
			// The joint always holds ragdoll[1], whichever rigidbody the ray hit.
			this.configurableJoint.connectedBody = this.ragdoll[1];
			// Passing the hit distance keeps the dragger at that depth along each later mouse ray.
			this.StartCoroutine("DragObject", raycastHit.distance);
		}
		
	}

	public virtual void adjustZ(float z)
	{
		zplayerpower = z;
		PlayerPrefs.SetFloat("zplayerpower", zplayerpower);
	}

	public virtual void adjustY(float y)
	{
		yplayerpower = y;
		PlayerPrefs.SetFloat("yplayerpower", yplayerpower);	
	}

	/// <summary>
	/// Unlike the Y and Z values, this multiplier is not saved to PlayerPrefs.
	/// </summary>
	public virtual void adjustX(float x)
	{
		forceMult = x;
	}

	public virtual void adjustSens(float sens)
	{
		// yClamp is the upper bound on Mouse Y during the drag; it needs an object named
		// ClampMouseTXT to show the value.
		yClamp = sens;
		PlayerPrefs.SetFloat("yClamp",yClamp);
		GameObject clampText = GameObject.Find("ClampMouseTXT");
		clampText.GetComponent<Text>().text = yClamp.ToString("f1");
	}

	public virtual void setWindSpeed(float speed)
	{
		ragdoll[1].SendMessage("setWindSpeed",speed);
	}

	public virtual IEnumerator DragObject(float distance)
	{
	    float mousez = 0f;
	    float mousey = 0f;
	    float mousex = 0f;

	    // Saved so the body's drag can be restored after the throw.
	    float oldDrag = this.configurableJoint.connectedBody.drag;
	    float oldAngularDrag = this.configurableJoint.connectedBody.angularDrag;
	    this.configurableJoint.connectedBody.drag = this.drag;
	    this.configurableJoint.connectedBody.angularDrag = this.angularDrag;
	    Camera mainCamera = FindCamera();

		while (Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			conversionray = ray.direction.y + 1.3f;

			conversionray2 = (55/(1 - ray.direction.y + .24f));

			this.configurableJoint.transform.position = ray.GetPoint(distance);
			// Downward motion clamps to 0; e.g. axis 3.5 with yClamp 2 gives 2, and with
			// zplayerpower 500 gives mousez 1000.
			float ySense = Mathf.Clamp(Input.GetAxis("Mouse Y"),0, PlayerPrefs.GetFloat("yClamp"));
			GameObject speedTxt = GameObject.Find("throwSpeed");
			speedTxt.GetComponent<Text>().text = "Throw Speed: " + ySense.ToString("f2");
			mousez = (ySense * PlayerPrefs.GetFloat("zplayerpower"));
			mousey = (ySense * PlayerPrefs.GetFloat("yplayerpower"));
			mousex = Input.GetAxis("Mouse X");
			// The lock fields keep the largest value seen and, once above 1, decay toward 0; lock
			// 10 with deltaTime 0.02 lerps by 0.08 to 9.2.
			if (mousez > this.mousezlock)
			{
				this.mousezlock = mousez;
			}
			if (mousey > this.mouseylock)
			{
				this.mouseylock = mousey;
			}
			if (this.mousezlock > 1)
			{
				this.mousezlock = Mathf.Lerp(this.mousezlock,0,Time.deltaTime*4);
			}
			if (this.mouseylock > 1)
			{
				this.mouseylock = Mathf.Lerp(this.mouseylock,0,Time.deltaTime*4);
			}

				yield return null;
			}
		if (!Input.GetMouseButton(0))
		{
			// Waiting for the fixed step lines the forces up with the physics update.
			yield return new WaitForFixedUpdate();
			// The forces use the values from the last frame of the drag.
			this.configurableJoint.connectedBody.AddForce(0, mousey, 0);
			this.configurableJoint.connectedBody.AddForce(0, 0, mousez);
			print("yForce: " + mousey + " , " + "zForce: " + mousez);
			this.configurableJoint.connectedBody.AddForce(mousex * forceMult, 0, 0);
			this.configurableJoint.connectedBody.drag = oldDrag;
			this.configurableJoint.connectedBody.angularDrag = oldAngularDrag;  
			// Releasing the connection stops the dragger from holding the body.
			this.configurableJoint.connectedBody = null;
			gameObject.SendMessage("thrown");
			// Making the platform collider a trigger lets the thrown body pass through it;
			// resetPlayer turns this back.
			miniPlatform.GetComponent<Collider>().isTrigger = true;
			ragdoll[1].SendMessage("activateWind");
			// With the component disabled, LateUpdate ignores clicks until resetPlayer re-enables
			// it.
			GetComponent<basketballThrow_noSpring>().enabled = false;
		}   
	}
	
	public virtual Camera FindCamera()
	{
		return Camera.main;
	}

	public virtual void enablingRagdoll()
	{
		// enableRag makes this run once per spawn; removing the Animator stops animation from
		// driving the bones once they are dynamic.
		if (!enableRag)
		{
			enableRag = true;
			Destroy(mainCharacter.GetComponent<Animator>());

				
			for (int i = 0; i < ragdoll.Length; i++)
			{
				Rigidbody body= ragdoll[i];
				body.isKinematic = false;
				body.useGravity = true;
			}
		}
	}

	public virtual void spawnPlayer()
	{
		// The ragdoll array must already have at least 11 slots; slot 1 is the body that the drag,
		// throw and wind use.
		GameObject character = Instantiate(ragdollPrefab,spawnLocation.position,spawnLocation.rotation);
		character.name = "Player";
		mainCharacter = character;
		print(mainCharacter.name);
		ragdoll[0]  = character.transform.Find("Root_jnt/Hips_jnt").GetComponent<Rigidbody>();
		ragdoll[1]  = character.transform.Find("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody>();
		ragdoll[2]  = character.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody>();
		ragdoll[3]  = character.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[4]  = character.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[5]  = character.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[6]  = character.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody>();
		ragdoll[7]  = character.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[8]  = character.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody>();
		ragdoll[9]  = character.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody>();
		ragdoll[10] = character.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody>();

	}

	public virtual void resetPlayer()
	{
		// Respawning refills the ragdoll array with the new character's bodies before enableRag is
		// cleared for the next grab.
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<basketballThrow_noSpring>().enabled = true;
		enableRag = false;
		miniPlatform.GetComponent<Collider>().isTrigger = false;
		windFlags();
	}

	public virtual void windFlags()
	{
		print(wind.windMPH);

		for (int i = 0; i < flags.Length; i++)
		{
			// Acceleration points along windPos forward with magnitude 10 times windMPH, so a
			// windMPH of 3 gives 30.
			flags[i].GetComponent<Cloth>().externalAcceleration = windPos.transform.forward * 10 * wind.windMPH;

			// Random.Range with int arguments returns integers 0 to 14 on each axis.
			flags[i].GetComponent<Cloth>().randomAcceleration = new Vector3(UnityEngine.Random.Range(0, 15), UnityEngine.Random.Range(0, 15), UnityEngine.Random.Range(0, 15));
		}
	}
}
