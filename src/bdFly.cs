/*
 * Flies a character forward until it dies, then lets its parts fall as a ragdoll. Releasing D, or
 * a first trigger tagged rigidbody, kills it; the latter also reports an achievement and destroys
 * it three seconds later.
 */
using System.Collections;
using UnityEngine;

public class bdFly : MonoBehaviour
{
    public Rigidbody[] rigidParts;
    public float speed;
    public GameObject poIn;
    public bool isFlappy;
    bool dead = false;
    int collCount = 0;
    public virtual void Start()
    {
        
    }
    public virtual void Update()
    {
        if (!(dead))
        {
            // Moves speed units per frame, not per second.
            transform.Translate(Vector3.forward * speed);
        } // if
        if (Input.GetKeyUp(KeyCode.D))
        {
            GetComponent<Animator>().enabled = false;
            dead = true;
            for(int i = 0; i < rigidParts.Length; i++)
            {
                rigidParts[i].useGravity = true;
                rigidParts[i].isKinematic = false;
                rigidParts[i].gameObject.GetComponent<Collider>().isTrigger = false;
            } // for
        } // if
    }
    /// <summary>
    /// Returning IEnumerator makes Unity run this as a coroutine, so the three-second wait below
    /// does not block.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider coll)
    {
        collCount++;
        if (coll.tag == "endGame")
        {
            Destroy(gameObject);
        } // if
        // Only a rigidbody contact that is the first trigger of all passes, since collCount is
        // already 1; the second increment blocks repeats.
        if (coll.tag == "rigidbody" && collCount <= 1)
        {
            collCount++;
            GameObject gamecenter = GameObject.Find("GameCenterBT");
            gamecenter.SendMessage("birdacheivement");
            Destroy(GetComponent<CapsuleCollider>());
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Animator>().enabled = false;
            dead = true;
            for(int i = 0; i < rigidParts.Length; i++)
            {
                rigidParts[i].useGravity = true;
                rigidParts[i].isKinematic = false;
                rigidParts[i].gameObject.GetComponent<Collider>().isTrigger = false;
            } // for
            yield return new WaitForSeconds(3);
            Destroy(gameObject);
        } // if
    }
} // class bdFly
