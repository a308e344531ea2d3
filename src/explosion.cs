/*
 * A trigger that, on first contact with a body part, pushes nearby tagged rigidbodies outward,
 * spawns the boom effect and shakes the action camera, then takes a screenshot and destroys
 * itself.
 */
using UnityEngine;

public class explosion : MonoBehaviour
{
	public float Force;

	public float upMod;

	public float radius;

	public GameObject thebigBoom;

	public int hit;

	public float explosionScale;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// The first body part tagged mainBody or rigidbody sets it off; every such rigidbody in range
	/// is pushed once.
	/// </summary>
	public virtual void OnTriggerEnter(Collider coll)
	{
		if ((coll.tag == "mainBody" || coll.tag == "rigidbody") && hit < 1)
		{
			zoomcamera.zoomCamBool = false;
			GameObject gameCenter = GameObject.Find("GameCenterBT");
			gameCenter.SendMessage("tntAchievement");
			GameObject actionCam = GameObject.Find("CameraAction");
			actionCam.SendMessage("Shake");
			Vector3 explosionPosition = transform.position;
			// Gathers everything within radius. Only colliders tagged mainBody or rigidbody that
			// have a Rigidbody are pushed.
			Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius);
			for (int i = 0; i < colliders.Length; i++)
			{
				if (colliders[i].tag == "mainBody" || colliders[i].tag == "rigidbody")
				{
					if (colliders[i] && colliders[i].GetComponent<Rigidbody>())
					{
						// Acceleration mode ignores mass, and both the force and the upward
						// modifier are scaled by explosionScale.
						colliders[i].GetComponent<Rigidbody>().AddExplosionForce(Force * explosionScale, explosionPosition, radius, upMod * explosionScale, ForceMode.Acceleration);
						// The effects run for the first pushed body only. If no collider had a
						// Rigidbody, hit stays 0 and the trigger can fire again.
						if (hit < 1)
						{
							hit++;
							print("EXPLODE!!!");
							Instantiate(thebigBoom, transform.position, Quaternion.identity);
							GetComponent<MeshRenderer>().enabled = false;
							StartCoroutine("snapPicture");
						}
					}
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator snapPicture()
	{
		// A short delay lets the boom appear before the screenshot, and the object is destroyed
		// after it.
		yield return new WaitForSeconds(0.02f);
		GameObject actionCam = GameObject.Find("CameraAction_Screenshot");
		actionCam.SendMessage("newScreen");
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
