using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class basketballThrow_hinge : MonoBehaviour {	 	
	public float spring = 50;
	public float damper = 5;
	public float drag = 10;
	public float angularDrag = 5;
	public float distance = 0.2f;
	public float minDist;
	public float maxDist;
	public bool attachToCenterOfMass;
	public float spinforce = 10;
	public float maxAngVel = 10;
	public Camera backcam;
	
	float difficultyfloat;
	
	private HingeJoint newHinge;
	private float conversionray;
	private float conversionray2;
	private float mouseylock;
	private float mousezlock;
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

	public void Awake (){
		spawnPlayer();
	}
	public void Start(){
		windFlags();
	}
	
	public void LateUpdate (){
		// Input is ignored unless time runs at normal speed, which blocks grabbing while paused.
		if(Time.timeScale == 1) {
			// if mouse button (left hand side) pressed instantiate a raycast
			if (Input.GetMouseButtonDown (0)) {
				
				Camera mainCamera = FindCamera();
				
				// the object identified by hitting mouse in space goes into hit
				RaycastHit hit;
				
				// the hit is sent through RaycastHit's magic, which needs a ray from camera to what has been hit in world space.
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 220, 9)){
					// if object hit is structured with rigidbody and isn't the camera bounds...
					if(hit.rigidbody && hit.transform.tag != "camCollider"){
						// Runs before the hinge is attached so the limbs are non-kinematic and can
						// be pulled; it only acts on the first grab after a spawn.
						enablingRagdoll();

						// if newHinge not present...
						if (!newHinge){
							// this creates a new gameobject (obviously)
							var go = new GameObject ("Rigidbody dragger");
							
							// this converts "select object" into rigidbody dragger?
							var body = go.AddComponent<Rigidbody>();
							
							// sets an arbitrary weight
							body.mass = 500;
							
							// allows other physics to exert force on this "dragger" - think magnet that isn't there
							newHinge = go.AddComponent<HingeJoint>();
							
							// cancels out other forces on this gameobject, to ensure movement is controlled
							body.isKinematic = true;
						}
						
						// moves the newly created dragger to the place in world space that was clicked
						newHinge.transform.position = hit.point;
						
						if(attachToCenterOfMass){
							
							// ragdoll[1] is the Body_jnt rigidbody; the anchor is converted into
							// the dragger's local space because HingeJoint.anchor is local.
							var anchor = ragdoll[1].transform.TransformDirection (ragdoll[1].centerOfMass) + ragdoll[1].transform.position;
							anchor = newHinge.transform.InverseTransformPoint(anchor);
							newHinge.anchor = anchor;
						}
						else{
							newHinge.anchor = Vector3.zero;
						}
						
						// tells the newly created dragger that it's for attachment to this object
						newHinge.connectedBody = ragdoll[1];
						
						// start where you are, and continue moving forwards in the X & Y axis
						StartCoroutine("DragObject", hit.distance);
					}
				}
				
				
			}
			
		}
		
	}
	
	public void adjustZ(float z){
		zplayerpower = z;
		PlayerPrefs.SetFloat("zplayerpower",zplayerpower);
	}
	
	public void adjustY(float y){
		yplayerpower = y;
		PlayerPrefs.SetFloat("yplayerpower",yplayerpower);
	}
	
	/// <summary>
	/// Unlike the other setters, this value is not saved to PlayerPrefs, so it resets with the
	/// scene.
	/// </summary>
	public void adjustX(float x){
		forceMult = x;	
	}
	
	public void adjustSens(float sens){
		yClamp = sens;
		PlayerPrefs.SetFloat("yClamp",yClamp);
		// Requires an object named ClampMouseTXT with a Text component, or this throws.
		GameObject clampTxt = GameObject.Find("ClampMouseTXT");
		clampTxt.GetComponent<Text>().text = yClamp.ToString("f1");
	}
	
	public void setWindSpeed(float speed){
		ragdoll[1].SendMessage("setWindSpeed",speed);
	}
	
	public IEnumerator DragObject (float distance) {
		// store the initial drag properties for the last connectedBody
		// and change them so that the "ragdoll" doesn't start spinning like a record at 78 rpm
		
		var oldDrag = newHinge.connectedBody.drag;
		// The values saved here are restored on release, so the raised grab drag does not persist
		// into the throw.
		var oldAngularDrag = newHinge.connectedBody.angularDrag;
		newHinge.connectedBody.drag = drag;
		newHinge.connectedBody.angularDrag = angularDrag;
		
		var mainCamera = FindCamera();
		
		float mousey = 0;
		float mousex = 0;
		float mousez = 0;
		
		while (Input.GetMouseButton (0)) {		

			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			conversionray = ray.direction.y + 1.3f;
			
			// the - of the above makes up 45 degrees, 35 degrees are still supposed to be available (+45)
			// we take that away and get 80 instead of 90, we multiply this number by 0.6875 making 
			// 55 instead of 45 which votes it at 90 degrees - 55 degrees (can still aim down to 35 degs)
			conversionray2 = (55 /(1 - ray.direction.y + 0.24f));
			
			newHinge.transform.position = ray.GetPoint (distance); 
			// Only upward mouse motion counts: negative Mouse Y is clamped to 0, and the saved
			// yClamp caps the speed, so a missing yClamp key gives 0 and no throw force.
			var ySense = Mathf.Clamp(Input.GetAxis("Mouse Y"),0, PlayerPrefs.GetFloat("yClamp"));
			GameObject speedTxt = GameObject.Find("throwSpeed");
			speedTxt.GetComponent<Text>().text = "Throw Speed: " + ySense.ToString ("f2");
			// Force is read from PlayerPrefs, not the fields, so a power set through
			// adjustZ/adjustY takes effect only after being saved there.
			mousez = ySense  * PlayerPrefs.GetFloat("zplayerpower"); 
			mousey = ySense  * PlayerPrefs.GetFloat("yplayerpower");
	
			
			mousex = Input.GetAxis("Mouse X");
			
			// The lock values keep the peak force seen during the drag and decay toward 0 while
			// above 1; the throw itself uses the last frame's mousey/mousez, not these peaks.
			if (mousez > mousezlock){
				mousezlock = mousez;
			}
			
			if (mousey > mouseylock){
				mouseylock = mousey;
			}
			
			if (mousezlock >1){
				mousezlock = Mathf.Lerp(mousezlock,0,Time.deltaTime*4); 
			} 
			
			if (mouseylock >1){
				mouseylock = Mathf.Lerp(mouseylock,0,Time.deltaTime*4); 
			}  
			
			yield return null;
		}
		
		// Reached once the button is released; the wait puts the forces into the physics step
		// rather than mid-frame.
		if (!Input.GetMouseButton (0)) {
			// wait "until next update" ensures value updates at proper spot in Update schedule - think of it as TweenComplete
			yield return new WaitForFixedUpdate();
			
			// speed up the rigidbody "dragger" using short distance and speed between click/release. 
			// Also works out Z distance during throw - in mousey value
			
			newHinge.connectedBody.AddForce( 0 , mousey , 0 );
			
			newHinge.connectedBody.AddForce( 0, 0 , mousez);

			print("yForce: " + mousey + " , " + "zForce: " + mousez);
			
			// adding this in here to allow for left and right curviture will give users management of "wind"
			// will propel to the left or right slightly depending on the speed from the left to right on the X axis
	
			newHinge.connectedBody.AddForce(mousex * forceMult, 0 , 0);

			// Drag is restored before the body is released, then zeroed below for every limb so
			// the flight is not slowed.
			newHinge.connectedBody.drag = oldDrag;
			newHinge.connectedBody.angularDrag = oldAngularDrag;
			newHinge.connectedBody = null;
			
			// Send message to game controller...
			gameObject.SendMessage("thrown");
			miniPlatform.GetComponent<Collider>().isTrigger = true;
			ragdoll[1].SendMessage("activateWind");

			// Indices 0 to 10 must match the eleven bodies assigned in spawnPlayer; the array
			// needs at least eleven slots.
			ragdoll[0].drag = 0;
			ragdoll[1].drag = 0;
			ragdoll[2].drag = 0;
			ragdoll[3].drag = 0;
			ragdoll[4].drag = 0;
			ragdoll[5].drag = 0;
			ragdoll[6].drag = 0;
			ragdoll[7].drag = 0;
			ragdoll[8].drag = 0;
			ragdoll[9].drag = 0;
			ragdoll[10].drag = 0;

			GetComponent<basketballThrow_hinge>().enabled = false;
		}
		 
	}
	
	public Camera FindCamera () { 
		
		if (Camera.main){
		return Camera.main;
		}
		else{
		 return Camera.main;
		} 
	}

	public void enablingRagdoll(){

		// Removing the Animator hands the pose over to physics; the flag keeps this from repeating
		// until resetPlayer clears it.
		if(!enableRag){

			enableRag = true;
			Destroy(mainCharacter.GetComponent<Animator>());

			foreach(Rigidbody n in ragdoll){
				n.isKinematic = false;
				n.useGravity = true;
			}	

		}

	}
	public void spawnPlayer(){
		var player = Instantiate(ragdollPrefab, spawnLocation.position, spawnLocation.rotation);
		player.name = "Player";
		mainCharacter = player;
		print(mainCharacter.name);
		
		// These paths must match the prefab hierarchy; a renamed joint makes Find return null and
		// the GetComponent call throws.
		ragdoll[0] = player.transform.Find("Root_jnt/Hips_jnt").GetComponent<Rigidbody>();
		ragdoll[1] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody>();
		ragdoll[2] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody>();
		
		ragdoll[3] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody>();
		
		ragdoll[4] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody>();
		
		
		ragdoll[5] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody>();
		
		ragdoll[6] = player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody>();
		
		
		ragdoll[7] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody>();
		
		ragdoll[8] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody>();		
				
		ragdoll[9] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody>();
		
		ragdoll[10] = player.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody>();
		
		// Every limb starts with the grab drag so the character hangs still before the throw.
		ragdoll[0].drag = drag;
		ragdoll[1].drag = drag;
		ragdoll[2].drag = drag;
		ragdoll[3].drag = drag;
		ragdoll[4].drag = drag;
		ragdoll[5].drag = drag;
		ragdoll[6].drag = drag;
		ragdoll[7].drag = drag;
		ragdoll[8].drag = drag;
		ragdoll[9].drag = drag;
		ragdoll[10].drag = drag;			
	}
	
	/// <summary>
	/// Order matters: the old body is destroyed and the new one spawned before anything sends
	/// messages to ragdoll entries.
	/// </summary>
	public void resetPlayer(){
		Destroy(mainCharacter);
		spawnPlayer();
		cameraAction.SendMessage("returnCamera");
		GetComponent<basketballThrow_hinge>().enabled = true;	
		enableRag = false;
		miniPlatform.GetComponent<Collider>().isTrigger = false;

		windFlags();
	}


    public void windFlags(){
		print(wind.windMPH);
    	for (var i = 0; i < flags.Length; i++) {
            // this controls cloth acceleration...
            flags[i].GetComponent<Cloth>().externalAcceleration = (windPos.transform.forward * 10) * wind.windMPH;
            // The integer overload of Random.Range gives whole numbers 0 to 14 per axis.
            flags[i].GetComponent<Cloth>().randomAcceleration = new Vector3(Random.Range(0, 15), Random.Range(0, 15), Random.Range(0, 15));
		}     
    }

}
