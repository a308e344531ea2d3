/*
 * At start, sets gradient g to go from opaque red to transparent blue, using two colour keys and
 * two alpha keys at times 0 and 1.
 */
using UnityEngine;

public class gradiantFont : MonoBehaviour
{
	public Gradient g;

	public GradientColorKey[] gck;

	public GradientAlphaKey[] gak;

	public virtual void Start()
	{
		gck = new GradientColorKey[2];
		gck[0].color = Color.red;
		gck[0].time = 0f;
		gck[1].color = Color.blue;
		gck[1].time = 1f;
		gak = new GradientAlphaKey[2];
		gak[0].alpha = 1f;
		gak[0].time = 0f;
		gak[1].alpha = 0f;
		gak[1].time = 1f;
		g.SetKeys(gck, gak);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
