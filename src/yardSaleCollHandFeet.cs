/*
 * Keeps this body at a tiny mass until a camCollider-tagged trigger touches it, then raises the
 * mass to 0.25 and sets the character joint's break force so the joint can snap.
 */
using UnityEngine;

public class yardSaleCollHandFeet : MonoBehaviour
{
    private CharacterJoint charJoint;
    private bool yardSaleBool;
    public float theBreakForce;

    public virtual void Start()
    {
        charJoint = GetComponent<CharacterJoint>();
        GetComponent<Rigidbody>().mass = 0.0010f;
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider coll)
    {
       
        // Without a CharacterJoint nothing changes, and later contacts simply apply the same
        // values again.
        if(coll.gameObject.tag =="camCollider"  & charJoint !=null)

        {
            print("enabling breakjoint");
                  charJoint.breakForce = theBreakForce;
            GetComponent<Rigidbody>().mass = 0.25f;

      }
    }
    
    public virtual void Main()
    {
    }
}
