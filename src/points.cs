/*
 * Tracks one thrown object's score, with the rules chosen by the "selectedLevel" PlayerPrefs
 * value: levels 0 and 1 score by nested zone triggers, level 2 by landing in cups, and -1 is a
 * field-goal mode. OnTriggerEnter and OnTriggerExit keep zonePoints and the inPlayArea and inCup
 * flags up to date. FixedUpdate watches for the body to settle or fall away, then calls resetPlay
 * when points were earned or gameOver when none were. Both of those set timeUpBool, so only the
 * first of them to run does its work. Objects are reached by name through GameObject.Find and
 * notified with SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class points : MonoBehaviour
{
 
	/// <summary>
	/// Glow textures for field-goal mode: green for the 5 zone, yellow left and right for 3, red
	/// left and right for 1.
	/// </summary>
	public Texture greenEmit;
	public Texture lYellowEmit;
	public Texture rYellowEmit;
	public Texture lRedEmit;
	public Texture rRedEmit;
	/// <summary>
	/// Start clears this material's glow texture, so no zone looks lit until a field-goal trigger
	/// sets one.
	/// </summary>
	public Material fgMaterial;

	/// <summary>
	/// Counts field-goal trigger hits; only the hit that brings it to 1 is applied.
	/// </summary>
	private int myfg = 0;
	/// <summary>
	/// Latch so the fall check in FixedUpdate starts its coroutine only once.
	/// </summary>
	private bool endFG = false;
	int zonePoints;
	public GameObject pointCollect;
	int mult = 0;
    /// <summary>
    /// Set by resetPlay and gameOver; once true, both return without doing anything.
    /// </summary>
    public bool timeUpBool = false;
	public bool inPlayArea = false;
	Rigidbody mainRigid;
	Text pointEffectTXT;

	public AudioClip singlePointSound, bullseyePointSound, cheerPointSound;
	bool inCup = false;
	public GameObject cupNeedsDestroying;
	/// <summary>
	/// Read once in Start, so later changes to the source value are not seen; it is shown plus 2,
	/// so a multiplier of 1 reads "3X".
	/// </summary>
	int bullseyeMult;
	string bullseyeTrans;
	/// <summary>
	/// Ensures stopresetGameDoubleCheck is sent at most once.
	/// </summary>
	bool stopresetGameCheckBool;
 
	// Use this for initialization
	void Start ()
	{
		fgMaterial.SetTexture ("_MKGlowTex", null);
		stopresetGameCheckBool = false;
		mult = 0;
 
		mainRigid = GetComponent<Rigidbody>();

		// Both Find calls need these named objects in the scene; if one is missing, the
		// GetComponent call after it throws.
		pointEffectTXT = GameObject.Find("PointsEffectTXT").GetComponent<Text>();
		inCup = false;
		bullseyeMult = pointsCollect.bullseyeMultiplier;
		GameObject findBullseyeObj = GameObject.Find("BullseyeTranslation");
		bullseyeTrans = findBullseyeObj.GetComponent<Text>().text;
	}
 
	void FixedUpdate()
	{
		// Levels 0 and 1. While the body stays settled, this branch runs on every physics step,
		// and timeUpBool turns the repeated resetPlay and gameOver calls into no-ops.
		if(PlayerPrefs.GetInt("selectedLevel") < 2 && PlayerPrefs.GetInt("selectedLevel") >=0 ) {
			if(mainRigid.useGravity && (mainRigid.velocity.magnitude < 0.5f) && inPlayArea == true)
			{
				if(zonePoints>0){
					 StartCoroutine(resetPlay());
				} else {
					gameOver();
				}
				if(stopresetGameCheckBool == false)
				{
					stopresetGameCheckBool = true;
					this.gameObject.SendMessage("stopresetGameDoubleCheck");
				}
			}
		} else if(PlayerPrefs.GetInt("selectedLevel") == 2 && mainRigid.useGravity && (mainRigid.velocity.magnitude < 0.5f) && inPlayArea == true && inCup == false) {
			// Level 2 uses the parent's height and a 0.5 speed limit here; the block below uses
			// 0.3 for the other side of the -28 line.
			if(transform.parent.position.y < -28)
			{
                GameObject findCam = GameObject.Find("Main Camera");
                findCam.SendMessage("resetPlayer");
			}
		}

		// On level 2, the player resets when the ball rests above y -28 and has not landed in a
		// cup; below -28 is handled by the branch above.
		if(PlayerPrefs.GetInt("selectedLevel") == 2 && mainRigid.useGravity && (mainRigid.velocity.magnitude < 0.3f) && inPlayArea == true && inCup == false) {
			if(transform.parent.position.y >= -28)
			{
                GameObject findCam = GameObject.Find("Main Camera");
                findCam.SendMessage("resetPlayer");
			}
		}

		// Field-goal mode ends by height alone: once the object drops below y -19, a zone hit
		// resets and no hit ends the game, each after one second.
		if(PlayerPrefs.GetInt("selectedLevel") == -1) {
			if(transform.position.y < -19 && zonePoints == 0 && endFG == false) {
				endFG = true;
				StartCoroutine(endFGLevel());
			}
			if(transform.position.y < -19 && zonePoints > 0 && endFG == false) {
					StartCoroutine(resetFGLevel());
					endFG = true;
			}
		}
	}

	IEnumerator endFGLevel() {
		yield return new WaitForSeconds(1);
		gameOver();
	}
	IEnumerator resetFGLevel() {
		yield return new WaitForSeconds(1);
		StartCoroutine(resetPlay());
	}

	/// <summary>
	/// Same outcome as FixedUpdate on levels 0 and 1 but without the speed test, so it can end a
	/// throw that is still moving. Level 2 and above resets the player unless the object is in a
	/// cup. Level -1 matches neither branch and does nothing.
	/// </summary>
	public void doubleCheckEnd() {
		if(PlayerPrefs.GetInt("selectedLevel") < 2 && PlayerPrefs.GetInt("selectedLevel") >=0) {
			if(mainRigid.useGravity && inPlayArea == true) {
				if(zonePoints>0){
					StartCoroutine(resetPlay());
				} else {
					gameOver();
				}
			}
		} else if (PlayerPrefs.GetInt("selectedLevel") >= 0 && inCup == false){
				GameObject findCam = GameObject.Find("Main Camera");
				findCam.SendMessage("resetPlayer");
			}
			
	}

	/// <summary>
	/// The score is sent to PointsCollect before any effect plays. For example, zonePoints 3 runs
	/// minipointsAnimation, waits one second, then hides PointCamera and resets the player.
	/// </summary>
	IEnumerator resetPlay() {
        if (timeUpBool == false)
        {
		

		timeUpBool = true;

        print("resetPlay");
		GameObject sendPoints = GameObject.Find("PointsCollect");
		sendPoints.SendMessage("receivePoints", zonePoints);
		
		// Only zonePoints of 5 gets the bullseye effect, and 1 to 4 the small one, each waiting for
		// its tween to finish before the camera switch. Any other value resets at once with no effect.
		if(zonePoints == 5) {
			pointsAnimationBullseye();
			yield return new WaitForSeconds(1.1f);
		} else if (zonePoints < 5 && zonePoints >= 1){
			StartCoroutine(minipointsAnimation());
			yield return new WaitForSeconds(1);
		}
        // Hides the point camera that the animation methods turn on.
        GameObject myCam = GameObject.Find("PointCamera");
        myCam.GetComponent<Camera>().enabled = false;
        GameObject findCam = GameObject.Find("Main Camera");
        findCam.SendMessage("resetPlayer");
        }

	}

	/// <summary>
	/// Non-negative levels show "BULLSEYE"; field-goal mode shows "Perfect!", adds a cheer, and
	/// sets "triplefg" to 1 when the shown multiplier is 3.
	/// </summary>
	public void pointsAnimationBullseye() {
		GameObject toonWork = GameObject.Find("ToonFireWork");
		GameObject myCam = GameObject.Find("PointCamera");
		myCam.GetComponent<Camera>().enabled = true;
		pointEffectTXT.gameObject.GetComponent<AudioSource>().PlayOneShot(bullseyePointSound);
		toonWork.GetComponent<ParticleSystem>().Play();
		
		for (int i = 0; i < toonWork.transform.childCount; i++) { 
			toonWork.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
		}
		if(PlayerPrefs.GetInt("selectedLevel") >= 0)pointEffectTXT.text = "BULLSEYE " + (bullseyeMult+2) + "X";
		else {
			pointEffectTXT.text = "Perfect! " + (bullseyeMult+2) + "X";
			pointEffectTXT.gameObject.GetComponent<AudioSource>().PlayOneShot(cheerPointSound);
			if(bullseyeMult+2 == 3 && PlayerPrefs.GetInt("triplefg") < 1)PlayerPrefs.SetInt("triplefg", 1);
		}
		
		// The text grows to full size over 0.7 s and then shrinks to zero over 0.2 s. The 0.9 s
		// total fits inside the 1.1 s wait in resetPlay.
		LeanTween.scale(pointEffectTXT.gameObject, new Vector3(1,1,1), 0.7f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.scale(pointEffectTXT.gameObject, new Vector3(0,0,0), 0.2f).setEase(LeanTweenType.easeOutExpo).setDelay(0.7f);
	}

	/// <summary>
	/// Same effect as the bullseye with fixed text, started 0.1 s after the camera is turned on.
	/// </summary>
	public IEnumerator pointsAnimationInCup() {
		GameObject toonWork = GameObject.Find("ToonFireWork");
		GameObject myCam = GameObject.Find("PointCamera");
		myCam.GetComponent<Camera>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		pointEffectTXT.gameObject.GetComponent<AudioSource>().PlayOneShot(bullseyePointSound);
		toonWork.GetComponent<ParticleSystem>().Play();
		
		for (int i = 0; i < toonWork.transform.childCount; i++) { 
			toonWork.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
		}

		pointEffectTXT.text = "IN THE CUP";
		
		LeanTween.scale(pointEffectTXT.gameObject, new Vector3(1,1,1), 0.7f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.scale(pointEffectTXT.gameObject, new Vector3(0,0,0), 0.2f).setEase(LeanTweenType.easeOutExpo).setDelay(0.7f);
		
		
	}

	public IEnumerator minipointsAnimation() {
		GameObject myCam = GameObject.Find("PointCamera");
		myCam.GetComponent<Camera>().enabled = true;

		// Only zonePoints of 1, 2 and 3 have a star particle; zonePoints of 4 shows the number and
		// sound with no particles.
		if(zonePoints == 1) {
			GameObject toonWorkpurple = GameObject.Find("StarMiniWorkPurple");
			toonWorkpurple.GetComponent<ParticleSystem>().Play();
		}

		
		if(zonePoints == 2) {

			GameObject toonWorkblue = GameObject.Find("StarMiniWorkBlue");
			toonWorkblue.GetComponent<ParticleSystem>().Play();
		}
		if(zonePoints == 3) {
			GameObject toonWorkgreen = GameObject.Find("StarMiniWorkGreen");
			toonWorkgreen.GetComponent<ParticleSystem>().Play();
		}

		

		// "f0" prints the integer with no decimals.
		pointEffectTXT.text = zonePoints.ToString("f0");
		LeanTween.scale(pointEffectTXT.gameObject, new Vector3(1,1,1), 0.7f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.scale(pointEffectTXT.gameObject, new Vector3(0,0,0), 0.2f).setEase(LeanTweenType.easeOutExpo).setDelay(0.7f);
		// The point sound plays 0.1 s after the tweens start.
		yield return new WaitForSeconds(0.1f);
		pointEffectTXT.gameObject.GetComponent<AudioSource>().PlayOneShot(singlePointSound);
	}
	/// <summary>
	/// Runs at most once per instance. It tells PointsCollect, shows the game-over canvas, asks
	/// Script_Controller to slide its menu, and asks Ads_Handler to cache an ad.
	/// </summary>
	public void gameOver() {
        if (timeUpBool == false)
        {
		timeUpBool = true;
        print("gameOver");
		GameObject g = GameObject.Find("PointsCollect");
		g.SendMessage("gameOver");
		GameObject findCanvasGO = GameObject.Find("NewGameOverCanvas");
		findCanvasGO.GetComponent<Canvas>().enabled = true;
		GameObject findControl = GameObject.Find("Script_Controller");
		findControl.SendMessage("slideMenu1");
		GameObject findAd = GameObject.Find("Ads_Handler");
		findAd.SendMessage("cacheAd");
		}
	}


	/// <summary>
	/// Written as a coroutine so the cup branch can wait between scoring steps; Unity runs it like
	/// any other coroutine.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider coll)
	{
		if(PlayerPrefs.GetInt("selectedLevel") < 2 && PlayerPrefs.GetInt("selectedLevel") >= 0 ) {
			// Zone tags overlap, so the running total zonePoints is built from every zone trigger
			// the object is inside; a 5point zone adds 2 on top of the 1 added by each enclosing ring.
			// OnTriggerExit undoes the same amounts.
			if (coll.gameObject.tag == "5point")
				zonePoints = zonePoints + 2;
		
			else if (coll.gameObject.tag == "3point")
				zonePoints = zonePoints + 1;
		
			else if (coll.gameObject.tag == "2point")
				zonePoints = zonePoints + 1;
		
			else if (coll.gameObject.tag == "1point")
				zonePoints = zonePoints + 1;
		}

		// Sets the flag that every settle check in FixedUpdate and doubleCheckEnd requires.
		if(coll.gameObject.tag == "camCollider")
			inPlayArea = true;

		if(PlayerPrefs.GetInt("selectedLevel") < 2 && PlayerPrefs.GetInt("selectedLevel") >= 0 ) {
			// An endGame trigger ends the game on levels 0 and 1 and resets the player on level 2.
			if(coll.gameObject.tag == "endGame")
			{
				print("gameOver");
				gameOver();
			}
		} else {

			if(coll.gameObject.tag == "endGame" && PlayerPrefs.GetInt("selectedLevel") == 2)
			{
				GameObject findCam = GameObject.Find("Main Camera");
				findCam.SendMessage("resetPlayer");
			}

			if(coll.gameObject.tag == "cup")
			{
				// The inCup latch lets only the first cup score. The effect starts after 0.5 s,
				// and one second later the cup's parent object is destroyed and PointsCollect gets
				// cupScored.
				cupNeedsDestroying = coll.gameObject.transform.parent.gameObject;
				if(inCup == false) {
					inCup = true;
					yield return new WaitForSeconds(0.5f);
					StartCoroutine(pointsAnimationInCup());
					yield return new WaitForSeconds(1);
					Destroy(cupNeedsDestroying);
					GameObject sendPoints = GameObject.Find("PointsCollect");
		sendPoints.SendMessage("cupScored");
				}
			}
		}


		// In field-goal mode only the first scoring trigger counts: myfg rises on every hit, so a
		// second zone crossed on the way down never overwrites zonePoints or the glow.
		if(PlayerPrefs.GetInt("selectedLevel") == -1) 
		{
		// myfg rises on every field-goal trigger, even those hit after the first.
		if(coll.gameObject.tag == "5pointfg" || coll.gameObject.tag == "3pointfg" || coll.gameObject.tag == "1pointfg"){
			myfg++;
			if(myfg < 2) {
				if(coll.gameObject.tag == "5pointfg") {
						zonePoints = 5;
						fgMaterial.SetTexture ("_MKGlowTex", greenEmit);
						fgMaterial.SetColor("_MKGlowTexColor", new Color(0f, 1f, 0f, 0.45f));
							
						
                    }
                    if(coll.gameObject.tag == "3pointfg") {
                        zonePoints = 3;
                        // A 3-point zone sets the score for any name, but only these two names
                        // change the glow.
                        if(coll.gameObject.name == "3-Points_Right") {
                            fgMaterial.SetTexture ("_MKGlowTex", rYellowEmit);
                            fgMaterial.SetColor("_MKGlowTexColor", new Color(1f, 1f, 0f, 0.45f));
                        }
                        if(coll.gameObject.name == "3-Points_Left") {
                            fgMaterial.SetTexture ("_MKGlowTex", lYellowEmit);
                            fgMaterial.SetColor("_MKGlowTexColor", new Color(1f, 1f, 0f, 0.45f));
                        }
                    }
					if(coll.gameObject.tag == "1pointfg") { 
						zonePoints = 1;
                        // Each zone lights its own side's red texture, as the 3-point zones do.
                        if(coll.gameObject.name == "1-Point_Left") {
							fgMaterial.SetTexture ("_MKGlowTex", lRedEmit);
							fgMaterial.SetColor("_MKGlowTexColor", new Color(1f, 0f, 0f, 0.45f));
                        }
						if(coll.gameObject.name == "1-Point_Right") {
							fgMaterial.SetTexture ("_MKGlowTex", rRedEmit);
							fgMaterial.SetColor("_MKGlowTexColor", new Color(1f, 0f, 0f, 0.45f));
						}
					}

					// Logs the field-goal score that was locked in.
					print("fg: " + zonePoints);
					
			}
		}
		}
	}
	
	 
	/// <summary>
	/// Only levels 0 and 1 undo points here, so a field-goal score stays after the object leaves
	/// the zone.
	/// </summary>
	void OnTriggerExit(Collider colls)
	{
		if(PlayerPrefs.GetInt("selectedLevel") < 2 && PlayerPrefs.GetInt("selectedLevel") >= 0 ) {
			// These subtractions must mirror the additions in OnTriggerEnter exactly, or zonePoints
			// drifts as the object rolls across zone borders.
			if (colls.gameObject.tag == "5point")
				zonePoints -= 2;
			if (colls.gameObject.tag == "3point")
				zonePoints -= 1;
			if (colls.gameObject.tag == "2point")
				zonePoints -= 1;
			if (colls.gameObject.tag == "1point")
				zonePoints -= 1;
		}
	}
}
