/*
 * Switches the view from cam1 to cam2 when a ragdoll-tagged collider enters this trigger, and
 * switches back when returnCamera is called. Each switch turns both the Camera and the
 * AudioListener on or off, so only one listener is active at a time. Start and returnCamera both
 * start a coroutine that waits one frame and then sends resetScriptStart to characterScript.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class switchcamera : MonoBehaviour
{
    public GameObject cam1;
    public GameObject cam2;
    public GameObject characterScript;
    private int entryCount;

    public virtual void Start()
    {
        StartCoroutine(lookforHat());
    }

    
    public virtual void Update()
    {
    }
    
    

   public virtual void OnTriggerEnter(Collider coll)
    {
       
        // entryCount lets only the first ragdoll entry switch cameras until returnCamera resets it.
        // & evaluates both sides.
        if(coll.tag == "ragdoll" & entryCount <1){
            entryCount = entryCount + 1;
            cam1.GetComponent<Camera>().enabled = false;
            cam1.GetComponent<AudioListener>().enabled = false;
            
            // findTarget reaches cam2 before its listener and Camera are switched on.
            cam2.SendMessage("findTarget");
            cam2.GetComponent<AudioListener>().enabled = true;
            cam2.GetComponent<Camera>().enabled = true;
        }
    }

    public virtual void returnCamera()
    {
        entryCount = 0;
        cam1.GetComponent<AudioListener>().enabled = true;
        cam1.GetComponent<Camera>().enabled = true;
        cam2.GetComponent<AudioListener>().enabled = false;
        cam2.GetComponent<Camera>().enabled = false;
        StartCoroutine(lookforHat());
    }

    public virtual IEnumerator lookforHat()
    {
        // The one-frame wait means that, at startup, every object's Start has already run when
        // resetScriptStart arrives.
        yield return null;
        characterScript.SendMessage("resetScriptStart");
    }
    
    public virtual void Main()
    {
    }
}
