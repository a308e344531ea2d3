/*
 * Plays a hit sound when an object tagged rigidbody strikes, louder for faster impacts, and sets
 * the upright pref.
 */
using UnityEngine;

public class goalPostSound : MonoBehaviour
{
	public int hit;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "rigidbody")
		{
			hit++;
			// Only the first hit plays. Later ones just count until resethitsound clears hit a
			// second later.
			if (hit < 2)
			{
				// Volume is 3% of impact speed, capped at 1: speed 20 gives 0.6, and about 34 or
				// more gives 1.
				float hitSpeed = coll.relativeVelocity.magnitude * 0.03f;
				hitSpeed = Mathf.Clamp(hitSpeed, 0, 1f);
				GetComponent<AudioSource>().pitch = Random.Range(0.6f, 1f);
				GetComponent<AudioSource>().volume = hitSpeed;
				GetComponent<AudioSource>().Play();
				StartCoroutine("resethitsound");
				if (PlayerPrefs.GetInt("upright") < 1)
				{
					PlayerPrefs.SetInt("upright", 1);
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator resethitsound()
	{
		yield return new WaitForSeconds(1f);
		hit = 0;
	}

	public virtual void Main()
	{
	}
}
