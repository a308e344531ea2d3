/*
 * Applies the saved sound setting and shows one of a pair of toggle objects for sound and for
 * shadows. The script sits on objects named Mute, UnMute, Shadows and NoShadows, and each one
 * decides by its own name whether to stay active. The "Volume" key is inverted: 0 means sound on.
 */
using System;

[Serializable]
public class soundPrefs_Shadows : UnityEngine.MonoBehaviour
{
    public UnityEngine.Light mainLight;

    public virtual void Awake()
    {
        // Runs in Awake, so the listener volume is set before any Start. Every instance sets it,
        // each to the same value.
        if (UnityEngine.PlayerPrefs.GetInt("Volume") == 0)
        {
            UnityEngine.AudioListener.volume = 1;

            if (this.gameObject.name == "Mute")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "UnMute")
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            UnityEngine.AudioListener.volume = 0;

            if (this.gameObject.name == "UnMute")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "Mute")
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public virtual void Start()
    {
        // A missing "Shadows" key is stored as 1, so shadows count as on by default.
        if (!UnityEngine.PlayerPrefs.HasKey("Shadows"))
        {
            UnityEngine.PlayerPrefs.SetInt("Shadows", 1);

            if (this.gameObject.name == "Shadows")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "NoShadows")
            {
                this.gameObject.SetActive(false);
            }
        }

        // Only the toggle objects are switched here. The light's shadow mode changes only in
        // shadowsOnOff.
        if (UnityEngine.PlayerPrefs.GetInt("Shadows") == 1)
        {
            if (this.gameObject.name == "Shadows")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "NoShadows")
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (this.gameObject.name == "NoShadows")
            {
                this.gameObject.SetActive(true);
            }

            if (this.gameObject.name == "Shadows")
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stores the value and applies it: 0 gives full volume and any other number gives silence. The
    /// Mute and UnMute objects are not swapped here.
    /// </summary>
    public virtual void setVolumePrefs(int volume)
    {
        UnityEngine.PlayerPrefs.SetInt("Volume", volume);

        if (UnityEngine.PlayerPrefs.GetInt("Volume") == 0)
        {
            UnityEngine.AudioListener.volume = 1;
        }
        else
        {
            UnityEngine.AudioListener.volume = 0;
        }
    }

    public virtual void shadowsOnOff(int shadows)
    {
        // Flips the setting whatever shadows holds: 1 becomes 0 with no shadows on mainLight, and
        // anything else becomes 1 with hard shadows.
        if (UnityEngine.PlayerPrefs.GetInt("Shadows") == 1)
        {
            UnityEngine.PlayerPrefs.SetInt("Shadows", 0);
            this.mainLight.shadows = UnityEngine.LightShadows.None;
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt("Shadows", 1);
            this.mainLight.shadows = UnityEngine.LightShadows.Hard;
        }
    }

    public void Main()
    {
    }
}
