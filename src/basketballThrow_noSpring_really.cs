using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class basketballThrow_noSpring_really : MonoBehaviour 
{
	
public float spring    = 50.0f;
public float damper    = 5.0f;
public float drag      = 10.0f;
public float angularDrag = 5.0f;
public float distance  = 0.2f;
public int throwForce = 50000;
public int throwRange = 100000;

public bool attachToCenterOfMass = false;
public float spinforce = 10f;
public float maxAngVel = 10f;

public Camera backcam;


private float difficultyfloat;

private SpringJoint springJoint;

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
/// Spawning in Awake fills ragdoll before Start and before any click can use it.
/// </summary>
public virtual void Awake()
    {
spawnPlayer();
    }    
    
    
    
public virtual void Start()
    {
    windFlags();
    }
    
    public virtual void LateUpdate ()
    {
        
        //pause game
        if (Time.timeScale != 1){
            //end game
           return;
            }
                        
            
//we press our mouse button
if(!Input.GetMouseButtonDown(0)) return;

        //find that camera that changes perspective to the holding of the ball
        Camera mainCamera = FindCamera();
//we will store the hit here
RaycastHit hit= new RaycastHit();

//if we hit something within popping distance using layer mask 9
if(!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,220.0f,9)) return;

//if the object we hit has a rigidbody. we don't want to try to drag the ragdolls kinematic object
if(!hit.rigidbody || hit.transform.tag == "camCollider") return;

//on grab, launch ragdoll 
enablingRagdoll();




//so it moves to where we mouse-clicked at "z" distance
ragdoll[0].transform.position = hit.point;



//enable our dragging co-routine
StartCoroutine("DragObject",hit.distance); 



}

public virtual void adjustZ(float z){
        zplayerpower = z;
    PlayerPrefs.SetFloat("zplayerpower", zplayerpower);
}

public virtual void adjustY(float y){
    yplayerpower = y;
    PlayerPrefs.SetFloat("yplayerpower", yplayerpower);
}

/// <summary>
/// Unlike the other adjusters, this value is not written to PlayerPrefs.
/// </summary>
public virtual void adjustX(float x){
    forceMult = x;
}

/// <summary>
/// Assumes a UI object named ClampMouseTXT exists in the scene.
/// </summary>
public virtual void adjustSens(float sens){
    yClamp = sens;
PlayerPrefs.SetFloat("yClamp",yClamp);
GameObject clampTXT = GameObject.Find("ClampMouseTXT");
clampTXT.GetComponent<Text>().text =  yClamp.ToString("f1");
}

public virtual void setWindSpeed(float speed){
    ragdoll[1].SendMessage("setWindSpeed", speed);
}

//courotiune is inside method

public virtual IEnumerator  DragObject (float distance ) {

float mousez = 0f; 
float mousey = 0f;
float mousex = 0f;
Camera mainCamera = FindCamera();



while (Input.GetMouseButton (0)) {
  
    
    
var ray= Camera.main.ScreenPointToRay(Input.mousePosition);   

conversionray = ray.direction.y+1.3f;
conversionray2 = 55 / (1 - ray.direction.y+.24f);

// Holds the hips at the original hit distance along the current mouse ray, so the body follows the
// cursor at a constant depth.
ragdoll[0].gameObject.transform.position = ray.GetPoint(distance);




 //mousez is forward and backwards

float ySense = Mathf.Clamp(Input.GetAxis("Mouse Y"),0, PlayerPrefs.GetFloat("yClamp"));

GameObject speedTxt = GameObject.Find("throwSpeed");
speedTxt.GetComponent<Text>().text = "Throw Speed: "+ySense.ToString("f2");

// These read the saved PlayerPrefs values rather than the fields, so the powers stored by adjustZ
// and adjustY are what apply here.
mousez =  ySense * PlayerPrefs.GetFloat("zplayerpower");
mousey =  ySense * PlayerPrefs.GetFloat("yplayerpower");


mousex = Input.GetAxis("Mouse X");


// Peak hold: mousezlock only ever rises to the largest z power seen during this drag, so a brief
// fast flick is remembered.
if(mousez 
>
 mousezlock){
mousezlock = mousez;
}

if (mousey
>
 mouseylock){
mouseylock = mousey;
}

// Above 1 the held peak decays toward 0 each frame. With deltaTime 0.016, Lerp moves 6.4% of the
// way, so 10 becomes 9.36.
if(mousezlock
>
 1){
mousezlock = Mathf.Lerp(mousezlock, 0, Time.deltaTime * 4);
}



if(mouseylock 
>
                     1){
mouseylock = Mathf.Lerp(mouseylock, 0, Time.deltaTime * 4);
}




  
    
        yield return null;
    
    }


    // Waiting for the fixed step puts the release forces inside the physics update.
    if (!Input.GetMouseButton (0)) {


//FIXED UPDATE TO PICK UP FIXED FORCES
yield return new WaitForFixedUpdate();

// The forces push the hips, the body that this drag holds.
ragdoll[0].AddForce(0,mousey,0);
ragdoll[0].AddForce(0,0,mousez);

print("yForce: "+mousey+" , "+"zForce: "+mousez);


ragdoll[0].AddForce(mousex*forceMult,0,0);


//SEND MESSAGE TO KEEP STARTGAME LOGIC

gameObject.SendMessage("thrown");


// Turning the platform into a trigger lets the thrown body fall through it. resetPlayer turns it
// back to solid.
miniPlatform.GetComponent<Collider>().isTrigger = true;



// ragdoll[1] is the body joint. It receives wind here and wind speed in setWindSpeed.
ragdoll[1].SendMessage("activateWind");

//disable this script
this.GetComponent<basketballThrow_noSpring_really>().enabled = false;

}

}





