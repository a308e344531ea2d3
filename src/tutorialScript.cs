/*
 * Shows a tutorial image and animation after a delay, unless the player clicks first. The
 * showTutorial coroutine waits 2 seconds when the stored highscore is below 1 and 8 seconds
 * otherwise, then reveals both only if AnimStopped is still false. Holding the left mouse button
 * hides them and sets the flag, and stopShowTutorial can set it directly.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class tutorialScript : MonoBehaviour
{
    private bool AnimStopped;

    public virtual void Awake()
    {
        GetComponent<Image>().enabled = false;
        GetComponent<Animator>().enabled = false;
        AnimStopped = false;
    }

    public virtual void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // A stop by string only halts a routine that was started by the same name, and setting
            // AnimStopped also blocks the reveal if the routine keeps running.
            StopCoroutine("showTutorial");
            GetComponent<Image>().enabled = false;
            GetComponent<Animator>().enabled = false;
            AnimStopped = true;
        }
    }

    public virtual void stopShowTutorial(bool stop)
    {
        AnimStopped = stop;
    }

    public virtual IEnumerator showTutorial()
    {
        // Clearing the flag here means a click made before this call does not cancel the reveal;
        // only clicks during the wait do.
        AnimStopped = false;
        if (PlayerPrefs.GetInt("highscore") < 1)
        {
            yield return new WaitForSeconds(2f);
            if (!AnimStopped)
            {
                GetComponent<Image>().enabled = true;
                GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().playbackTime = 0f;
            }
        }
        else
        {
            yield return new WaitForSeconds(8f);
            if (!AnimStopped)
            {
                GetComponent<Image>().enabled = true;
                GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().playbackTime = 0f;
            }
        }
    }

    public virtual void Main()
    {
    }
}
