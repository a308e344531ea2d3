using UnityEngine;
using System.Collections;

[System.Serializable]
public class blinkButton : MonoBehaviour {
	
	/* THIS TO MAKE THE BUTTON BLINK WHEN THE GAME IS READY FOR A PLAYER TO PLAY */
	
	public bool		blinking;
	
	public void Start () {
		
	}
	
	public void Update () {
		
		// Runs every frame while the button is enabled; the blinking flag keeps a new coroutine
		// from doing anything while one cycle is still running.
		if (GetComponent<UnityEngine.UI.Button>().enabled) {
			StartCoroutine_Auto(Blinking());
		}
	}
	
	public IEnumerator Blinking () {
		if  (blinking == false) {
			blinking = true;
			// One cycle is 0.6 seconds: 0.3 tinted red, then 0.3 white.
			GetComponent<UnityEngine.UI.Image>().color = new Color (1,0.5f,0.5f);
			yield return new WaitForSeconds (0.3f);
			GetComponent<UnityEngine.UI.Image>().color = Color.white;
			yield return new WaitForSeconds (0.3f);
			blinking = false;
		}
	}
}
