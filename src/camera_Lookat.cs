/*
 * Turns the camera toward the body joint found by findTarget each LateUpdate: the two action
 * cameras aim straight at it, while any other camera eases toward it at a rate set by speed.
 */
using UnityEngine;

[System.Serializable]
public class camera_Lookat : MonoBehaviour {
	
	/*VARIABLES FOR THE ACTION CAMERA TO FOLLOW THE PLAYER*/
	public Transform target;
	public float	speed;
	
	public void findTarget () {
		target = GameObject.Find("Body_jnt").transform;
	}
	
	public void LateUpdate () {
		if (gameObject.name == "CameraAction" || gameObject.name == "CameraAction_Screenshot") {
			transform.LookAt(target);
		} else {
			var lookRotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
			lookRotation.z = 0;
			lookRotation.y = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * speed);
		}
	}
}
