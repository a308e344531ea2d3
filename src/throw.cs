/*
 * Lets a mouse click pick a rigidbody under the cursor and hold it on a spring joint whose other
 * end is a kinematic dragger body, then throws it when the button is released. LateUpdate
 * raycasts, creates the dragger the first time, and rewires the joint to the hit body. The
 * DragObject coroutine then moves the dragger along the mouse ray each frame while the button is
 * held. Upward mouse motion is kept as a decaying peak in mousezlock, which becomes the forward
 * push on release, along with a sideways push and a spin chosen by the stored style preference.
 */
using UnityEngine;
using System.Collections;

// Requires a camera and the rigidbody to throw around
public class @throw : MonoBehaviour
{
    public float spring = 50.0f;
    public float damper = 5.0f;
    public float drag = 10.0f;
    public float angularDrag = 5.0f;
    public int distance = 0;
    public int throwForce = 50000;
    public int throwRange = 100000;
    public bool attachToCenterOfMass = false;
    public float maxAngVel = 10f;
    private SpringJoint springJoint;

    public float conversionray;
    public float conversionray2;  
	public float mousezlock;
    public float mouseylock;
   
    public int horseshoecount;
    public GUIText speedz;
  public GUIText speedy;
    public float yplayerpower;
    public float zplayerpower;
   


    public virtual void Start()
    {
       mousezlock = 0;
        
        // Start overwrites any Inspector values for both power fields.
        yplayerpower = 1200;
        zplayerpower = 20.5f;
		
		
    }





    public virtual void LateUpdate()
    {
		
		
		
        // Make sure the user pressed the mouse down
        if (!Input.GetMouseButtonDown(0))
            return;

        Camera mainCamera = FindCamera();

        // We need to actually hit an object
        RaycastHit hit =new RaycastHit();
        // Only objects within 220 units along the cursor ray can be picked.
        if (!Physics.Raycast (mainCamera.ScreenPointToRay (Input.mousePosition), out hit, 220))
            return;
        // We need to hit a rigidbody
        if (!hit.rigidbody)
            return;


        // The dragger is made once and kept, so later picks only reconnect its joint.
        if (!springJoint)
        {
            GameObject go = new GameObject("Rigidbody dragger");
            Rigidbody body = go.AddComponent<Rigidbody>();
            springJoint = go.AddComponent<SpringJoint>();
     
            go.transform.position = new Vector3(0f, 9f, 3.27f);
            // A kinematic dragger is moved by setting its position and is never pulled back by the
            // joint.
            body.isKinematic = true;
        }
        Vector3 localAnchor = hit.rigidbody.transform.TransformDirection(hit.rigidbody.centerOfMass) + hit.rigidbody.transform.position; //This gets the center of mass of the rigidbody and converts it to a local anchor for the spring joint
        localAnchor = springJoint.transform.InverseTransformPoint(localAnchor); //Finally converts the position to local (for use with local objects)
        springJoint.anchor = localAnchor;



        springJoint.connectedBody = hit.rigidbody;
        springJoint.spring = spring;
        springJoint.damper = damper;
        // Inside a maxDistance of 0.1 the spring applies no force, so the body can rest slightly
        // off the anchor.
        springJoint.maxDistance = 0.1f;
        print(hit.distance);

        StartCoroutine("DragObject", hit.distance);
    }

    public virtual IEnumerator DragObject()
    {
        float mousex = 0;

        float dragDistance  = 0.2f;
   
        yield return new WaitForFixedUpdate();
        // The body's own drag values are saved so they can be restored on release, which limits
        // the heavier drag to the time the body is held.
        float oldDrag = springJoint.connectedBody.drag;
        float oldAngularDrag = springJoint.connectedBody.angularDrag;
        springJoint.connectedBody.drag = drag;
        springJoint.connectedBody.angularDrag = angularDrag;
		
		
		Camera mainCamera = FindCamera();


        distance = (int)dragDistance;
        while (Input.GetMouseButton(0))
      

        {



            Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
          
            springJoint.GetComponent<Rigidbody>().isKinematic = true;
            // The ray's y direction lies between -1 and 1, so this ranges from 0.3 to 2.3 and
            // never reaches zero; aiming lower gives a smaller divisor and a larger mousey.
            conversionray = ray.direction.y + 1.3f;
            conversionray2 = 52 / (1 - ray.direction.y + 0.24f);

            // The dragger sits 12 units along the cursor ray, so the held body follows the pointer
            // at a fixed depth.
            springJoint.transform.position = ray.GetPoint(12);
            springJoint.connectedBody.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;



            float mousez;
            // Upward mouse motion sets the forward strength; for example, an axis reading of 2
            // gives 2 × 20.5 = 41.
            mousez = ((Input.GetAxis("Mouse Y") * zplayerpower));




            float mousey;
                mousey = ((Input.GetAxis("Mouse Y") * yplayerpower) / conversionray); //ypower







 



                mousex = Input.GetAxis("Mouse X");
            // Only a new peak replaces the lock, so the strongest recent flick is kept rather than
            // the last frame's motion.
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

                // With t = deltaTime × 4, a frame at 60 fps gives t ≈ 0.067, so a lock of 41 falls
                // to about 38.3; once it is at or below 1 it stops decaying.
                mousezlock = Mathf.Lerp(mousezlock, 0, Time.deltaTime * 4);

            }

            if (mouseylock > 1)
            {

                mouseylock = Mathf.Lerp(mouseylock, 0, Time.deltaTime * 4);

            }

    



            yield return null;
        }

        // We released the mouse -> release the connected body
        if (Input.GetMouseButton(0) == false)
        {

            yield return new WaitForFixedUpdate();

            // Rotation is unfrozen before any forces are applied, so the style torque can spin the
            // body.
            springJoint.connectedBody.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            // The forward force is six times the decayed peak; a lock of 38 gives 228 along z.
            springJoint.connectedBody.AddForce(0,0,mousezlock*6);
            // mousex holds only the last frame's Mouse X reading, and it is applied negated along
            // x.
            springJoint.connectedBody.AddForce(-mousex, 0, 0);

            // A style of "left" adds a torque of 15 × 115 = 1725 about -x, and "up" adds 15 × 225
            // = 3375 about y; any other value adds no spin.
            if (PlayerPrefs.GetString("style") == "left")            
            springJoint.connectedBody.AddTorque(Vector3.left * 15* 115);
            if (PlayerPrefs.GetString("style") == "up")            
            springJoint.connectedBody.AddTorque(Vector3.up * 15 *225);
            springJoint.connectedBody.drag=oldDrag;
            springJoint.connectedBody.angularDrag = oldAngularDrag;
                // Clearing connectedBody lets the body go, while the dragger stays in place for
                // the next pick.
                springJoint.connectedBody = null;
           
        }
    }

    public virtual Camera FindCamera()
    {
        // A Camera on this object is used first; otherwise the enabled camera tagged MainCamera is
        // used.
        if (GetComponent<Camera>())
            return GetComponent<Camera>();
        else
            return Camera.main;
    }

    public virtual void Main()
    {
    }
}
