/*
 * Sets this particle system's renderer sorting order to someOrder once at start.
 */
using UnityEngine;

public class particleSortLayer : MonoBehaviour
{
	public int someOrder;

	public virtual void Start()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = someOrder;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
