/*
 * Follows the target along z at once, offset by adjustments.z, while x eases toward the target by
 * smooth. Y is left unchanged.
 */
using UnityEngine;

public class followObj : MonoBehaviour
{
	public GameObject target;

	public float smooth;

	public Vector3 startPos;

	public Vector3 adjustments;

	public virtual void Awake()
	{
		startPos = transform.position;
	}

	public virtual void LateUpdate()
	{
		float z = target.transform.position.z + adjustments.z;
		Vector3 vector = transform.position;
		vector.z = z;
		transform.position = vector;
		// Closes deltaTime times smooth of the gap each frame, so x lags behind sudden moves.
		float xpos = Mathf.Lerp(transform.position.x, target.transform.position.x, Time.deltaTime * smooth);
		Vector3 vector2 = transform.position;
		vector2.x = xpos;
		transform.position = vector2;
	}

	public virtual void Main()
	{
	}
}
