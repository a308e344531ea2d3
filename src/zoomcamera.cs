/*
 * Switches from cam1 to cam2 when a ragdoll-tagged collider first enters this trigger, putting
 * cam2 at a preset spot and targeting Body_jnt. Once the target's z passes cam2's, FixedUpdate
 * slides cam2 toward an offset point on levels 0 and above. On negative levels it instead narrows
 * the field of view toward 30 after a half-second delay. returnCamera clears these flags, restores
 * a field of view of 60 and switches back. Both returnCamera and Start send resetScriptStart to
 * characterScript one frame later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class zoomcamera : MonoBehaviour
{
    public GameObject cam1;

    public float speed;
    [NonSerialized]
    public static bool zoomCamBool;
    [NonSerialized]
    public static bool zoomCamBoolFG;
    
    private GameObject target;
    private bool characterPastBool;
    private bool characterPastBoolFG;

    public Transform[] camPosActionRandom;

    public GameObject cam2;
    public GameObject characterScript;
    private int entryCount;

    public virtual void Start()
    {
        StartCoroutine(lookforHat());


    }
    

   public virtual void FixedUpdate()
    {
        if (zoomCamBool & target != null & PlayerPrefs.GetInt("selectedLevel") >= 0)
            cam2.transform.position = Vector3.Lerp(cam2.transform.position, new Vector3(target.transform.position.x + 12, cam2.transform.position.y - 1, target.transform.position.z - 12), Time.deltaTime * speed);
        if (target != null)
           if (target.transform.position.z > cam2.transform.position.z)
               characterisPast();
        if (zoomCamBoolFG & target != null & PlayerPrefs.GetInt("selectedLevel") < 0)
            cam2.GetComponent<Camera>().fieldOfView = Mathf.Lerp(cam2.GetComponent<Camera>().fieldOfView, 30, Time.deltaTime * 0.85f);
        if (target != null)
            if (target.transform.position.z > cam2.transform.position.z)
                StartCoroutine(characterPastFG());
    }

   public virtual void characterisPast()
   {
       if (characterPastBool == false)
       {
           characterPastBool = true;
           zoomCamBool = true;
       }
   }

    public virtual IEnumerator characterPastFG()
   {
       if (characterPastBoolFG == false)
       {
           characterPastBoolFG = true;
           yield return new WaitForSeconds(0.5f);
           zoomCamBoolFG = true;

       }
   }

   public virtual void OnTriggerEnter(Collider coll)
    {
       
        if(coll.tag == "ragdoll" & entryCount <1){
            entryCount = entryCount + 1;
            target = GameObject.Find("Body_jnt");
            cam1.GetComponent<Camera>().enabled = false;
            


            cam2.SendMessage("findTarget");

            // Integer Range(0, 1) always returns 0, so the first preset is used.
            cam2.transform.position = camPosActionRandom[UnityEngine.Random.Range(0, 1)].position;
            cam2.GetComponent<Camera>().enabled = true;
             // On negative levels x and z are fixed at 30 and 13, while the preset's height is
             // kept.
             if(PlayerPrefs.GetInt("selectedLevel") < 0)
             cam2.transform.position = new Vector3(30, camPosActionRandom[UnityEngine.Random.Range(0, 1)].position.y, 13);
        }
    }

    public virtual void returnCamera()
    {
        entryCount = 0;

        characterPastBool = false;
        zoomCamBool = false;
        characterPastBoolFG = false;
        zoomCamBoolFG = false;

        StartCoroutine(lookforHat());
        // Resetting the field of view undoes the negative-level zoom before the next run.
        cam2.GetComponent<Camera>().fieldOfView = 60;

        cam2.GetComponent<Camera>().enabled = false;
        
        cam1.GetComponent<Camera>().enabled = true;
    }

    public virtual IEnumerator lookforHat()
    {
        yield return null;
        characterScript.SendMessage("resetScriptStart");
    }
    
    public virtual void Main()
    {
    }
}
