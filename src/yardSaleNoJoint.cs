/*
 * Keeps this body at a tiny mass, and on its first collision with an island-tagged object makes it
 * fall under gravity at mass 1 if the impact was hard enough.
 */
using UnityEngine;

public class yardSaleNoJoint : MonoBehaviour
{
    private CharacterJoint charJoint;
    private bool yardSaleBool;
    private int hits;
    public float theBreakForce;

    public virtual void Start()
    {
        charJoint = GetComponent<CharacterJoint>();

        GetComponent<Rigidbody>().mass = 0.0010f;
    }

    public virtual void Update()
    {
    }

    public virtual void EnableYardSale()
    {
        yardSaleBool = true;
    }

    public virtual void DisableYardSale()
    {
        yardSaleBool = false;
    }

    public virtual void OnCollisionEnter(Collision coll)
    {

        if(coll.gameObject.tag =="island")
        {
            // hits counts every island contact, so only the first can release the body, and a soft
            // first landing means it is never released.
            hits ++;
            if (hits < 2)
           if (coll.relativeVelocity.magnitude > theBreakForce)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().mass = 1;
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