public virtual  Camera FindCamera(){
    
  if (!Camera.main)  
       return Camera.main;
    
    return Camera.main;
    
}



public virtual  void enablingRagdoll(){

// The flag makes the Animator removal and unfreezing happen once per spawn. resetPlayer clears it
// for the next character.
if(enableRag == false){
    enableRag = true;
    Destroy(mainCharacter.GetComponent<Animator>());
 int i = 0;
while(i < ragdoll.Length){
    //enabling ragdoll physics
    ragdoll[i].isKinematic = false;
    ragdoll[i].useGravity = true;

    i++;
}
}



}

public virtual void spawnPlayer(){
GameObject player = Instantiate (ragdollPrefab, spawnLocation.position, spawnLocation.rotation);
player.name = "Player";
mainCharacter = player;
print(mainCharacter.name);

 // The slots are filled by fixed index, so the array needs at least 11 entries. Index 0 must stay
 // the hips, which are dragged and positioned on click.
 ragdoll[0] = player.transform.Find ("Root_jnt/Hips_jnt").GetComponent<Rigidbody> (); //hips
 ragdoll[1] = player.transform.Find ("Root_jnt/Hips_jnt/Body_jnt").GetComponent<Rigidbody> (); //body
 ragdoll[2] = player.transform.Find ("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head").GetComponent<Rigidbody> (); //head
 ragdoll[3] = player.transform.Find ("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt").GetComponent<Rigidbody> (); //upperLeftArm
 ragdoll[4] = player.transform.Find ("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt").GetComponent<Rigidbody> (); //lowerArm
 ragdoll[5] = player.transform.Find ("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt").GetComponent<Rigidbody> (); //upperrightArm
 ragdoll[6] = player.transform.Find ("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt").GetComponent<Rigidbody> (); //lowerrightArm
 ragdoll[7] = player.transform.Find ("Root_jnt/Hips_jnt/UpperLeg_Left_jnt").GetComponent<Rigidbody> (); //upperLeftLeg
 ragdoll[8] = player.transform.Find ("Root_jnt/Hips_jnt/UpperLeg_Left_jnt/LowerLeg_Left_jnt").GetComponent<Rigidbody> (); //lowerLeftLeg
 ragdoll[9] = player.transform.Find ("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/").GetComponent<Rigidbody> (); //upperRightLeg
 ragdoll[10] = player.transform.Find ("Root_jnt/Hips_jnt/UpperLeg_Right_jnt/LowerLeg_Right_jnt").GetComponent<Rigidbody> (); //lowerRightLeg
    
}


public virtual  void resetPlayer(){
//remove previous player
    
    
Destroy(mainCharacter);

//spawn in player
   spawnPlayer();
//turn camera back
     cameraAction.SendMessage("returnCamera");
// script back on
     this.GetComponent<basketballThrow_noSpring_really>().enabled = true;
//turn off ragdoll

  enableRag = false;
//turn collider back on
  miniPlatform.GetComponent<Collider>().isTrigger = false;
    
   windFlags();
}

public virtual void windFlags(){
    print(wind.windMPH);
    
    for(int i=0; i < flags.Length; i++){
        // Acceleration scales linearly with wind along windPos's forward. For example, 10 mph
        // gives a magnitude of 100.
        flags[i].GetComponent<Cloth>().externalAcceleration= windPos.transform.forward * 10 * wind.windMPH; 
        // The integer Range excludes its maximum, so each axis gets a whole number from 0 to 14.
        flags[i].GetComponent<Cloth>().randomAcceleration= new Vector3(Random.Range(0,15),Random.Range(0,15),Random.Range(0,15));
    
    }
    
    
}



}
