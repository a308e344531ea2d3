/*
 * Animates a wind arrow and its label. Start records the starting y of both RectTransforms.
 * animateArrow snaps both back to those heights, tweens them with an elastic ease and plays the
 * attached sound. receiveWindDirection only stores the angle.
 */
using System;
using UnityEngine;

[Serializable]
public class animateWindArrow : MonoBehaviour
{
private float windAngle ;
private RectTransform windRect ;
private RectTransform windTXTRect ;
private float startPos ;
private float startPosText ;

public GameObject textWind ;

	public virtual void  Start (){
		windRect = GetComponent<RectTransform>();
		windTXTRect = textWind.GetComponent<RectTransform>();
		startPos = windRect.localPosition.y;
		startPosText = windTXTRect.localPosition.y;
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  receiveWindDirection (float receivedDirection){
		windAngle = receivedDirection;
	}


	public virtual void  animateArrow (){
		// The arrow animates only when the selected level is 0 or less. A missing key reads as 0.
		if (PlayerPrefs.GetInt("selectedLevel") > 0)
			return;
		
		// Resetting y first makes every call replay the same drop instead of starting where the
		// last tween ended.
		Vector3 windPos = windRect.localPosition;
		windPos.y = startPos;
		windRect.localPosition = windPos;
		Vector3 windTextPos = windTXTRect.localPosition;
		windTextPos.y = startPosText;
		windTXTRect.localPosition = windTextPos;
		LeanTween.move(windTXTRect, new Vector3(0,-15,0), 1.25f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.move(windRect, new Vector3(0,-85,0), 1.25f).setEase(LeanTweenType.easeOutElastic);
		GetComponent<AudioSource>().Play();
	}

	public virtual void  Main (){
	}
}
