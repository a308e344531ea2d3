/*
 * Moves this object toward a point offset from target in each LateUpdate, but only after thrown
 * has been called. Start clears that flag.
 */
using System;
using UnityEngine;

[AddComponentMenu ("Camera-Control/Smooth Follow")]
[Serializable]
public class Taltaren_SmoothFollow : MonoBehaviour
{

    public Transform target;

    public float height = 5.0f;

    public float smoothingValue ;

    public float smoothingForward ;

    public float xOffset;
    public float zOffset;


    public float rotationalSmooth;

    private float xValue;
    private float xValue2;
    private float zValue;
    private float zValue2;
    private float yrotValue;
    private float yrotValue2;
    private Vector3 followPoint;
    private Vector3 smoothPosition;




	// Use this for initialization
	public virtual void  Start (){
       thrownBool = false;
	}

    // Update is called once per frame
    public virtual void LateUpdate()
    {
        if (!target || !thrownBool)
            return;


        // The height is subtracted, so the follow point sits height units below the target.
        followPoint = new Vector3(target.position.x - xOffset, target.position.y - height, target.position.z - zOffset);
        // Each frame closes the fraction deltaTime × smoothingValue of the remaining gap. At 60
        // fps with a value of 6, that is 10%. smoothPosition starts at the zero vector, so the
        // first move glides from the world origin.
        smoothPosition = Vector3.Lerp(smoothPosition, followPoint, Time.deltaTime * smoothingValue);
        this.transform.position = smoothPosition;

    }


	// Update is called once per frame
	public virtual void  Update (){
     
	}

    private bool thrownBool;


    public virtual void  thrown (){
         thrownBool = true;
     }






	public virtual void  Main (){
	}
}
