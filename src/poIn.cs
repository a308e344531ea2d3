/*
 * On its first trigger contact, spawns thPo half a unit higher, rotated -90 degrees about X, and
 * destroys itself.
 */
using UnityEngine;

public class poIn : MonoBehaviour
{
    public GameObject thPo;
    int numbColl;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(Collider coll)
    {
        numbColl++;
        // Destroy takes effect at frame end, so this stops a second spawn.
        if (numbColl <= 1)
        {
            Instantiate(thPo, new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), Quaternion.Euler(-90, 0, 0));
            Destroy(gameObject);
        } // if
    }
} // class poIn
