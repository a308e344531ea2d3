/*
 * Pushes this object's rigidbody with a steady wind. Awake picks a heading of 90 or 270 degrees
 * and a speed in MPH, turns the Wind object to that heading, and sets the UI text and the starting
 * rotation of the UI arrow. Start sends the angle to the UI arrow and animates it to that angle.
 * FixedUpdate pushes along the Wind object's forward axis, scaled by the stored windSpeed and by
 * windMPH.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class wind : MonoBehaviour
{
    public bool activateWindBool;
    private Rigidbody body;
    private Transform windPos;
    private GameObject windPosUI;
    private GameObject windTxtUI;
    /// <summary>
    /// Because this is static, every wind instance shares the value rolled by the last Awake, and
    /// other classes can read it without a reference.
    /// </summary>
    [NonSerialized]public static int windMPH;
    private float windAngle;
    private int randomAngle;
    public float windFloat;

    public virtual void Awake()
    {
        activateWindBool = false;
        body = GetComponent<Rigidbody>();
        windPos = GameObject.Find("Wind").transform;
        // Integer Range excludes its maximum, so this gives 0 or 1, an even split between 270 and
        // 90.
        randomAngle = UnityEngine.Random.Range(0, 2);

        if (randomAngle > 0)
            windAngle = 90;
        else
            windAngle = 270;

        if (PlayerPrefs.GetInt("selectedLevel") == 0)
        {
             // Level 0 gets 0 to 10 MPH and other levels get 0 to 16, since the upper bound is
             // exclusive.
             windMPH = UnityEngine.Random.Range(0, 11);
            
        }
        else
        {
             windMPH = UnityEngine.Random.Range(0, 17);
        }
        windPos.transform.eulerAngles = new Vector3(windPos.transform.eulerAngles.x, windAngle, windPos.transform.eulerAngles.z);
        windPosUI = GameObject.Find("WindUI");
        windTxtUI = GameObject.Find("WindTxt");
        if (windTxtUI != null)
            windTxtUI.GetComponent<Text>().text = windMPH.ToString("f0") + " MPH";
        if (windPosUI != null)
        {
            Vector3 localEulerAngles = windPosUI.transform.localEulerAngles;
            localEulerAngles.z = 180f;
            windPosUI.transform.localEulerAngles = localEulerAngles;
        }
        
    }

    public virtual void FixedUpdate()
    {
        // The non-short-circuit | checks all three conditions, so levels 0 and -1 get wind even
        // when it is not activated.
        if (activateWindBool == true | PlayerPrefs.GetInt("selectedLevel") == 0 | PlayerPrefs.GetInt("selectedLevel") == -1)
        {
            // A windMPH of 0 gives no force; for example, windSpeed 2 at 10 MPH gives a force of
            // 20 along the Wind object's forward axis.
            GetComponent<Rigidbody>().AddForce(windPos.forward * PlayerPrefs.GetFloat("windSpeed") * windMPH);
        }
    }

    public virtual void activateWind()
    {
        activateWindBool = true;
    }

    public virtual void deactivateWind()
    {
        activateWindBool = false;
    }

    /// <summary>
    /// Receives the throwers' setWindSpeed and stores it where FixedUpdate reads it.
    /// </summary>
    public virtual void setWindSpeed(float speed)
    {
        PlayerPrefs.SetFloat("windSpeed", speed);
    }
    
    public virtual void Start()
    {
        if (windPosUI != null)
        {
            windPosUI.SendMessage("receiveWindDirection", windAngle);
            iTween.RotateTo(windPosUI, iTween.Hash("z", windAngle, "islocal", true, "time", 1.25f, "easeType", iTween.EaseType.easeOutElastic));
        }
    }

    public virtual void Main()
    {
    }
}
