/*
 * Shows this object until disableNew stores fgLevelNew as 1. An unset key reads 0, so the object
 * shows.
 */
using UnityEngine;

public class newLevelToggle : MonoBehaviour
{
	public virtual void Awake()
	{
		if (PlayerPrefs.GetInt("fgLevelNew") == 0)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public virtual void disableNew()
	{
		PlayerPrefs.SetInt("fgLevelNew", 1);
		gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
