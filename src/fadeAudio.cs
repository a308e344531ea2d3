/*
 * Eases the AudioSource volume toward maxVolume, or toward zero after fadeOutAudio, every frame.
 * fadeBool starts false, so the sound fades in from the start.
 */
using UnityEngine;

public class fadeAudio : MonoBehaviour
{
	public float speedFade;

	public float maxVolume;

	private AudioSource audioSource;

	private bool fadeBool;

	public virtual void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public virtual void fadeInAudio()
	{
		fadeBool = false;
	}

	public virtual void fadeOutAudio()
	{
		fadeBool = true;
	}

	public virtual void Update()
	{
		if (!(audioSource.volume >= maxVolume) && !fadeBool)
		{
			// Lerp closes a share of the gap each frame: speedFade 2 at 60 fps closes about 3% per
			// frame.
			audioSource.volume = Mathf.Lerp(audioSource.volume, maxVolume, Time.deltaTime * speedFade);
		}
		if (!(audioSource.volume <= 0f) && fadeBool)
		{
			audioSource.volume = Mathf.Lerp(audioSource.volume, 0f, Time.deltaTime * speedFade);
		}
	}

	public virtual void Main()
	{
	}
}
