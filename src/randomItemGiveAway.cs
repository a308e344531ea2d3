/*
 * Runs a credits-gated prize draw. A coroutine rolls a percentage many times. Each roll picks one
 * of four display slots: children 0–3 of this transform, holding a character, a hand item, shoes
 * and a hat. The roll swaps that slot's texture or mesh, and the last roll is the prize.
 * randomFreeItemFinal is the full draw: it turns on the reward camera and UI, shows item names
 * from the receive* arrays, dresses characters through checkHat and checkRequiredObjects, records
 * the prize in PlayerPrefs, tweens the result UI in and subtracts 100 "myCredits". The rolled
 * indices and randPerc stay in fields, so activateCharacter can later act on the last prize.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class randomItemGiveAway : MonoBehaviour
{
	public RectTransform playBttn;
	public RectTransform closeBttn;
	public RectTransform congratsTXT;

	public GameObject isItNewGameObject;

	public GameObject pointsGift;
	public GameObject characterName;
	public GameObject FreeItemCamUI;
	public GameObject FreeItem_UI;

	public Text NameTxt;
	public GameObject MainUI;

	public Text creditsTXT;

	public Material FreeCharacterMaterial;

	public Texture[] characterTextures;

	/// <summary>
	/// Roll count for randomFreeItem; that coroutine overwrites it with 30 every time it starts.
	/// </summary>
	public int randomItem;
	/// <summary>
	/// Indices from the latest roll; they persist after a coroutine ends and are read by the unlock
	/// writes and activateCharacter.
	/// </summary>
	int randomCharac, randomHat, randomHand, randomShoe;

	/// <summary>
	/// Display names indexed by the same random index as the matching texture or mesh array, so
	/// each needs an entry for every index that can be rolled, e.g. freehandName needs
	/// handMesh.Length entries.
	/// </summary>
	public string[] freecharacterName, freehatName, freefeetName, freehandName;
	/// <summary>
	/// Latest percentage roll in 0..99: below 70 character, 70–80 hand, 81–90 shoe, 91–99 hat,
	/// giving weights of 70, 11, 10 and 9 percent.
	/// </summary>
	int randPerc;

	public Mesh[] handMesh, shoeMesh, hatMesh;



	/// <summary>
	/// Each array is assigned whole to MeshRenderer.materials, so its length decides how many
	/// submeshes receive a material.
	/// </summary>
	public Material[] propsMaterial, handmetalMaterial, saberMaterial, saberBlueMaterial, crownMaterial, hawkMaterial, darkhelmetMaterial, knightsMaterial, gasMaterial, patriotShieldMaterial;
	
	public Material capeMaterial;
	
	/// <summary>
	/// randomFreeItemFinal's loop starts at 2, so it rolls numberOfCycles-2 times; 20 gives 18
	/// rolls, and 2 or less gives none.
	/// </summary>
	public int numberOfCycles;
	/// <summary>
	/// Seconds each roll stays on screen in randomFreeItemFinal.
	/// </summary>
	public float cycleSpeed;

	public GameObject inMenuGiveAwayBttn, inMenuShareBttn;

	public AudioClip cycleAudio;

	// Use this for initialization
	public virtual void  Start ()
	{
		
	}

	/// <summary>
	/// The coroutines index these arrays directly, so the receive* setters must have run before any
	/// draw starts.
	/// </summary>
	public virtual void  receiveTextures ( Texture[] textures  ){
			characterTextures = textures;
	}

	public virtual void  receiveCharacNameStrings ( string[] charcName  )
	{
		freecharacterName = charcName;
	}

	public virtual void  receiveFeetNameStrings ( string[] feetName  )
	{
		freefeetName = feetName;
	}

	public virtual void  receiveHatNameStrings ( string[] hatName  )
	{
		freehatName = hatName;
	}

	public virtual void  receiveHandNameStrings ( string[] handName  )
	{
		freehandName = handName;
	}

	// Update is called once per frame
	public virtual void  Update ()
	{
		
	}

	/// <summary>
	/// Visual-only shuffle. It does nothing unless myCredits is at least 100. Then it plays 30
	/// rolls 0.2 s apart, about 6 s in all, sets no names, records no unlock and subtracts 100
	/// credits at the end. Character picks here can land on any texture index.
	/// </summary>
	public virtual IEnumerator  randomFreeItem ()
	{
		if (PlayerPrefs.GetInt("myCredits") >= 100) {
			
		

		randomItem = 30;

		randPerc = Random.Range (0, 100);
		for (int i = 0; i < randomItem; i++) {
			// Every iteration rolls again; only the last roll decides what stays visible.
			randPerc = Random.Range (0, 100);
			if (randPerc<70) {
				// Each roll activates only the chosen slot and hides the other three, so exactly
				// one preview shows.
				transform.GetChild (0).gameObject.SetActive (true);
				transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (2).gameObject.SetActive (false);
				transform.GetChild (3).gameObject.SetActive (false);
				randomCharac = Random.Range (0, characterTextures.Length);
				// Setting mainTexture on a shared Material asset changes every renderer that uses
				// that material, not just child 0.
				FreeCharacterMaterial.mainTexture = characterTextures [randomCharac];				
			}
			if (randPerc>=70 && randPerc<=80) {
				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (true);
				transform.GetChild (2).gameObject.SetActive (false);
				transform.GetChild (3).gameObject.SetActive (false);
				randomHand = Random.Range (0, handMesh.Length);
				transform.GetChild (1).GetComponent<MeshFilter> ().mesh = handMesh [randomHand];	
			}
			if (randPerc>=81 && randPerc<=90) {
				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (2).gameObject.SetActive (true);
				transform.GetChild (3).gameObject.SetActive (false);
				randomShoe = Random.Range (0, shoeMesh.Length);
				transform.GetChild (2).GetComponent<MeshFilter> ().mesh = shoeMesh [randomShoe];
			}
			if (randPerc>=91 && randPerc<=100) {
				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (2).gameObject.SetActive (false);
				transform.GetChild (3).gameObject.SetActive (true);
				randomHat = Random.Range (0, hatMesh.Length);
				transform.GetChild (3).GetComponent<MeshFilter> ().mesh = hatMesh [randomHat];
			}

			yield return new WaitForSeconds (0.2f);
		}

			// The charge comes after the loop, so it is applied once, when all 30 rolls have
			// played.
			PlayerPrefs.SetInt ("myCredits", PlayerPrefs.GetInt ("myCredits") - 100);
			creditsTXT.text = PlayerPrefs.GetInt ("myCredits").ToString ("f0");

		}


	}

	/// <summary>
	/// Performs the real draw. It first sets the giveaway button from the current balance. It then
	/// enables the Camera on this object and the reward UI, and swaps the play and close buttons'
	/// child graphics for their own. Next it rolls numberOfCycles-2 times, with a sound each roll.
	/// The final roll is the prize: its unlock key is tested and written, the result UI tweens in,
	/// and 100 credits are subtracted.
	/// </summary>
	public virtual IEnumerator  randomFreeItemFinal ()
	{

		// Shows the giveaway button only while the balance covers another 100-credit draw; this is
		// checked again after the charge at the end.
		if (PlayerPrefs.GetInt("myCredits")<100) {
			inMenuGiveAwayBttn.SetActive (false);
		} else {
			inMenuGiveAwayBttn.SetActive (true);
		}

		

		int totalObjSize;

		totalObjSize = characterTextures.Length - 1 + handMesh.Length + shoeMesh.Length + hatMesh.Length;



		GetComponent<Camera> ().enabled = true;	

		FreeItemCamUI.SetActive (true);
		FreeItem_UI.SetActive (true);
		characterName.SetActive (true);
		pointsGift.SetActive (false);
		inMenuShareBttn.SetActive (true);

		// Disables the child Button and Image, then enables the parent's own Button and Image, so
		// the result screen uses the parent controls.
		playBttn.gameObject.transform.GetChild (0).GetComponent<Button> ().enabled = false;
		playBttn.gameObject.transform.GetChild (0).GetComponent<Image> ().enabled = false;

		closeBttn.gameObject.transform.GetChild (0).GetComponent<Button> ().enabled = false;
		closeBttn.gameObject.transform.GetChild (0).GetComponent<Image> ().enabled = false;

		playBttn.gameObject.GetComponent<Button> ().enabled = true;
		playBttn.gameObject.GetComponent<Image> ().enabled = true;

		closeBttn.gameObject.GetComponent<Button> ().enabled = true;
		closeBttn.gameObject.GetComponent<Image> ().enabled = true;


		randPerc = Random.Range (0, 100);
		for (int i = 2; i < numberOfCycles; i++) {
			randPerc = Random.Range (0, 100);
			if (randPerc < 70) {
				transform.GetChild (0).gameObject.SetActive (true);
				transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (2).gameObject.SetActive (false);
				transform.GetChild (3).gameObject.SetActive (false);
				// The int overload of Random.Range excludes its maximum, so indices run
				// 2..Length-2. With 20 textures the pick is 2 to 18; indices 0, 1 and 19 are never
				// drawn here.
				randomCharac = Random.Range (2, characterTextures.Length-1);
				NameTxt.text = freecharacterName [randomCharac];	
				// checkHat and checkRequiredObjects look up texture names by this index, so they
				// must get the same randomCharac that sets mainTexture.
				checkHat (randomCharac);

				checkRequiredObjects (randomCharac);

				FreeCharacterMaterial.mainTexture = characterTextures [randomCharac];



			}
			if (randPerc>=70 && randPerc<=80) {
				randomHand = Random.Range (0, handMesh.Length);
				NameTxt.text = freehandName [randomHand];	

				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (true);
				transform.GetChild (2).gameObject.SetActive (false);
				transform.GetChild (3).gameObject.SetActive (false);
				transform.GetChild (1).GetComponent<MeshFilter> ().mesh = handMesh [randomHand];

				// Hand indices 5, 6 and 9 get the default pose (y -1.1, y-rotation 80.7) with
				// handmetalMaterial. Index 12 gets y -0.38 and rotation 215.56, also with
				// handmetalMaterial.
				if (randomHand == 6 || randomHand == 5 || randomHand == 9 || randomHand == 12) {
					if (randomHand == 6 || randomHand == 5 || randomHand == 9) {
						Vector3 handPos = transform.GetChild (1).localPosition;
						handPos.y = -1.1f;
						transform.GetChild (1).localPosition = handPos;
						Vector3 handRot = transform.GetChild (1).localEulerAngles;
						handRot.y = 80.7f;
						transform.GetChild (1).localEulerAngles = handRot;
					} else {
						Vector3 handPos = transform.GetChild (1).localPosition;
						handPos.y = -0.38f;
						transform.GetChild (1).localPosition = handPos;
						Vector3 handRot = transform.GetChild (1).localEulerAngles;
						handRot.y = 215.56f;
						transform.GetChild (1).localEulerAngles = handRot;
					}
					transform.GetChild (1).GetComponent<MeshRenderer> ().materials = handmetalMaterial;
				} else {
					// Any other hand first resets to the default pose with propsMaterial, because
					// pose and materials carry over from the previous roll. Indices 8, 10 and 11
					// then override this; e.g. index 10 ends at y -0.35, rotation 296.08, with
					// patriotShieldMaterial.
					Vector3 handPos = transform.GetChild (1).localPosition;
					handPos.y = -1.1f;
					transform.GetChild (1).localPosition = handPos;
					Vector3 handRot = transform.GetChild (1).localEulerAngles;
					handRot.y = 80.7f;
					transform.GetChild (1).localEulerAngles = handRot;

					transform.GetChild (1).GetComponent<MeshRenderer> ().materials = propsMaterial;

					if (randomHand == 8) {
						handPos = transform.GetChild (1).localPosition;
						handPos.y = -1.1f;
						transform.GetChild (1).localPosition = handPos;
						handRot = transform.GetChild (1).localEulerAngles;
						handRot.y = 80.7f;
						transform.GetChild (1).localEulerAngles = handRot;

						transform.GetChild (1).GetComponent<MeshRenderer> ().materials = saberMaterial;
					} 
					if (randomHand == 10) {
						transform.GetChild (1).GetComponent<MeshRenderer> ().materials = patriotShieldMaterial;
						handPos = transform.GetChild (1).localPosition;
						handPos.y = -0.35f;
						transform.GetChild (1).localPosition = handPos;
						handRot = transform.GetChild (1).localEulerAngles;
						handRot.y = 296.08f;
						transform.GetChild (1).localEulerAngles = handRot;
					} 
					if (randomHand == 11) {
						handPos = transform.GetChild (1).localPosition;
						handPos.y = -1.1f;
						transform.GetChild (1).localPosition = handPos;
						handRot = transform.GetChild (1).localEulerAngles;
						handRot.y = 80.7f;
						transform.GetChild (1).localEulerAngles = handRot;

						transform.GetChild (1).GetComponent<MeshRenderer> ().materials = saberBlueMaterial;
					} 
				}				
			}
			if (randPerc>=81 && randPerc<=90) {
				randomShoe = Random.Range (0, shoeMesh.Length);
				NameTxt.text = freefeetName [randomShoe];	

				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (2).gameObject.SetActive (true);
				transform.GetChild (3).gameObject.SetActive (false);
				transform.GetChild (2).GetComponent<MeshFilter> ().mesh = shoeMesh [randomShoe];
			}
			if (randPerc>=91 && randPerc<=100) {
				randomHat = Random.Range (0, hatMesh.Length);
				NameTxt.text = freehatName [randomHat];	

				transform.GetChild (0).gameObject.SetActive (false);
				transform.GetChild (1).gameObject.SetActive (false);
				transform.GetChild (2).gameObject.SetActive (false);
				transform.GetChild (3).gameObject.SetActive (true);
				transform.GetChild (3).GetComponent<MeshFilter> ().mesh = hatMesh [randomHat];

				// Hat 3 uses crownMaterial. Every other hat starts from propsMaterial, and hats 6,
				// 7, 10, 11 and 12 replace it with their own arrays.
				if (randomHat == 3) {
					transform.GetChild (3).GetComponent<MeshRenderer> ().materials = crownMaterial;
				} else {
					transform.GetChild (3).GetComponent<MeshRenderer> ().materials = propsMaterial;

					if (randomHat == 6) {
						transform.GetChild (3).GetComponent<MeshRenderer> ().materials = gasMaterial;
					}

					if (randomHat == 7) {
						transform.GetChild (3).GetComponent<MeshRenderer> ().materials = knightsMaterial;
					} 
					if (randomHat == 10) {
						transform.GetChild (3).GetComponent<MeshRenderer> ().materials = hawkMaterial;
					}
					if (randomHat == 11) {
						transform.GetChild (3).GetComponent<MeshRenderer> ().materials = darkhelmetMaterial;
					}
					if (randomHat == 12) {
						transform.GetChild (3).GetComponent<MeshRenderer> ().materials = patriotShieldMaterial;
					}
				}
			}

			// Plays one sound per roll at half volume; this needs an AudioSource on this object.
			GetComponent<AudioSource> ().PlayOneShot (cycleAudio, 0.5f);
			yield return new WaitForSeconds (cycleSpeed);
		}

		// After the loop, randPerc and the index fields still hold the final roll, which is the
		// prize. HasKey is checked before SetInt to tell whether the prize was already owned. E.g.
		// a prize of hand 4 uses key "hand4": if the key is absent, the "new" badge shows, and
		// then the key is written as 1.
		if (randPerc < 70) {
			// Characters use the bare index as the key; int.ToString("f0") yields plain digits
			// such as "7".
			if (PlayerPrefs.HasKey (randomCharac.ToString ("f0"))) {
				isItNewGameObject.SetActive(false);
			} else {
				isItNewGameObject.SetActive (true);				
			}
			PlayerPrefs.SetInt (randomCharac.ToString ("f0"), 1);
		}
		if (randPerc >= 70 && randPerc <= 80) {
			if (PlayerPrefs.HasKey ("hand" + randomHand)) {
				isItNewGameObject.SetActive(false);
			} else {
				isItNewGameObject.SetActive (true);
			}
			PlayerPrefs.SetInt ("hand" + randomHand, 1);
		}
		if (randPerc >= 81 && randPerc <= 90) {
			if (PlayerPrefs.HasKey ("shoe" + randomShoe)) {
				isItNewGameObject.SetActive(false);
			} else {
				isItNewGameObject.SetActive (true);
			}
			PlayerPrefs.SetInt ("shoe" + randomShoe, 1);
		}
		if (randPerc >= 91 && randPerc <= 100) {
			if (PlayerPrefs.HasKey ("hat" + randomHat)) {
				isItNewGameObject.SetActive(false);
			} else {
				isItNewGameObject.SetActive (true);
			}
			PlayerPrefs.SetInt ("hat" + randomHat, 1);
		}



		// These are the same three tweens as animateGUI. The close and play buttons start 0.1 s
		// after the congrats text.
		LeanTween.move (congratsTXT, new Vector3 (0, -123.9f, 0), 0.2f).setEase (LeanTweenType.easeOutSine);		
		LeanTween.move (closeBttn, new Vector3 (14.5f, -12.2f, 0), 0.2f).setEase (LeanTweenType.easeOutSine).setDelay (0.1f);
		LeanTween.move (playBttn, new Vector3 (0, 80.7f, 0), 0.2f).setEase (LeanTweenType.easeOutSine).setDelay (0.1f);

		// Subtracts 100 from myCredits with no balance check inside this method, then shows the
		// new total.
		PlayerPrefs.SetInt ("myCredits", PlayerPrefs.GetInt ("myCredits") - 100);
		creditsTXT.text = PlayerPrefs.GetInt ("myCredits").ToString("f0");

		if (PlayerPrefs.GetInt("myCredits")<100) {
			inMenuGiveAwayBttn.SetActive (false);
		} else {
			inMenuGiveAwayBttn.SetActive (true);
		}
	}

	/// <summary>
	/// Tweens the result UI to its shown positions over 0.2 s. resetUIPos moves the same three
	/// elements away first.
	/// </summary>
	public virtual void  animateGUI (){
		LeanTween.move (congratsTXT, new Vector3 (0, -123.9f, 0), 0.2f).setEase (LeanTweenType.easeOutSine);		
		LeanTween.move (closeBttn, new Vector3 (14.5f, -12.2f, 0), 0.2f).setEase (LeanTweenType.easeOutSine).setDelay (0.1f);
		LeanTween.move (playBttn, new Vector3 (0, 80.7f, 0), 0.2f).setEase (LeanTweenType.easeOutSine).setDelay (0.1f);
	}

	/// <summary>
	/// Parks the three elements. The congrats text goes to local x -800, the close button to world
	/// x -75 and the play button to world y -260; their other axes keep their current values.
	/// </summary>
	public virtual void  resetUIPos (){
		congratsTXT.localPosition = new Vector3 (-800, congratsTXT.localPosition.y,congratsTXT.localPosition.z);
		closeBttn.position = new Vector3 (-75, closeBttn.position.y, closeBttn.position.z);
		playBttn.position = new Vector3 (playBttn.position.x, -260, playBttn.position.z );
	}

	/// <summary>
	/// Equips the last prize only if it was a character roll: it marks that character as owned and
	/// stores its index under "Character". It reads randPerc and randomCharac left by the last
	/// draw. Before any draw both are 0, so the character branch runs with index 0.
	/// </summary>
	public virtual void  activateCharacter (){
		if (randPerc < 70) {
			PlayerPrefs.SetInt (randomCharac.ToString ("f0"), 1);
			PlayerPrefs.SetInt ("Character", randomCharac);	
		}
	}


	/// <summary>
	/// Hides every hat under Hat_jnt_F, then shows the one that matches the character texture's
	/// name. The loop activates the children first because GameObject.Find returns only active
	/// objects. Hats are hidden by disabling their MeshRenderer instead, so later Find calls by
	/// name still succeed. Several names share one hat; three map to Hat_Cap_F, for example. Names
	/// not listed end with no hat visible.
	/// </summary>
	public virtual void  checkHat ( int charact  ){
		GameObject HatPosition = GameObject.Find ("Hat_jnt_F");


		GameObject myHat = null;
			


		for (int i = 0; i < HatPosition.transform.childCount; i++) {
			HatPosition.transform.GetChild (i).gameObject.SetActive (true);
			// Children without a MeshRenderer are only activated.
			if (HatPosition.transform.GetChild (i).GetComponent<MeshRenderer> ()) {
				HatPosition.transform.GetChild (i).GetComponent<MeshRenderer> ().enabled = false;
			}
		}
			
		if (characterTextures [charact].name == "SimplePeople_RoadWorker_White") {
				
			myHat = GameObject.Find ("Hat_Helmet_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}
		if (characterTextures [charact].name == "SimplePeople_Punk_White") {			
			myHat = GameObject.Find ("Hair_Punk_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "SimplePeople_Pimp_Black") {			
			myHat = GameObject.Find ("Hat_Pimp_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "SimplePeople_Policeman_White") {		
			myHat = GameObject.Find ("Hat_Police_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "SimplePeople_RiotCop_Brown") {

			myHat = GameObject.Find ("RiotHelmet_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "SimplePeople_FireFighter_White") {			
			myHat = GameObject.Find ("Hat_FireFighter_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "SimplePeople_StreetMan_Black") {			
			myHat = GameObject.Find ("Hat_Cap_Backwards_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}
		if (characterTextures [charact].name == "SimplePeople_Redneck_White") {			
			myHat = GameObject.Find ("Hat_Cap_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}
		if (characterTextures [charact].name == "SimplePeople_Hobo_White") {			
			myHat = GameObject.Find ("Hat_Hobo_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "SimplePeople_Robber_White") {			
			myHat = GameObject.Find ("Hat_Hobo_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "SimplePeople_Sheriff_Black") {			
			myHat = GameObject.Find ("Hat_Sheriff_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "tom") {			
			myHat = GameObject.Find ("Hat_Sheriff_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "PlumberBuddy") {			
			myHat = GameObject.Find ("Hat_Cap_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

		if (characterTextures [charact].name == "CarpenterBuddy") {			
			myHat = GameObject.Find ("Hat_Cap_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}
		if (characterTextures [charact].name == "BMXBillyBuddy") {			
			myHat = GameObject.Find ("Hair_Punk_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}
		if (characterTextures [charact].name == "mrbaseball") {			
			myHat = GameObject.Find ("Hat_Cap_F");
			myHat.GetComponent<MeshRenderer> ().enabled = true;
		}

	}


	/// <summary>
	/// Hides every body extra under RequiredBody_F by disabling its SkinnedMeshRenderer and Cloth.
	/// It then enables the cape, with a tint, for five texture names. Next it hides every head
	/// extra under RequiredHead_F and shows a mask or helmet for two names. Disabling components
	/// leaves the objects active, so the name lookups keep working on later rolls.
	/// </summary>
	public virtual void  checkRequiredObjects ( int characterint  ){
		GameObject ReqCharacterBody = GameObject.Find ("RequiredBody_F");
		GameObject myCape 			= GameObject.Find ("cape_F");

		for (int i = 0; i < ReqCharacterBody.transform.childCount; i++) {
			// Each child needs both a SkinnedMeshRenderer and a Cloth; GetComponent returns null
			// otherwise, and this access throws.
			ReqCharacterBody.transform.GetChild (i).gameObject.GetComponent<SkinnedMeshRenderer> ().enabled = false;
			ReqCharacterBody.transform.GetChild (i).gameObject.GetComponent<Cloth> ().enabled = false;
		}

		if (characterTextures [characterint].name == "SIDEKICK_BUDDY") {
			myCape.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			myCape.GetComponent<Cloth> ().enabled = true;
			// capeMaterial is a shared Material, so the colour set through the "_Diffusecolor"
			// shader property reaches every renderer that uses it.
			capeMaterial.SetColor ("_Diffusecolor", Color.yellow);
		}
		if (characterTextures [characterint].name == "superhawkbuddy") {
			myCape.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			myCape.GetComponent<Cloth> ().enabled = true;
			capeMaterial.SetColor ("_Diffusecolor", Color.black);
		}
		if (characterTextures [characterint].name == "EvilEmperor") {
			myCape.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			myCape.GetComponent<Cloth> ().enabled = true;
			capeMaterial.SetColor ("_Diffusecolor", Color.black);
		}
		if (characterTextures [characterint].name == "SuperGasBuddy") {
			myCape.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			myCape.GetComponent<Cloth> ().enabled = true;
			capeMaterial.SetColor ("_Diffusecolor", Color.red);
		}
		if (characterTextures [characterint].name == "ThunderBuddy") {
			myCape.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			myCape.GetComponent<Cloth> ().enabled = true;
			capeMaterial.SetColor ("_Diffusecolor", Color.red);
		}


		GameObject ReqCharacterHead = GameObject.Find ("RequiredHead_F");
		for (int i = 0; i < ReqCharacterHead.transform.childCount; i++) {
			// Each head child needs a MeshRenderer for this loop to run without throwing.
			ReqCharacterHead.transform.GetChild (i).gameObject.GetComponent<MeshRenderer> ().enabled = false;
		}

		if (characterTextures [characterint].name == "johnson") {			
			GameObject maskJohnson = GameObject.Find ("JohnsonMask_F");
			maskJohnson.GetComponent<MeshRenderer> ().enabled = true;

		}
		if (characterTextures [characterint].name == "robotBuddy") {			
			GameObject myHelmetRobot = GameObject.Find ("robothelmet_F");
			myHelmetRobot.GetComponent<MeshRenderer> ().enabled = true;

		}

	}


	public virtual void  Main (){
		
	}

}
