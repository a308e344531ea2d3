/*
 * Drives the end-of-game menu. Awake records where every panel, button and the picture start, and
 * resetMenu1 puts them back there. slideMenu1 notifies the TimeReward object, starts staggered
 * slide tweens and plays a woosh timed to each delay, then asks the ad object to cache and load an
 * ad. scaleupPicture and scaledownPicture grow and hide the picture.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class popButton : MonoBehaviour
{
	public GameObject adsTaltaren;
	
	public AudioClip woosh;
	public RectTransform myGameObject1;
	public RectTransform myGameObject2;
	public RectTransform myGameObject3;
	public RectTransform myGameObjectReplay;
	public RectTransform myGameObjectMenu;
	public RectTransform myGameObjectSettings;
	public RectTransform myPicture;
	
	public float myTime ;
	
	public bool onoff;
	public float go1Delay ;
	public float go2Delay ;
	public float go3Delay ;
	public float goButtonsDelay ;
	public float goSettingsDelay ;
	public Vector3 go1EndPosition ;
	public Vector3 go2EndPosition ;
	public Vector3 go3EndPosition ;
	public Vector3 goSettingdPosition ;
	public Vector3 goReplayPos ;
	public Vector3 goMenuPos ;
	public Vector3 goSettingsPos ;
	public Vector3 goPicturePos ;
	private Vector3 go1StartPosition ;
	private Vector3 go2StartPosition ;
	private Vector3 go3StartPosition ;
	private Vector3 StartReplayPos ;
	private Vector3 startMenuPos ;
	private Vector3 startSettingsPos ;
	public Vector3 startPicturePos ;
	
	public string myEase;
	
	/// <summary>
	/// This must run before any tween moves these rects, because resetMenu1 and scaledownPicture
	/// return to what is captured here. The picture stores localPosition, the others world
	/// position.
	/// </summary>
	public virtual void  Awake (){
		go1StartPosition = myGameObject1.position;
		go2StartPosition = myGameObject2.position;
		go3StartPosition = myGameObject3.position;
		StartReplayPos = myGameObjectReplay.position;
		startMenuPos = myGameObjectMenu.position;
		startSettingsPos = myGameObjectSettings.position;
		startPicturePos = myPicture.localPosition;
	}
	
	public virtual void  resetMenu1 (){
		myGameObject1.position = go1StartPosition;
		myGameObject2.position = go2StartPosition;
		myGameObject3.position = go3StartPosition;
		myGameObjectReplay.position = StartReplayPos;
		myGameObjectMenu.position = startMenuPos;
		myGameObjectSettings.position = startSettingsPos;
		myPicture.localPosition = startPicturePos;
	}


    public virtual void scaleupPicture()
    {
        LeanTween.move(myPicture, goPicturePos, myTime).setEase(LeanTweenType.easeOutSine);
        LeanTween.scale(myPicture, new Vector3(1.25f, 1.25f, 1.25f), myTime).setEase(LeanTweenType.easeOutSine);
    }
    
    public virtual void scaledownPicture()
    {
        LeanTween.move(myPicture, startPicturePos, myTime).setEase(LeanTweenType.easeOutSine);
        // It shrinks to zero rather than back to its original scale, so the picture ends up
        // hidden.
        LeanTween.scale(myPicture, new Vector3(0f, 0f, 0f), myTime).setEase(LeanTweenType.easeOutSine);
    }


	public virtual IEnumerator  slideMenu1 (){
        
		// This needs an active object named TimeReward, and by default SendMessage logs an error
		// when no component has the named method.
		GameObject timeReward = GameObject.Find("TimeReward");
		timeReward.SendMessage("checkGiftReady");
		timeReward.SendMessage("gameEndChangeButtons");
		timeReward.SendMessage ("checkTimeLeft");
		
		
		garbageCollect();
						
		// All tweens start now and share myTime, and only their delays differ. The yields below
		// line the sounds up with those delays.
		LeanTween.move(myGameObject1, go1EndPosition, myTime).setEase(LeanTweenType.easeOutSine).setDelay(go1Delay);
		LeanTween.move(myGameObject2, go2EndPosition, myTime).setEase(LeanTweenType.easeOutSine).setDelay(go2Delay);
		LeanTween.move(myGameObject3, go3EndPosition, myTime).setEase(LeanTweenType.easeOutSine).setDelay(go3Delay);
		LeanTween.move(myGameObjectReplay, goReplayPos, myTime).setEase(LeanTweenType.easeOutSine).setDelay(goButtonsDelay);
		LeanTween.move(myGameObjectMenu, goMenuPos, myTime).setEase(LeanTweenType.easeOutSine).setDelay(goButtonsDelay);
		LeanTween.move(myGameObjectSettings, goSettingsPos, myTime).setEase(LeanTweenType.easeOutSine).setDelay(goSettingsDelay);
		
		yield return new WaitForSeconds(go1Delay);
		GetComponent<AudioSource>().pitch = 1;
		GetComponent<AudioSource>().PlayOneShot(woosh, 0.75f);
		
		// The waits are differences of consecutive delays, so each woosh fires when its tween
		// starts. For example, delays 0.2, 0.5 and 0.9 give waits of 0.2, 0.3 and 0.4. The sounds
		// follow the tween order only when the delays ascend.
		yield return new WaitForSeconds(go2Delay - go1Delay);
		GetComponent<AudioSource>().pitch = 0.8f;
		GetComponent<AudioSource>().PlayOneShot(woosh, 0.55f);
		
		yield return new WaitForSeconds(go3Delay - go2Delay);
		GetComponent<AudioSource>().pitch = 1.1f;
		GetComponent<AudioSource>().PlayOneShot(woosh, 0.75f);
		yield return new WaitForSeconds(goButtonsDelay - go3Delay);
		GetComponent<AudioSource>().pitch = 0.9f;
		GetComponent<AudioSource>().PlayOneShot(woosh, 0.75f);
		
		yield return new WaitForSeconds(goSettingsDelay - goButtonsDelay);
		GetComponent<AudioSource>().pitch = 0.1f;
		GetComponent<AudioSource>().PlayOneShot(woosh, 0.75f);
        
        
        // This runs only after the last woosh, about goSettingsDelay seconds after the coroutine
        // starts.
        adsTaltaren.SendMessage("cacheAd");
        adsTaltaren.SendMessage("loadInterstitial");
	}

	public virtual void  garbageCollect (){
		GC.Collect();
	}


	public virtual void  Main (){
	}

}
