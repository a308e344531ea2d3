/*
 * Spawns a ragdoll player from a prefab, lets the mouse grab its body through a temporary spring
 * joint, and on release turns upward mouse motion into forces that launch it. Awake spawns the
 * player and fills the ragdoll array before Start sets up the flags and records the starting
 * rotation. Update starts a grab only on a click that hits a rigidbody, and the DragObject
 * coroutine then runs each frame until the button is released. After the throw, control passes to
 * camera_Lookat and this component disables itself; resetPlayer reverses that hand-off and
 * respawns. The adjust methods save tuning values in PlayerPrefs, and the throw reads them back
 * from there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class basketballThrow : MonoBehaviour
{
    public float spring = 50.0f;
    public float damper = 5.0f;
    public float drag = 10.0f;
    public float angularDrag = 5.0f;
    public float distance = 0.2f;
    // If you are using the distance as its intended use then you should
    // set the min and max distance fields to the same value as distance.
    public float minDist = 0.0f; // defualt 0
    public float maxDist = 0.0f; // default 0
    public bool attachToCenterOfMass = false;
    public float maxXY;
    public Camera backcam;
    float difficultyfloat;
    public float spinforce = 10.0f;
    public float maxAngVel = 10.0f;

    // springJoint is the temporary GameObject used to control the
    // physics while dragging a Rigidbody object around.
    SpringJoint springJoint;

    float conversionray;
    float conversionray2;

    float mouseylock;
    float mousezlock;
    public float yplayerpower;
    public float zplayerpower;
    public float forceMult;
    public GameObject mainCharacter;
    /// <summary>
    /// Needs at least 11 slots. spawnPlayer fills indices 0 to 10 by bone path, and index 1 is the
    /// body that the joint pulls and the throw forces push.
    /// </summary>
    public Rigidbody[] ragdoll;
    /// <summary>
    /// Makes enablingRagdoll remove the Animator only once per spawn. resetPlayer clears it again.
    /// </summary>
    public bool enableRag;
    public Transform spawnLocation;
    public GameObject ragdollPrefab;
    public GameObject cameraAction;
    public GameObject miniPlatform;

    /// <summary>
    /// DragObject reads the saved "yClamp" preference rather than this field. If nothing has been
    /// saved, GetFloat returns 0 and the throw speed is clamped to 0.
    /// </summary>
    public float yClamp;

    public Transform windPos;
    public GameObject[] flags;

    public void Awake()
    {
        spawnPlayer();
    }

    public void Start()
    {
        windFlags();
        // Captured so resetPlayer can put this object back at the rotation it had at start.
        startRot = transform.localEulerAngles;
    }

    /// <summary>
    /// The throw speed built up while dragging. resetPlayer does not reset it.
    /// </summary>
    float ySense;
    Vector3 startRot;

    public void Update()
    {

        // Grabs only begin while time runs at normal speed, so nothing starts while time is scaled
        // to 0.
        if(Time.timeScale == 1)
        {
            if (!Input.GetMouseButtonDown(0))
                return;

            var cam = FindCamera();
            RaycastHit hit = new RaycastHit();

            // The 9 is a layer bitmask, so the ray checks only layers 0 and 3, up to 220 units
            // away.
            if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 220, 9) )
                return;

            // Any rigidbody hit starts a grab, but the joint always connects to ragdoll[1],
            // whichever part was clicked.
            if (hit.rigidbody && hit.transform.tag != "camCollider")
            {
                enablingRagdoll();

                // The dragger is created once and reused. Being kinematic, it goes exactly where
                // it is placed each frame, and the spring pulls the connected body after it.
                if (!springJoint)
                {
                    var go = new GameObject("Rigidbody dragger");
					Rigidbody body = go.AddComponent<Rigidbody>();
                    body.mass = 500;
                    springJoint = go.AddComponent<SpringJoint>();
                    body.isKinematic = true;
                }

                springJoint.transform.position = hit.point;

                if (attachToCenterOfMass)
                {
                    // The centre of mass is turned into a world point, then into the dragger's
                    // local space, because the joint anchor is expressed in the dragger's space.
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

                // Passing the hit distance keeps the dragger at the same depth along the mouse ray
                // for the whole drag.
                StartCoroutine("DragObject", hit.distance);
            }
        }



    }

    public void adjustZ(float z)
    {
        zplayerpower = z;
        PlayerPrefs.SetFloat("zplayerpower", zplayerpower);
    }

    public void adjustY(float y)
    {
        yplayerpower = y;
        PlayerPrefs.SetFloat("yplayerpower", yplayerpower);
    }

    /// <summary>
    /// float.Parse throws on text that is not a number.
    /// </summary>
    public void adjustYString(string y)
    {
        yplayerpower = float.Parse(y);
        PlayerPrefs.SetFloat("yplayerpower", yplayerpower);
    }

    public void adjustZString(string z)
    {
        zplayerpower = float.Parse(z);
        PlayerPrefs.SetFloat("zplayerpower", zplayerpower);
    }

    public void adjustMouseClamp(string sens)
    {
        yClamp = float.Parse(sens);
        PlayerPrefs.SetFloat("yClamp", yClamp);
    }

    public void adjustSensitivity(string sensitivity)
    {
        PlayerPrefs.SetFloat("Sensitivity", float.Parse(sensitivity));
    }

    

    /// <summary>
    /// Unlike the other setters, this value is not saved. It scales the sideways force directly.
    /// </summary>
    public void adjustX(float x)
    {
        forceMult = x;

    }

    public void adjustSens(float sens)
    {
        yClamp = sens;
        PlayerPrefs.SetFloat("yClamp", yClamp);
        var clampTxt = GameObject.Find("ClampMouseTXT");
        // For example, 12.345 is shown as "12.3".
        clampTxt.GetComponent<Text>().text = yClamp.ToString("f1");
    }


    public void setWindSpeed(float speed)
    {
        // SendMessage passes the speed to whatever component on ragdoll[1] has a setWindSpeed
        // method.
        ragdoll[1].SendMessage("setWindSpeed", speed);
    }

    public IEnumerator DragObject(float distance)
    {
            float mousex = 0;
            // Saved here so the body's own drag can be restored after the throw.
            var oldDrag = springJoint.connectedBody.drag;
            var oldAngularDrag = springJoint.connectedBody.angularDrag;
            springJoint.connectedBody.drag = drag;
            springJoint.connectedBody.angularDrag = angularDrag;
            var mainCamera = FindCamera();
            springJoint.minDistance = minDist;
            // These replace the maxDistance set in Update with the min and max fields.
            springJoint.maxDistance = maxDist;

            while (Input.GetMouseButton(0))
            {

                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                conversionray = ray.direction.y + 1.3f;
            conversionray2 = 55 / (1 - ray.direction.y + .24f);
                // The dragger follows the cursor at the grab depth, so the spring drags the body
                // toward the mouse.
                springJoint.transform.position = ray.GetPoint(distance);

               
                // Only upward mouse motion adds throw speed; dividing by deltaTime turns per-frame
                // movement into a rate, and a larger "Sensitivity" value lowers it; unsaved, it is 1.
                if (Input.GetAxis("Mouse Y") > 0)
                    ySense += Input.GetAxis("Mouse Y") / (Time.deltaTime) / PlayerPrefs.GetFloat("Sensitivity", 1);
                else
                    ySense = Mathf.Lerp(ySense, 0, Time.deltaTime * 10);

                // Only the last frame's horizontal movement is kept, so the sideways push depends
                // on the motion just before release.
                mousex = Input.GetAxis("Mouse X");

            var speedTxt = GameObject.Find("throwSpeed");
            speedTxt.GetComponent<Text>().text = "Throw Speed: " + ySense.ToString("f2");

                // For example, with yClamp 20 a speed of 35 becomes 20.
                ySense = Mathf.Clamp(ySense, 0, PlayerPrefs.GetFloat("yClamp"));

                if (mouseylock > 1)
                mouseylock = Mathf.Lerp(mouseylock, 0, Time.deltaTime * 4);

                yield return null;
            }

            if (!Input.GetMouseButton(0))
            {
                // All 11 parts are stopped so the launch forces act on a body at rest instead of
                // adding to the drag motion.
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

                // For example, a speed of 10 with zplayerpower 50 gives 500 units of force along
                // world z, applied with the default Force mode.
                var mousez = ySense * PlayerPrefs.GetFloat("zplayerpower");
                var mousey = ySense * PlayerPrefs.GetFloat("yplayerpower");

                var speedTxt2 = GameObject.Find("throwSpeed");
                speedTxt2.GetComponent<Text>().text = "Throw Speed: " + ySense.ToString("f2");
                springJoint.connectedBody.AddForce(0, mousey, 0);
                springJoint.connectedBody.AddForce(0, 0, mousez);
                springJoint.connectedBody.AddForce(mousex * forceMult, 0, 0);


                // We are done. Set values back to their original values
                springJoint.connectedBody.drag = oldDrag;
                springJoint.connectedBody.angularDrag = oldAngularDrag;
                // The dragger object stays in place and is reused by the next grab.
                springJoint.connectedBody = null;

                // Turning the platform into a trigger lets the ragdoll fall through it.
                // resetPlayer turns it back.
                miniPlatform.GetComponent<Collider>().isTrigger = true;

                ragdoll[1].SendMessage("activateWind");
                SendMessage("findTarget");
                GetComponent<camera_Lookat>().enabled = true;
                // Disabling this component stops Update from starting another grab until
                // resetPlayer enables it.
                GetComponent<basketballThrow>().enabled = false;
            }
     }

    public Camera FindCamera()
    {
        return Camera.main;

    }

    /// <summary>
    /// Removing the Animator stops animation from driving the bones, and the loop hands every part
    /// over to physics.
    /// </summary>
    public void enablingRagdoll() //enables the ragdoll
    {

        if (!enableRag)
        {
            enableRag = true;
            Destroy(mainCharacter.GetComponent<Animator>());
            for(int i = 0, j = ragdoll.Length; i<j; i++)
            {
                ragdoll[i].isKinematic = false;
                ragdoll[i].useGravity = true;
            }
    }

    }

    public void spawnPlayer()
    {
        var ragdollspawn = Instantiate(ragdollPrefab, spawnLocation.position, spawnLocation.rotation);
        ragdollspawn.name = "Player";
        mainCharacter = ragdollspawn;
        print(mainCharacter.name);

        
        // These paths must match the prefab's hierarchy. If one is missing, Find returns null and
        // the GetComponent call throws.
        ragdoll[0] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt").GetComponent<Rigidbody>();
        ragdoll[1] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody>();
        ragdoll[2] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody>();
        ragdoll[3] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody>();
        ragdoll[4] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody>();
        ragdoll[5] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody>();
        ragdoll[6] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody>();
        ragdoll[7] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody>();
        ragdoll[8] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody>();
        ragdoll[9] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody>();
        ragdoll[10] = ragdollspawn.transform.Find("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody>();

    }

    public void resetPlayer()
    {
        transform.localEulerAngles = startRot;
        // Destroy takes effect at the end of the frame, and spawnPlayer refills the ragdoll array
        // with the new instance's bodies.
        Destroy(mainCharacter);
        spawnPlayer();
        cameraAction.SendMessage("returnCamera");
        GetComponent<camera_Lookat>().enabled = false;
        GetComponent<basketballThrow>().enabled = true;
        enableRag = false;
        miniPlatform.GetComponent<Collider>().isTrigger = false;
        windFlags();
    }

    public void windFlags()
    {
        for (int i = 0; i < flags.Length; i++)
        {

            // Wind pushes along windPos's forward axis at 10 times the static windMPH value.
            flags[i].GetComponent<Cloth>().externalAcceleration = windPos.transform.forward * 10 * wind.windMPH;
            // The integer overload of Random.Range excludes its maximum, so each axis gets a whole
            // number from 0 to 14.
            flags[i].GetComponent<Cloth>().randomAcceleration = new Vector3(Random.Range(0, 15), Random.Range(0, 15), Random.Range(0, 15));
        }

    }

}
