/*
 * Cycles a UI Outline's colour by easing it toward randColor entries and moving to the next target
 * index every 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class flickerColorOutline : MonoBehaviour
{
	public Outline theOutline;

	public Color[] randColor;

	public int colorint;

	public bool colorBool;

	public float speed;

	public Color outlineColor;

	/// <summary>
	/// colorBool is cleared here because a coroutine stopped by disabling would leave it true and
	/// freeze the cycle.
	/// </summary>
	public virtual void resetToFalse()
	{
		colorBool = false;
	}

	public virtual void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			resetToFalse();
		}
		else
		{
			resetToFalse();
		}
	}

	public virtual void OnEnable()
	{
		resetToFalse();
	}

	public virtual void Update()
	{
		// Started every frame, but colorBool lets only one run at a time, so the index moves once
		// per 0.1 seconds.
		StartCoroutine("randomColorFunc");
		outlineColor = Color.Lerp(outlineColor, randColor[colorint], Time.deltaTime * speed);
		theOutline.effectColor = outlineColor;
	}

	public virtual System.Collections.IEnumerator randomColorFunc()
	{
		if (!colorBool)
		{
			colorBool = true;
			colorint++;
			// The index runs 1, 2, 3, 4, 0, so randColor needs at least five entries.
			if (colorint < 5)
			{
			}
			else
			{
				colorint = 0;
			}
			yield return new WaitForSeconds(0.1f);
			colorBool = false;
		}
	}

	public virtual void Main()
	{
	}
}
