/*
 * Spins the object about its Y axis at one degree per second, so a full turn takes 360 seconds.
 */
using UnityEngine;

public class RotateY : MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        float newY = transform.rotation.eulerAngles.y + 1 * Time.deltaTime;
        Quaternion rotation = transform.rotation;
        Vector3 euler = rotation.eulerAngles;
        euler.y = newY;
        rotation.eulerAngles = euler;
        transform.rotation = rotation;
    }
} // class RotateY
