/*
 * Lets a hat or shoe piece break off the character after a camCollider-tagged trigger touches it.
 * Start makes an existing rigidbody nearly weightless. On the first such contact the piece gets
 * its own rigidbody of mass 1 and a fixed joint to an ancestor's rigidbody, and the joint snaps
 * once its break force is exceeded. The ancestor used and the break force depend on the parent's
 * name or the object's own name.
 */
using UnityEngine;

public class yardSaleColl : MonoBehaviour
{
    private FixedJoint charJoint;
    private bool yardSaleBool;
    private int attachInt;
    public float theBreakForce;

    public virtual void Start()
    {
        charJoint = GetComponent<FixedJoint>();

        // Only a rigidbody that is already present is made lighter; pieces without one receive
        // theirs on contact.
        if (GetComponent<Rigidbody>())
        GetComponent<Rigidbody>().mass = 0.0010f;
    }

    public virtual void Update()
    {
    }

    public virtual void EnableYardSale()
    {
        yardSaleBool = true;
        print("yardsaleisActive");
    }

    public virtual void DisableYardSale()
    {
        yardSaleBool = false;
    }

    public virtual void OnTriggerEnter(Collider coll)
    {
       
        // attachInt is private and only ever incremented, so each piece attaches at most once.
        if(attachInt < 1)
        if (coll.gameObject.tag == "camCollider")
        {
            attachInt ++;

            // Shoes connect to the great-grandparent's rigidbody with twice the configured break
            // force; for example, theBreakForce 500 gives 1000.
            if (this.transform.parent.name == "Shoes_Left")
            {
                this.gameObject.AddComponent<Rigidbody>();
                this.gameObject.GetComponent<Rigidbody>().mass = 1;
                this.gameObject.GetComponent<Rigidbody>().angularDrag = 0;
                this.gameObject.AddComponent<FixedJoint>();
                this.gameObject.GetComponent<FixedJoint>().breakForce = theBreakForce*2;
                this.gameObject.GetComponent<FixedJoint>().connectedBody = this.transform.parent.transform.parent.transform.parent.GetComponent<Rigidbody>();
               // Turning off isTrigger lets the jointed piece collide physically instead of only
               // sensing overlaps.
               GetComponent<Collider>().isTrigger = false;
                
            }

            if (this.transform.parent.name == "Shoes_Right")
            {
                this.gameObject.AddComponent<Rigidbody>();
                this.gameObject.GetComponent<Rigidbody>().mass = 1;
                this.gameObject.GetComponent<Rigidbody>().angularDrag = 0;
                this.gameObject.AddComponent<FixedJoint>();
                this.gameObject.GetComponent<FixedJoint>().breakForce = theBreakForce*2;
                this.gameObject.GetComponent<FixedJoint>().connectedBody = this.transform.parent.transform.parent.transform.parent.GetComponent<Rigidbody>();
                 GetComponent<Collider>().isTrigger = false;
            }

            // Hat_jnt joins its direct parent, and a piece under Purchasable_Hats joins its
            // grandparent, both at the base break force.
            if (this.gameObject.name == "Hat_jnt")
            {
                GetComponent<Collider>().isTrigger = false;
                this.gameObject.AddComponent<Rigidbody>();
                this.gameObject.GetComponent<Rigidbody>().mass = 1;
                this.gameObject.GetComponent<Rigidbody>().angularDrag = 0;
                this.gameObject.AddComponent<FixedJoint>();
                this.gameObject.GetComponent<FixedJoint>().breakForce = theBreakForce;
                this.gameObject.GetComponent<FixedJoint>().connectedBody = this.transform.parent.GetComponent<Rigidbody>();
            }
            if (this.transform.parent.name == "Purchasable_Hats")
            {
                GetComponent<Collider>().isTrigger = false;
                this.gameObject.AddComponent<Rigidbody>();
                this.gameObject.GetComponent<Rigidbody>().mass = 1;
                this.gameObject.GetComponent<Rigidbody>().angularDrag = 0;
                this.gameObject.AddComponent<FixedJoint>();
                this.gameObject.GetComponent<FixedJoint>().breakForce = theBreakForce;
                this.gameObject.GetComponent<FixedJoint>().connectedBody = this.transform.parent.transform.parent.GetComponent<Rigidbody>();



            }
        }
    }
    
    public virtual void Main()
    {
    }
}
