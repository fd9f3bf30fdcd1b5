/*
 * A placement slot for puzzle items. Its myPuzzleID picks what happens, and PlayerPrefs key
 * "ThisGameIsDone_ID_<id>" records progress. Start reads that key once and rebuilds either the
 * solved or the unsolved look of the slot and its linked objects. The public completed runs the
 * id's effect and then saves the key as 1. Some effects only set flags (door, key, rotation, angle
 * counting, mallet wobble), which Update then animates frame by frame until a threshold clears the
 * flag. wrongGemPlaced writes the value 2, which only id 307 reads back in Start. For 1001, Start,
 * a delayed findCamSooN and Update must run in that order before the collider toggling is live.
 */
using UnityEngine;

public class WaitingForItem : MonoBehaviour {
	public int waitnigForID;
	public int waitnigForID2;
	/// <summary>
	/// Selects every branch in Start and completed and forms the progress key, so two slots with
	/// the same id share one saved flag.
	/// </summary>
	public int myPuzzleID;
	/// <summary>
	/// The component this object must carry depends on the id, for example KuggGame for 301,
	/// GemGame for 302, LaserParent3rd for 305 to 307, and BoilerGame for 1502.
	/// </summary>
	public GameObject bigGameObject;
	public GameObject bigGameObject2;
	public GameObject specialLins;
	/// <summary>
	/// In completed, the id effects for every id except 203, 205 and 307 run only when this is set.
	/// The progress key is saved either way.
	/// </summary>
	public bool doSomethingWhenDone;
	/// <summary>
	/// Update turns bigGameObject only while both rotateMe and xmove are true.
	/// </summary>
	public bool rotateMe;
	public bool xmove;
	public bool ymove;
	public bool zmove;
	/// <summary>
	/// Degrees turned so far by the rotateMe animation.
	/// </summary>
	float rotCum;
	public bool gotTwoWaitingObjects;
	/// <summary>
	/// Set by completed for 309. Update then sums rotation changes into cumAngle until the door
	/// opening starts.
	/// </summary>
	bool countAngle;
	bool openDoorGasifikation;
	/// <summary>
	/// Written both by the 801 key rotation and by the 309 angle counting in Update.
	/// </summary>
	float cumAngle;
	float lastAngle;
	/// <summary>
	/// Degrees the gasifikation door has turned. The door stops once this passes 5.
	/// </summary>
	float cum2;

	bool openDoorSkafferi;
	/// <summary>
	/// Degrees the openDoorSkafferi door has turned. The door stops once this passes 105.
	/// </summary>
	float angleCounter;
	public GameObject moveController;

	bool showMalletWrongAnimation;
	/// <summary>
	/// Despite the name, this acts as a timer. It grows by 0.1 per second and marks the phases of
	/// the wobble.
	/// </summary>
	float angleMallet;
	float movementMallet;
	/// <summary>
	/// Sign (+1 or -1) applied to the mallet's sideways movement in Update.
	/// </summary>
	float malletDirection;
	public bool poorIngredients;
	/// <summary>
	/// Set on the instance. The collider toggling in Update runs only with this set.
	/// </summary>
	public bool starKarta;
	/// <summary>
	/// Turned on by findCamSooN and off once 1001 is solved, so it gates the per-frame collider
	/// toggling.
	/// </summary>
	bool checkKartaCollider;
	public CameraScript camScript;
	/// <summary>
	/// Assigned only in the unsolved 1001 branch of Start. Update uses it only when
	/// checkKartaCollider is true.
	/// </summary>
	Collider kartaColl;
	public bool rotateKeyPyramidTable;

	public GameObject korkInglas;
	public GameObject korkUtanforGlas;
	public GameObject parentObject;
	public GameObject finalRotationkran16;
	/// <summary>
	/// Passed to VaseController so it can tell which vase this slot belongs to.
	/// </summary>
	public int vasID;
	public GameObject lysandeGem;
	public GameObject myCollectable;

	public GameObject gasifikationPosition;
	public GameObject lins;

	/// <summary>
	/// When set, the pantry door plays its sound on every frame it rotates.
	/// </summary>
	public bool gotSound;

