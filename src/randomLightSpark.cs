/*
 * Makes a light flicker by setting its intensity to a random value from 0.1 to 5 and holding it
 * for twinklespeed seconds.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class randomLightSpark : UnityEngine.MonoBehaviour
{
    public float twinklespeed;

    private bool lightBool;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        StartCoroutine(this.changeLight());
    }

    public virtual System.Collections.IEnumerator changeLight()
    {
        // Update starts this coroutine every frame. lightBool stays set during the wait, so extra
        // starts exit at once and only one change runs at a time.
        if (!this.lightBool)
        {
            this.lightBool = true;
            this.GetComponent<UnityEngine.Light>().intensity = UnityEngine.Random.Range(0.1f, 5);
            yield return new UnityEngine.WaitForSeconds(this.twinklespeed);
            this.lightBool = false;
        }
    }

    public void Main()
    {
    }
}
