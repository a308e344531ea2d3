/*
 * Freezes or resumes game time. basketballThrow_Touch only takes touches at scale 1.
 */
using UnityEngine;

public class pauseGame : MonoBehaviour
{
	public virtual void Pause()
	{
		Time.timeScale = 0f;
	}

	public virtual void unPause()
	{
		Time.timeScale = 1f;
	}

	public virtual void Main()
	{
	}
}
