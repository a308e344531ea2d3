/*
 * Shows either the "Reminders" or the "NoReminders" object, depending on the saved "notifications"
 * setting, and toggles that setting. The script sits on objects of both names, and each one
 * decides by its own name whether to stay active.
 */
using System;

[Serializable]
public class reminders_Prefs : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject timeleftNotOff;

    public UnityEngine.Light mainLight;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        timeleftNotOff = UnityEngine.GameObject.Find("TimeReward");

        // A missing key is stored as 0 on first run, which the check below treats as reminders on.
        if (!UnityEngine.PlayerPrefs.HasKey("notifications"))
        {
            UnityEngine.PlayerPrefs.SetInt("notifications", 0);

            if (this.gameObject.name == "Reminders")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "NoReminders")
            {
                this.gameObject.SetActive(false);
            }
        }

        if (UnityEngine.PlayerPrefs.GetInt("notifications") == 0)
        {
            if (this.gameObject.name == "Reminders")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "NoReminders")
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (this.gameObject.name == "NoReminders")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "Reminders")
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Flips the setting between 0 and 1 whatever notif holds. Switching to 1 sends CancelAll to
    /// the TimeReward object found in Start. The shown objects are not swapped here.
    /// </summary>
    public virtual void notificationsOnOff(int notif)
    {
        if (UnityEngine.PlayerPrefs.GetInt("notifications") == 1)
        {
            UnityEngine.PlayerPrefs.SetInt("notifications", 0);
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt("notifications", 1);
            this.timeleftNotOff.SendMessage("CancelAll");
        }
    }

    public void Main()
    {
    }
}