	/// <summary>
	/// Start sets up this slot in one of two ways. If the progress key is 1, it applies the solved
	/// state directly, with no animation. Otherwise it hides or prepares the slot.
	/// </summary>
	void Start(){		
		// 203 starts untagged as a dummy. It becomes Rollable either right away when it was
		// already solved, or 2 seconds after completed.
		if(myPuzzleID == 203){
			transform.tag = "ObjectDummy";
		}

		// Clearing the key before it is read at the next check sends this instance into the
		// unsolved branch. GlueOnStick is cleared by every instance that sees Reset.
		if(PlayerPrefs.GetInt("Reset") == 1){
			PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString(),0);
			PlayerPrefs.SetInt("GlueOnStick",0);
		}

		if(PlayerPrefs.GetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString()) == 1){
			if(myPuzzleID == 203){
				transform.tag = "Rollable";
			}
			else if(myPuzzleID == 205){
				// Jumps bigGameObject by 60 degrees at once. That is about the same total the
				// timed rotateMe animation reaches in Update.
				bigGameObject.transform.Rotate(transform.up, 60);
			}
			else if(myPuzzleID == 301){
				gameObject.GetComponent<MeshRenderer>().enabled = true;
				bigGameObject.GetComponent<KuggGame>().kuggToElevator.GetComponent<KuggScript>().speed = -80;
			}
			else if(myPuzzleID == 302){
				gameObject.GetComponent<MeshRenderer>().enabled = true;
				bigGameObject.GetComponent<GemGame>().gloariasSpeciaL.SetActive(true);
				bigGameObject.GetComponent<GemGame>().gloria1.SetActive(true);
				bigGameObject.GetComponent<GemGame>().gemInPlace = true;
			}
			else if(myPuzzleID == 100){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<PipeTutorialParent>().pipeIsPlaced();
			}
			else if(myPuzzleID == 303){
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 304){
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 305){
				lins.SetActive(true);
			}

			else if(myPuzzleID == 306){
				GetComponent<MeshRenderer>().enabled = true;
				transform.tag = "Rollable";
				GetComponent<IcanRoll>().lenseInPlace = true;
			}
			else if(myPuzzleID == 307){
				// Same calls as completed makes for 307, so the laser game's state matches a
				// solved gem after a reload.
				bigGameObject.GetComponent<LaserParent3rd>().correctGem = true;
				bigGameObject.GetComponent<LaserParent3rd>().updateLenseGame();
			}
			else if(myPuzzleID == 315){
				Debug.Log("Du lämnade en glaslfaska vid gasifkatioN");
				GetComponent<MeshRenderer>().enabled = true;
				// Of these saved values, only explosionInGlas is used here. A value of 1 hides the
				// mesh that was just shown.
				int Gasifikation4Ginga = PlayerPrefs.GetInt("parfymInGlas");
				int Gasifikation5Ginga = PlayerPrefs.GetInt("explosionInGlas");
				int Gasifikation6Ginga = PlayerPrefs.GetInt("limInGlas");
				int Gasifikation7Ginga = PlayerPrefs.GetInt("NonsensInGlas");
				int GasifikationGlasIsEmptyGinga = PlayerPrefs.GetInt("GlasIsEmpty");
				// The bottle now counts as collectable ID 18 but cannot be clicked, because its
				// collider is disabled.
				GetComponent<CollectableScript>().ID = 18;
				GetComponent<Collider>().enabled = false;
				if(Gasifikation5Ginga == 1){
					GetComponent<MeshRenderer>().enabled = false;
				}

			}
			else if(myPuzzleID == 309){
				GetComponent<MeshRenderer>().enabled = true;
				transform.tag = "Rotatable";
				bigGameObject.transform.Rotate(new Vector3(0,0,5));
				bigGameObject.transform.tag = "LevelLoader";
			}
			else if(myPuzzleID == 401){
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 403){
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 421){
				bigGameObject.SetActive(false);
			}
			else if(myPuzzleID == 502){
				GetComponent<MeshRenderer>().enabled = true;
				bigGameObject.transform.Rotate(0,0,105);
				moveController.GetComponent<moverController>().Room5_room2Movers.SetActive(true);
			}

			else if(myPuzzleID == 503){
				GetComponent<MeshRenderer>().enabled = true;
				transform.tag = "Collectable";
			}
			else if(myPuzzleID == 504){
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 507){
				parentObject.GetComponent<BlendGame>().explosionInPlace();
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 603 || myPuzzleID == 604 || myPuzzleID == 605 || myPuzzleID == 1503 || myPuzzleID == 1504 || myPuzzleID == 1505 || myPuzzleID == 1402 || myPuzzleID == 1403 || myPuzzleID == 1404 || myPuzzleID == 2203 || myPuzzleID == 2204 || myPuzzleID == 2205 ){
				parentObject.GetComponent<VaseController>().vasBrokenAtStart(vasID);
				Destroy(gameObject);
			}
			else if(myPuzzleID == 801){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<PyramidTableGameParent>().unlocked();
			}
			else if(myPuzzleID == 802){
				// Example: 803=1 and 804=0 show the mallet and call placedMallet. 803=1 and 804=1
				// hide it. 803 not 1 also hides it.
				if(PlayerPrefs.GetInt("ThisGameIsDone_ID_803") == 1){
					if(PlayerPrefs.GetInt("ThisGameIsDone_ID_804") == 1){
						GetComponent<MeshRenderer>().enabled = false;
					}
					else{
						GetComponent<MeshRenderer>().enabled = true;
						parentObject.GetComponent<FibonacciParent>().placedMallet();
					}

				}
				else{
					GetComponent<MeshRenderer>().enabled = false;
				}
			}
			else if(myPuzzleID == 805){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<FibonacciParent>().placedBigLeadBall();
			}
			else if(myPuzzleID == 808){
				// The mesh is shown only while Collected_ID_26 is not 1. Otherwise the renderer is
				// left as it was set up in the scene.
				if(PlayerPrefs.GetInt("Collected_ID_26") == 1){

				}
				else
				{
					GetComponent<MeshRenderer>().enabled = true;
				}

			}
			else if(myPuzzleID == 809){
				GetComponent<MeshRenderer>().enabled = true;
				transform.tag = "Rotatable";
			}
			else if(myPuzzleID == 1001){
				GetComponent<MeshRenderer>().enabled = true;
				// The map is already in place, so Update must not toggle its collider with the
				// inventory.
				checkKartaCollider = false;
				parentObject.GetComponent<StarGamePuzzle>().kartaInPlace();
			}
			else if(myPuzzleID == 1003){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<TurningWheelGame>().justPlacedMissingFit();
			}
			else if(myPuzzleID == 1101){
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 1501){
				GetComponent<MeshRenderer>().enabled = true;
				bigGameObject.SetActive(false);
				bigGameObject2.SetActive(true);
			}
			else if(myPuzzleID == 1502){
				parentObject.SetActive(true);
				bigGameObject.GetComponent<BoilerGame>().startEverything();
			}
			else if(myPuzzleID == 701){
				parentObject.GetComponent<FiskeDammScript>().CarryingMagnet();
			}
			else if(myPuzzleID == 1602){
				GetComponent<MeshRenderer>().enabled = true;
			}
			else if(myPuzzleID == 1803){
				GetComponent<MeshRenderer>().enabled = true;
				transform.tag = "Interactable";
			}
			else if(myPuzzleID == 1902){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<OpenLadaScript>().startOpen();
				GetComponent<Collider>().enabled = false;
			}
			else if(myPuzzleID == 2004){
				GetComponent<MeshRenderer>().enabled = true;
				transform.tag = "Rotatable";
			}
			else if(myPuzzleID == 210){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<OpenChestRoom2>().startOpen();
			}
			else if(myPuzzleID == 2101){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<CenterPieceScriptTrailer>().gameDoneStartUp();
			}
			else if(myPuzzleID == 2401){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<FinalPandoras>().pandoraInPlace();
			}
			else if(myPuzzleID == 220){
				GetComponent<MeshRenderer>().enabled = true;
				parentObject.GetComponent<Cable_Game_Spak>().startOpen();
				bigGameObject.SetActive(false);
			}
		}
		else{
			if(myPuzzleID == 306){
				transform.tag = "Dummy";
				GetComponent<MeshRenderer>().enabled = false;
			}

			else if(myPuzzleID == 100){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 302){
				Debug.Log("this");
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 301){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 303){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 304){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 305){
				lins.SetActive(false);
			}
			else if(myPuzzleID == 307){
				// Reached only because 2 is not 1. wrongGemPlaced writes this 2, and here it
				// brings back bigGameObject2 after a reload.
				if(PlayerPrefs.GetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString()) == 2){
					bigGameObject2.SetActive(true);
				}
			}

			else if(myPuzzleID == 401){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 502){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 503){
				// 503 gets the Collectable tag whether or not it is solved.
				transform.tag = "Collectable";
			}
			else if(myPuzzleID == 504){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 507){
				parentObject.GetComponent<BlendGame>().explisionNotInPlace();
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 801){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 802){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 809){
				GetComponent<MeshRenderer>().enabled = false;
				transform.tag ="Dummy";
			}
			else if(myPuzzleID == 1001){
				GetComponent<MeshRenderer>().enabled = false;
				// The collider is kept: with starKarta set, Update enables it only while the
				// inventory is open, once findCamSooN has found the camera.
				Invoke("findCamSooN",0.1f);
				kartaColl = GetComponent<Collider>();
			}
			else if(myPuzzleID == 1003){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 1101){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 1501){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 701){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 1602){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 601){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 1703){
				// Hides every child. completed for 1703 activates them all again.
				int howMany = transform.childCount;
				for(int i = 0; i < howMany; i++){
					transform.GetChild(i).gameObject.SetActive(false);
				}
			}
			else if(myPuzzleID == 1803){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 1902){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 210){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 2004){
				GetComponent<MeshRenderer>().enabled = false;
				transform.tag = "Dummy";
			}
			else if(myPuzzleID == 2101){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 2302){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 2401){
				GetComponent<MeshRenderer>().enabled = false;
			}
			else if(myPuzzleID == 220){
				GetComponent<MeshRenderer>().enabled = false;
				parentObject.GetComponent<Cable_Game_Spak>().startClosed();
			}
		}
	}

	/// <summary>
	/// Runs 0.1 seconds after Start for an unsolved 1001. camScript must be assigned before the
	/// flag is raised, because Update reads camScript as soon as the flag is true.
	/// </summary>
	public void findCamSooN(){
		camScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>();
		checkKartaCollider = true;
	}

	void Update(){
		// While this check is active, the map collider is enabled exactly when the inventory is
		// open and disabled otherwise, and this is re-evaluated every frame.
		if(starKarta && checkKartaCollider){
			if(camScript.inventoryIsActive){
				kartaColl.enabled = true;
			}
			else{
				kartaColl.enabled = false;
			}
		}
		// Turns at 40 degrees per second. It stops once it passes 105 degrees, about 2.6 seconds,
		// which matches the 105-degree jump Start applies for a solved 502.
		if(openDoorSkafferi){
			bigGameObject.transform.Rotate(0,0,40 * Time.deltaTime);
			angleCounter+=40*Time.deltaTime;
			if(gotSound){
				GetComponent<PlayThisSound>().playThisSound();
			}
			if(angleCounter > 105){
				openDoorSkafferi = false;
				// The stop call runs even when gotSound is false.
				GetComponent<PlayThisSound>().stopPlayingThisSound();
			}

		}
		// Turns at 60 degrees per second until cumAngle passes 90, which takes about 1.5 seconds
		// from zero.
		if(rotateKeyPyramidTable){
			transform.Rotate(new Vector3(0,0,1)*Time.deltaTime * 60);
			cumAngle+= Time.deltaTime * 60;
			if(cumAngle > 90){
				rotateKeyPyramidTable = false;
			}
		}

		// Turns at 8 degrees per second, so passing 60 takes about 7.5 seconds. The check comes
		// before the rotate, so the last frame still turns.
		if(rotateMe && xmove){
			rotCum += 8 * Time.deltaTime;
			if(rotCum > 60){
				rotateMe = false;
			}
			bigGameObject.transform.Rotate(transform.up, 8 * Time.deltaTime);
		}
		// Sums the absolute frame-to-frame change of transform.rotation.z, the z component of the
		// rotation quaternion, which lies between -1 and 1. Reaching 10 therefore needs a lot of
		// back-and-forth turning.
		if(countAngle){
			cumAngle += Mathf.Abs(transform.rotation.z - lastAngle);
			lastAngle = transform.rotation.z;
			if(cumAngle > 10){
				openDoorGasifikation = true;
				// Resetting cum2 here lets the door animation start its count from zero.
				cum2 = 0;
				countAngle = false;
			}
		}
		if(openDoorGasifikation){
			// Turns 10 degrees per second until cum2 passes 5, about half a second. The result
			// matches the 5-degree turn and LevelLoader tag Start gives a solved 309.
			bigGameObject.transform.Rotate(new Vector3(0,0,1)*Time.deltaTime*10);
			cum2+= 1* Time.deltaTime * 10;
			if(cum2 > 5){
				bigGameObject.transform.tag = "LevelLoader";
				openDoorGasifikation = false;
			}
		}
		if(showMalletWrongAnimation){
			// Each 0.5-second phase moves 0.05 units. The direction is +1, then -1, +1, -1, and
			// the wobble ends after 2 seconds.
			transform.Translate(new Vector3(1,0,0) *0.1f* Time.deltaTime * malletDirection);
			angleMallet+=0.1f*Time.deltaTime;

			// A value landing exactly on 0.1, 0.15 or 0.2 matches no range, so the previous
			// direction is kept for that frame.
			if(angleMallet > 0.05f && angleMallet < 0.1f){
				malletDirection = -1;
			}
			else if(angleMallet > 0.1f && angleMallet < 0.15f){
				malletDirection = 1;
			}
			else if(angleMallet > 0.15 && angleMallet < 0.2f){
				malletDirection = -1;
			}
			else if(angleMallet > 0.2f){
				// Clears the flag, hides the mallet and resets the direction and timer, so a later
				// completed for 802 can start the wobble again cleanly.
				showMalletWrongAnimation = false;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(8,3);
				GetComponent<MeshRenderer>().enabled = false;
				malletDirection = 1;
				angleMallet = 0;
			}
		}
	}

	/// <summary>
	/// The effects are chosen by id. 203 and 205 only schedule delayed actions, and 307 runs no
	/// matter what doSomethingWhenDone says. The final line marks the puzzle solved in every case.
	/// </summary>
	public void completed(){
		if(myPuzzleID == 203){
			Invoke("resetTagInaSec",2);
		}
		else
		if(myPuzzleID == 205){
			Invoke("DoAthingSoon",3);
		}
		else{
			if(myPuzzleID == 307){
				bigGameObject.GetComponent<LaserParent3rd>().correctGem = true;
				bigGameObject.GetComponent<LaserParent3rd>().updateLenseGame();
			}
			// The id branches below are mutually exclusive, so at most one of them runs per call.
			if(doSomethingWhenDone){
				if(myPuzzleID == 302){
					GetComponent<MeshRenderer>().enabled = true;
					bigGameObject.GetComponent<GemGame>().gemInPlace = true;
				}
				else if(myPuzzleID == 301){
					bigGameObject.GetComponent<KuggGame>().startSmallKugg();
					GetComponent<MeshRenderer>().enabled = true;
				}
				else if(myPuzzleID == 303){
					GetComponent<MeshRenderer>().enabled = true;
				}
				else if(myPuzzleID == 100){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<PipeTutorialParent>().pipeIsPlaced();
					Debug.Log("Gör så man kan gå över bro");
				}
				else if(myPuzzleID == 304){
					GetComponent<MeshRenderer>().enabled = true;
					bigGameObject.transform.tag = "LevelLoader";
					bigGameObject.GetComponent<OpenTheDoorRoom3>().openDoorMethod();
				}
				else if(myPuzzleID == 306){
					GetComponent<MeshRenderer>().enabled = true;
					transform.tag = "Rollable";
					GetComponent<IcanRoll>().lenseInPlace = true;
					PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
					bigGameObject.GetComponent<LaserParent3rd>().updateLenseGame();

				}
				else if(myPuzzleID == 305){
					PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
					bigGameObject.GetComponent<LaserParent3rd>().lensePlaced = true;
					bigGameObject.GetComponent<LaserParent3rd>().updateLenseGame();
					lins.SetActive(true);
				}
				else if(myPuzzleID == 309){
					transform.tag = "Rotatable";
					// Saves the current z component as the baseline, so the first counted frame
					// adds only real rotation and not the distance from zero.
					countAngle = true;
					lastAngle = transform.rotation.z;
				}
				else if(myPuzzleID == 310){

					// 310 needs the 315 bottle to be placed first. If it is not, the else branch
					// moves the camera to gasifikationPosition and shows a monolog line instead.
					if(PlayerPrefs.GetInt("ThisGameIsDone_ID_315") == 1){
						// "1000000" is the value written back below. When the bottle holds that
						// value, nothing happens.
						if(PlayerPrefs.GetString("IngredientsInBottle") != "1000000"){
							GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(3,11);
							// This is provisional. Every branch below writes GlasIsEmpty again, so
							// the final value comes from the matched case.
							PlayerPrefs.SetInt("GlasIsEmpty",1);
							// The bottle contents are copied to "IngredientsInGasifikation" before
							// the bottle is reset below. Reversing the order would copy the reset
							// value.
							PlayerPrefs.SetString("IngredientsInGasifikation",PlayerPrefs.GetString("IngredientsInBottle"));
							GetComponent<Collider>().enabled = true;
							// int.Parse throws a FormatException if the copied string is not an
							// integer, and that exception would stop the rest of this branch.
							int Gasifikation = int.Parse(PlayerPrefs.GetString("IngredientsInGasifikation"));
							int Gasifikation1 = 1024102;
							int Gasifikation2 = 1032152;
							int Gasifikation3 = 1900501;

							PlayerPrefs.SetString("IngredientsInBottle","1000000");

							// Exactly one content flag ends up as 1. Any other nonzero value
							// counts as nonsense, and 0 leaves only GlasIsEmpty set.
							if(Gasifikation == Gasifikation1){
								PlayerPrefs.SetInt("parfymInGlas",1);
								PlayerPrefs.SetInt("explosionInGlas",0);
								PlayerPrefs.SetInt("limInGlas",0);
								PlayerPrefs.SetInt("NonsensInGlas",0);
								PlayerPrefs.SetInt("GlasIsEmpty",0);
								Debug.Log("Parfym i glas");
							}
							else if(Gasifikation == Gasifikation2){
								PlayerPrefs.SetInt("limInGlas",1);
								PlayerPrefs.SetInt("parfymInGlas",0);
								PlayerPrefs.SetInt("explosionInGlas",0);
								PlayerPrefs.SetInt("NonsensInGlas",0);
								PlayerPrefs.SetInt("GlasIsEmpty",0);
								Debug.Log("Lim i glas");
							}
							else if(Gasifikation == Gasifikation3){
								PlayerPrefs.SetInt("explosionInGlas",1);
								PlayerPrefs.SetInt("parfymInGlas",0);
								PlayerPrefs.SetInt("limInGlas",0);
								PlayerPrefs.SetInt("NonsensInGlas",0);
								PlayerPrefs.SetInt("GlasIsEmpty",0);
								Debug.Log("Explosion i glas");
							}
							else if(Gasifikation != 0){
								PlayerPrefs.SetInt("explosionInGlas",0);
								PlayerPrefs.SetInt("parfymInGlas",0);
								PlayerPrefs.SetInt("limInGlas",0);
								PlayerPrefs.SetInt("NonsensInGlas",1);
								PlayerPrefs.SetInt("GlasIsEmpty",0);
								Debug.Log("Nonsens i glas");
							}
							else{
								PlayerPrefs.SetInt("explosionInGlas",0);
								PlayerPrefs.SetInt("parfymInGlas",0);
								PlayerPrefs.SetInt("limInGlas",0);
								PlayerPrefs.SetInt("NonsensInGlas",0);
								PlayerPrefs.SetInt("GlasIsEmpty",1);
								Debug.Log("Inget i glas");
							}
							parentObject.GetComponent<GasifikationGame>().justFilledItUp();
							korkInglas.SetActive(true);
							korkUtanforGlas.SetActive(false);
							// BlendGame is looked up on this object, not on parentObject as it is
							// for 507.
							GetComponent<BlendGame>().updateFirst();
						}
					}
					else{
						Debug.Log("Du borde placera en flaska först");
						GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
						camera.GetComponent<CameraScript>().forceMoveAndRotationAndNothingElse(gasifikationPosition.transform.position, gasifikationPosition.transform.eulerAngles );
						camera.GetComponent<MonologScript>().incomingText(3,15);
						GameObject contr = GameObject.FindGameObjectWithTag("MoverController");
						contr.GetComponent<moverController>().justClickedThis(3,4);
					}
				}
				else if(myPuzzleID == 315){
					GetComponent<Collider>().enabled = false;
				}
				else if(myPuzzleID == 401){
					Debug.Log("Placed pyramid");
					PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
					bigGameObject.GetComponent<FourthRedPyramidGame>().placedPyramid();
					GetComponent<MeshRenderer>().enabled = true;
				}
				else if(myPuzzleID == 403){
					GetComponent<MeshRenderer>().enabled = true;
					PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
					transform.tag = "Rollable";
				}
				else if(myPuzzleID == 421){
					bigGameObject.SetActive(false);

					// Hands myCollectable's ID and transform to the camera, as if the player had
					// picked that item up.
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().justPickedUpSomething(myCollectable.GetComponent<CollectableScript>().ID,myCollectable.transform);
				}
				else if(myPuzzleID == 502){
					PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
					// Starts the pantry door rotation that Update runs and stops.
					openDoorSkafferi = true;
					moveController.GetComponent<moverController>().Room5_room2Movers.SetActive(true);
					GetComponent<MeshRenderer>().enabled = true;
				}
				else if(myPuzzleID == 503){
					PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
					transform.tag = "Collectable";

				}
				else if(myPuzzleID == 504){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<SpinningJennyParent>().lockInPlace();
				}
				else if(myPuzzleID == 507){
					parentObject.GetComponent<BlendGame>().explosionInPlace();
					GetComponent<MeshRenderer>().enabled = true;
				}
				else if(myPuzzleID == 603 || myPuzzleID == 604 || myPuzzleID == 605 || myPuzzleID == 1503 ||myPuzzleID == 1504 ||myPuzzleID == 1505||myPuzzleID == 1402 || myPuzzleID == 1403 || myPuzzleID == 1404 || myPuzzleID == 2203 || myPuzzleID == 2204 || myPuzzleID == 2205  ){
					// Reports the break first and then triggers this object's Hit handler.
					parentObject.GetComponent<VaseController>().vaseBroke(vasID);
					GetComponent<Hit>().ClickedOnMe();
				}
				else if(myPuzzleID == 801){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<PyramidTableGameParent>().unlocked();
					// Starts the 90-degree key turn in Update.
					rotateKeyPyramidTable = true;
				}
				else if(myPuzzleID == 802){
					// Without glue, the mallet is shown and wobbles, then hides itself. With glue,
					// 803 is marked done. The final save in this method still marks 802 done in
					// both cases.
					if(PlayerPrefs.GetInt("GlueOnStick") == 0){
						GetComponent<MeshRenderer>().enabled = true;
						showMalletWrongAnimation = true;
						malletDirection = 1;
					}
					else{
						GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().incomingText(8,4);
						GetComponent<MeshRenderer>().enabled = true;
						// Start's 802 branch reads this key after a reload to decide whether the
						// mallet stays visible.
						PlayerPrefs.SetInt("ThisGameIsDone_ID_803",1);
						parentObject.GetComponent<FibonacciParent>().placedMallet();
					}
				}
				else if(myPuzzleID == 805){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<FibonacciParent>().placedBigLeadBall();
				}
				else if(myPuzzleID == 807){
					parentObject.GetComponent<FlowerParent>().placedParfume();
				}
				else if(myPuzzleID == 809){
					GetComponent<MeshRenderer>().enabled = true;
					transform.tag = "Rotatable";
				}
				else if(myPuzzleID == 810){
					parentObject.GetComponent<VattenGameParent>().startVatten();
					bigGameObject.GetComponent<Collider>().enabled = false;
				}
				else if(myPuzzleID == 1001){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<StarGamePuzzle>().kartaInPlace();
					// Stops Update from disabling the collider when the inventory closes.
					checkKartaCollider = false;
				}
				else if(myPuzzleID == 1003){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<TurningWheelGame>().justPlacedMissingFit();
				}
				else if(myPuzzleID == 1101){
					parentObject.GetComponent<ChestRoom11>().openChest();
					GetComponent<MeshRenderer>().enabled = true;
				}

				else if(myPuzzleID == 1501){
					GetComponent<MeshRenderer>().enabled = true;
					bigGameObject.SetActive(false);
					bigGameObject2.SetActive(true);
				}
				else if(myPuzzleID == 1502){
					parentObject.SetActive(true);
					bigGameObject.GetComponent<BoilerGame>().startEverything();
				}
				else if(myPuzzleID == 701){
					parentObject.GetComponent<FiskeDammScript>().CarryingMagnet();
					GetComponent<MeshRenderer>().enabled = true;
				}
				else if(myPuzzleID == 1601){
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().rotateCameraToThis(finalRotationkran16.transform.eulerAngles);
					parentObject.GetComponent<KranScript>().startAnimationDelayed();
				}

				else if(myPuzzleID == 1602){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<BroScript>().lowerBridge();
				}
				else if(myPuzzleID == 601){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<BorrGame>().ballInplaceMethod();
				}
				else if(myPuzzleID == 1703){
					int howMany = transform.childCount;
					for(int i = 0; i < howMany; i++){
						transform.GetChild(i).gameObject.SetActive(true);
					}
					parentObject.GetComponent<FoldingPyramidGame>().pyramidIsPlaced();
				}
				else if(myPuzzleID == 1803){
					GetComponent<MeshRenderer>().enabled = true;
					transform.tag = "Interactable";
				}
				else if(myPuzzleID == 1902){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<OpenLadaScript>().openLadaMethod();
					GetComponent<Collider>().enabled = false;
				}
				else if(myPuzzleID == 210){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<OpenChestRoom2>().openMe();
				}
				else if(myPuzzleID == 2101){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<CenterPieceScriptTrailer>().startTrailer();
					// Saved here only. No other code in this class reads it.
					PlayerPrefs.SetInt("FinalLaserActive",1);
				}
				else if(myPuzzleID == 2004){
					GetComponent<MeshRenderer>().enabled = true;
					transform.tag = "Rotatable";
				}
				else if(myPuzzleID == 2302){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<HammerScript>().stoneInPlace();
				}
				else if(myPuzzleID == 2401){
					GetComponent<MeshRenderer>().enabled = true;
					parentObject.GetComponent<FinalPandoras>().pandoraInPlace();
				}
				else if(myPuzzleID == 220){
					GetComponent<MeshRenderer>().enabled = true;
					bigGameObject.SetActive(false);
					parentObject.GetComponent<Cable_Game_Spak>().elsladdInPlace();
				}
				else if(myPuzzleID == 221){
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().justPickedUpSomething(lysandeGem.GetComponent<CollectableScript>().ID,lysandeGem.transform);
				}
				else if(myPuzzleID == 9999){
					// Deactivating the object does not stop this method, so the call below and the
					// final save still run.
					gameObject.SetActive(false);
					parentObject.GetComponent<KartaHammareParentScript>().nailRemoved(1);
				}
			}
		}
		// Runs for every id. This overwrites a 2 from wrongGemPlaced with 1 and repeats any 1
		// already written above.
		PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID.ToString(), 1);
	}

	/// <summary>
	/// Called 3 seconds after completed for 205. The rotation only starts if xmove is also set.
	/// </summary>
	void DoAthingSoon(){
		rotateMe = true;
	}

	/// <summary>
	/// Called 2 seconds after completed for 203, so the item cannot be rolled until then.
	/// </summary>
	void resetTagInaSec(){
		transform.tag = "Rollable";
	}

	/// <summary>
	/// The value 2 counts as unsolved in Start. For 307 it re-activates bigGameObject2 on reload,
	/// until completed writes 1.
	/// </summary>
	public void wrongGemPlaced(){
		PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 2);
		bigGameObject2.SetActive(true);
		Debug.Log("Sätter prefs till 2");
	}
}
