/*
 * Holds a trigger count and a TNT object set in the inspector. Its methods have no body, so
 * entering a trigger changes nothing.
 */
using System;

[Serializable]
public class spread_TNT : UnityEngine.MonoBehaviour
{
    public int triggers;

    public UnityEngine.GameObject tnt;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider coll)
    {
    }

    public void Main()
    {
    }
}
