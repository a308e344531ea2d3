/*
 * When a collider tagged ragdoll or rigidbody enters this trigger, the parent's MeshCollider is
 * switched from convex to non-convex.
 */
using UnityEngine;

public class cupConvex : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider colls)
	{
		if (colls.gameObject.tag == "ragdoll" || colls.gameObject.tag == "rigidbody")
		{
			transform.parent.gameObject.GetComponent<MeshCollider>().convex = false;
		}
	}

	public virtual void Main()
	{
	}
}
