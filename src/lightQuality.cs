/*
 * Applies the stored Shadows setting to this Light on wake. A missing key is first saved as 1, so
 * shadows default to hard.
 */
using UnityEngine;

public class lightQuality : MonoBehaviour
{
	public virtual void Awake()
	{
		if (!PlayerPrefs.HasKey("Shadows"))
		{
			PlayerPrefs.SetInt("Shadows", 1);
			GetComponent<Light>().shadows = LightShadows.Hard;
		}
		if (PlayerPrefs.GetInt("Shadows") == 0)
		{
			GetComponent<Light>().shadows = LightShadows.None;
		}
		else
		{
			GetComponent<Light>().shadows = LightShadows.Hard;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
