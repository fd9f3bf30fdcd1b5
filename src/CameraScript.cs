/*
 * Drives the game camera and routes every mouse and touch input. A touch-began raycast picks an
 * object by tag and arms one mode: drag, roll, rotate, pickup, dialog, or a double-tap move to a
 * camera mover. Later moved frames act on that mode, or orbit the camera around pivotPoint when
 * nothing was grabbed. Release fires let-go callbacks, places dragged inventory items and can
 * start an inertial fling. Camera travel is set by target fields plus the moveCamera/rotateCamera
 * flags and eased inside Update. deactiveateEverything gates all input, while forced moves, the
 * earthquake shake, the explosion, the elevator slide and the fades run outside that gate. Start
 * must run first: it finds the controllers and seeds the mover-history sentinels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CameraScript : MonoBehaviour
{
	/// <summary>
	/// Cached in Start and used for most touch raycasts; the mouse-drag, roll and rotate
	/// projections use Camera.main instead.
	/// </summary>
	Camera thisCamera;

	public PlayThisSound myPlayThisSound;

	public AudioSource myAudioSource;

	float deltaTime;

	public GameObject largeImageInventory;
	public GameObject imageSpriteLarge;

	public GameObject canvasControllerObject;

	public GameObject dialogController;

	/// <summary>
	/// True from a touch-began on a Rotatable until touch end or mouse up; while true, each moved
	/// frame sets objectToRotate's z angle from the finger's angle around rotatePivot.
	/// </summary>
	bool startRotatingObject = false;

	bool explosionFade = false;

	/// <summary>
	/// Raised when item 42 hovers over a target waiting for 28; if that release does not place the
	/// item, one hint line is shown and the flag is cleared.
	/// </summary>
	bool showTextAboutUsingBrickWater = false;

	/// <summary>
	/// Set once a LevelLoader is tapped. It blocks a second load and stops the fade-out branch from
	/// re-activating the Fader and zeroing its alpha.
	/// </summary>
	bool loadingNext = false;

	Vector3 rotateAxis = new Vector3(0, 0, 0);
	/// <summary>
	/// World point whose distance from the camera sets how deep the touch ray is projected for
	/// rotation; taken from IcanRotate.myPivot.
	/// </summary>
	Vector3 rotatePivot = new Vector3(0, 0, 0);
	Transform objectToRotate;
	/// <summary>
	/// Zero means the next moved frame captures the grab offset. It is reset to 0 on each
	/// touch-began on a Rotatable and forced non-zero after the first frame.
	/// </summary>
	float startRotation = 0;
	/// <summary>
	/// True when the touch began on empty space, a Dummy, a first tap on a mover or an unhandled
	/// tag; moved frames then orbit the camera instead of moving an object.
	/// </summary>
	bool hitNothing = false;

	public float rotation_dragginSpeed;
	/// <summary>
	/// Pitch and yaw limits in degrees, relative to rotateCameraToThisRotation. Each mover supplies
	/// its own; Start and the pinch-to-start path use ±45 pitch and ±5000 yaw.
	/// </summary>
	public float rotation_deltaAllowedToDragXMin;
	public float rotation_deltaAllowedToDragXMax;
	public float rotation_deltaAllowedToDragYMin;
	public float rotation_deltaAllowedToDragYMax;

	/// <summary>
	/// Camera euler x and y when the touch began; the base angles for the originRotation drag mode.
	/// </summary>
	float rotation_startAngleAtDragX;
	float rotation_startAngleAtDragY;

	/// <summary>
	/// Set only by lastScene. It blocks orbiting and stops a finished forced move from handing
	/// input back.
	/// </summary>
	bool lastThing = false;

	/// <summary>
	/// Orbit centre, distancePivotPoint ahead of the camera. updatePivot recomputes it after every
	/// scripted camera step so the orbit always turns around a point just in front of the lens.
	/// </summary>
	Vector3 pivotPoint;

	/// <summary>
	/// Start leaves originRotation false and objectRotation true, so the pivot orbit is the active
	/// drag mode unless another script flips these later.
	/// </summary>
	public bool originRotation = false;
	public bool objectRotation = false;

	/// <summary>
	/// Accumulated pitch (xCum) and yaw (yCum) from dragging, clamped to the limits. Both are
	/// zeroed whenever a new camera target is set.
	/// </summary>
	float xCum;
	float yCum;

	/// <summary>
	/// Touch angle from the previous rotate frame, compared only when onlyRotateClockWise is set.
	/// </summary>
	float oldAngle;

	public GameObject fadeVigniette;

	/// <summary>
	/// Set by the fade variant of the forced move, and only in Room_8. While true, the end of a
	/// forced move neither hides the Fader nor re-enables input directly.
	/// </summary>
	bool trummGame = false;
	
	/// <summary>
	/// Choose which pair of pivot-to-touch components feed Atan2. If IcanRotate sets neither, the
	/// values from the previous grab stay.
	/// </summary>
	bool yx = false;
	bool yz = false;

	/// <summary>
	/// Set to -1 by IcanRotate.rotateOtherWay; it multiplies the touch angle so the object turns
	/// against the finger.
	/// </summary>
	float directionOfRotation = 1;

	public GameObject topTextObject;
	public Text topTextText;

	int directionIndexToRotate = 0;
	int axisToDragToRotateForUpDown = 0;
	bool upDownRotation = false;

	Vector3 firstRotationPoint;
	Vector3 lastRotationPoint;

	/// <summary>
	/// On each frame one of these is true, Update restarts a CrossFadeAlpha on the Fader. A
	/// fade-out frame also clears fadeInBlack, and DeactiveateFader clears both.
	/// </summary>
	bool fadeInBlack = false;
	bool fadeOutBlack = false;

	/// <summary>
	/// Picks the sign of the grab offset captured on the first rotate frame.
	/// </summary>
	bool shouldOffsetBeMinus = false;

	public GameObject Fader;

	Transform objectToDrag;
	
	/// <summary>
	/// Unit world axis matching directionIndexToDrag: 0→x, 1→y, 2→z.
	/// </summary>
	Vector3 directionToDragObject;
	bool startDragginObject = false;
	public float dragSpeed;
	/// <summary>
	/// Gap between the pointer projection and the grab point, captured on the first drag frame
	/// while it is 0 and then subtracted so the object does not jump at the start of the drag.
	/// </summary>
	public float firstOffsetDrag;
	
	int directionIndexToDrag = 0;
	/// <summary>
	/// Object position at grab time; each drag frame sets the axis to this plus the pointer's
	/// travel.
	/// </summary>
	Vector3 offsetDragPosition;
	/// <summary>
	/// Raycast hit point at grab time. Its distance from the camera is the depth at which later
	/// pointer rays are projected.
	/// </summary>
	Vector3 firstDraggingPoint;
	/// <summary>
	/// Per-axis drag limits. The touch path resets them to ±infinity on each grab and loads
	/// minPos/maxPos only when IGotClamped is set.
	/// </summary>
	float xMinDraggingClamp = 0;
	float xMaxDraggingClamp = 0;

	float yMinDraggingClamp = 0;
	float yMaxDraggingClamp = 0;

	float zMinDraggingClamp = 0;
	float zMaxDraggingClamp = 0;
	
	GameObject moverControllerObject;
	/// <summary>
	/// Looked up by the same tag as moveControllerThisRoom in Start; receives justClickedThis and
	/// startCondition calls with room and mover ids.
	/// </summary>
	moverController moverController;

	/// <summary>
	/// Set to -1 by IcanRoll.rotateOtherWay; it multiplies every roll step.
	/// </summary>
	float directionOfRoll = 1;
	
	/// <summary>
	/// True while a Rollable is held; pointer movement then turns objectToRoll about rollAxis.
	/// </summary>
	bool startRollingObject = false;
	
	int directionIndexToRoll = 0;
	/// <summary>
	/// Which world component of the projected touch movement drives the roll on touch: 0→x, 1→y,
	/// 2→z. The mouse path always uses y.
	/// </summary>
	int axisToDragToRollForUpDown = 0;
	bool upDownRoll = false;
	
	/// <summary>
	/// Unit world axis from IcanRoll.axisToRoll: 0→x, 1→y, 2→z.
	/// </summary>
	Vector3 rollAxis = new Vector3(0, 0, 0);
	Vector3 rollPivot = new Vector3(0, 0, 0);
	Vector3 firstRollPoint;
	/// <summary>
	/// Projected pointer point from the previous roll frame. A zero vector means none yet; the
	/// first frame then copies the current point and rolls by 0.
	/// </summary>
	Vector3 lastRollPoint;
	Transform objectToRoll;
	public float roll_dragginSpeed;

	/// <summary>
	/// Taken from the grabbed component's IneedToKnowIfYouLetGo. On release it decides whether the
	/// IJustLetGo callback is sent.
	/// </summary>
	bool needToTellObjectThatILetGo = false;
	/// <summary>
	/// From IcanRotate.onlyClockWise: rotation is applied only on frames where the touch angle
	/// grows.
	/// </summary>
	bool onlyRotateClockWise = false;
	
	/// <summary>
	/// Three forced camera modes that Update runs even while input is gated. forceRotate turns
	/// only, forceEverything moves and turns, forceExplosion moves and turns and then fades.
	/// </summary>
	bool forceRotate = false;
	bool forceEverything = false;
	bool forceExplosion = false;
	
	/// <summary>
	/// Target pose for camera travel. rotateCameraToThisRotation also stays the base that the orbit
	/// limits are measured from after arrival.
	/// </summary>
	Vector3 moveCameraToThisPosition;
	Vector3 rotateCameraToThisRotation;

	/// <summary>
	/// Each flag is cleared by its own arrival test, so position and rotation can finish on
	/// different frames.
	/// </summary>
	bool moveCamera = false;
	bool rotateCamera = false;

	Vector3 startRotationTEMP;

	/// <summary>
	/// Double-tap window. Both values start at Time.time on the first tap and the timer gains
	/// deltaTime each frame, so the window closes about 1 s after the first tap.
	/// </summary>
	float timerForSecondClick = 0;
	float timeAtFirstClick = 0;

	bool startTimerSecondClick = false;

	/// <summary>
	/// Sum of touch delta magnitudes in pixels since the last release. Above 8 the release counts
	/// as a drag, not a tap.
	/// </summary>
	float distanceMoved;
	GameObject moverToActivateAgain;

	/// <summary>
	/// Sets the swoosh pitch on travel: above 5 units gives 1.2, below 2 gives 0.8, otherwise 1.
	/// Example: 3.4 units gives pitch 1.
	/// </summary>
	float distanceToTargetAtStart;

	Vector3 moveToThisObject;

	/// <summary>
	/// Mouse path only: the mover clicked last time is re-enabled when another is double-clicked,
	/// because each clicked mover is hidden.
	/// </summary>
	GameObject lastMover = null;

	/// <summary>
	/// Copied from the mover that was double-tapped. On arrival they lock input, fade out and load
	/// another scene while the camera slides down or up.
	/// </summary>
	bool hissGoingDown = false;
	bool hissGoingUp = false;

	GameObject hiss;

	/// <summary>
	/// originRotation mode only. Looking steeper than |forward.y| 0.6 sets rotatedToMuch; on
	/// release rotateBack eases forward.y back into -0.4..0.5 by 0.01 per frame.
	/// </summary>
	bool rotatedToMuch = false;
	bool rotateBack = false;

	/// <summary>
	/// How far in front of the camera pivotPoint sits; each mover overrides it on travel.
	/// </summary>
	public float distancePivotPoint = 0.1f;

	bool moveLigth = false;

	public GameObject myLigth;
	public GameObject myCanvas;
	public GameObject questionArea;

	/// <summary>
	/// Sum of finger-gap shrinkage as a fraction of screen width, so it grows when the fingers
	/// close. Example: on a 1080-wide screen, fingers closing by 300 px add about 0.28, which
	/// passes the 0.2 threshold.
	/// </summary>
	float pinchDistance;

	moverController moveControllerThisRoom;

	/// <summary>
	/// Indices into moverController.movers for the pinch-back history. -1 means none, -2 means the
	/// view the scene started with; Start seeds previous -1 and current -2.
	/// </summary>
	public int previousMoversHit;
	public int currentMoverHit;

	/// <summary>
	/// Camera pose at Start; pinching back from the first mover returns here.
	/// </summary>
	Vector3 startPinchPosition;
	Vector3 startPinchRotation;

	/// <summary>
	/// Mirrors whether the inventory panel is open. The same pressedOpenInventory call is used here
	/// both to open and to close it.
	/// </summary>
	public bool inventoryIsActive = false;

	/// <summary>
	/// Set from outside to start dragging an inventory item; the next gated Update consumes it.
	/// itemIDToInstantiate is 1-based, so it indexes itemsInventory at id − 1.
	/// </summary>
	public bool instantiateItemFromInventory = false;

	public int itemIDToInstantiate;

	public GameObject Inventory;

	GameObject activeItem;
	GameObject activeItemObject;

	/// <summary>
	/// Start overwrites slots 0 and 1 with the tagged letter and notepad parents, so the array must
	/// hold at least two entries.
	/// </summary>
	public GameObject[] itemsInventory;

	/// <summary>
	/// Pose the placed item is cloned at, read from the prefab's
	/// InventoryItemPositionScript.finalPositionObject while hovering a matching target.
	/// </summary>
	public Vector3 activeItemsFinalPosition;

	public Quaternion activeItemsFinalRotation;

	/// <summary>
	/// Item-drag state: the image follows the finger, a correct target is being hovered, placement
	/// is pending, and arrival at the final pose.
	/// </summary>
	bool letItemFollowFinger = false;

	bool startRotateItemFromInventory = false;

	bool placeItem = false;

	bool itemIsInCorrectPosition = false;

	bool doneRotating = false;
	bool doneMoving = false;

	public GameObject InventoryGameObject;

	/// <summary>
	/// The WaitingForItem object under the item when it was last over a matching target; null
	/// otherwise.
	/// </summary>
	GameObject CorrectObjectThatInventoryIsHitting;

	GameObject instantiatedObject;

	/// <summary>
	/// Master input gate. While true the whole input and normal travel block of Update is skipped,
	/// and only forced modes, the shake and the fades run.
	/// </summary>
	public bool deactiveateEverything = false;

	public Image ImageToInstantiate;

	public GameObject harleyOrbRoom3;
	public GameObject apophisOrb_11;
	public GameObject harleyOrbRoom17;

	public GameObject topIngredientsUI;

	public GameObject middleAreaQuestionEmpty;

	int monologTextIDRoom = 0;
	int monologTextIDText = 0;

	/// <summary>
	/// Earthquake shake state; moveDuringShake first moves the camera to the quake pose before the
	/// shake starts.
	/// </summary>
	bool shakeIt = false;
	bool increaseShake = false;
	bool moveDuringShake = false;

	Vector3 originPositionShake;
	Quaternion originRotationShake;

	/// <summary>
	/// Shake amplitude rises by shake_decayShake per frame up to shakeMax, then falls by the same
	/// step. Example: 0.0001 to 0.08 in steps of 0.0005 takes about 160 frames each way.
	/// </summary>
	float shake_intensityShake;
	float shake_decayShake;
	float shakeMax;

	/// <summary>
	/// accelerateCamera marks that the last moved frame orbited. On release it lets
	/// moveTheCameraAcceleration carry the final finger delta on as a decaying fling.
	/// </summary>
	bool accelerateCamera = false;
	bool moveTheCameraAcceleration;
	float xAccelerationMovement = 0;
	float yAccelerationMovement = 0;

	public GameObject blocker;

	/// <summary>
	/// True at gesture start; the first orbit or fling frame is scaled down to 1/20 to hide the
	/// jump from the initial touch delta, then it is cleared.
	/// </summary>
	bool firstTouch = true;

	/// <summary>
	/// Euler rotation of the RotateToThisToLookAtHarley object, read during the first Room_17 visit
	/// and used 3.5 s later by rotateCameraToHarleyRoom17.
	/// </summary>
	Vector3 harleyRotationRoom_17;

	public Animator gravityAnimator;

	/// <summary>
	/// walkingOnRoof flips on each gravity press. The floating flags run the separate float
	/// animation in Update, and gotTwinMover records whether the current mover has a twin pose.
	/// </summary>
	bool walkingOnRoof = false;
	bool gotTwinMover = false;
	bool floatingCameraToRoof = false;
	bool moveCameraFloating = false;
	bool rotateCameraFloating = false;

	/// <summary>
	/// Pose the next gravity press floats to. After each float it is replaced by
	/// floatFromThisPosition/Rotation so the next press floats back.
	/// </summary>
	Vector3 twinMoveCameraToThisPosition = new Vector3(0, 0, 0);
	Vector3 twinRotateCameraToThisPosition = new Vector3(0, 0, 0);

	Vector3 rotateCameraToThisRotationFloating;
	Vector3 moveCameraToThisPositionFloating;

	Vector3 floatFromThisPosition;
	Vector3 floatFromThisRotation;

	/// <summary>
	/// Ids reported to moverController.justClickedThis when floating. After each float
	/// moverIDToFloatTo toggles between the mover id and its twin id.
	/// </summary>
	int roomIn = 0;

	int moverIDTwin = 0;
	int moverIDAtMover = 0;

	int moverIDToFloatTo = 0;

	/// <summary>
	/// Smooth time for normal travel. It shrinks by 1% per frame once within 1 unit and stops below
	/// 0.08; from 0.125 that takes about 45 frames. It is reset to 0.125 on arrival.
	/// </summary>
	float smoothTime = 0.125f;

	/// <summary>
	/// A first tap on a mover arms the double-tap window only after 0.08 s have passed since Start.
	/// </summary>
	float timeThisStarted;

	/// <summary>
	/// Read from PlayerPrefs in Start; gates the swoosh sound on camera travel.
	/// </summary>
	bool swoosh;
	
	/// <summary>
	/// Sets up the camera for the scene: reads settings, finds controllers, plays first-visit
	/// intros, starts the fade-in and sets the default pivot and orbit limits.
	/// </summary>
	void Start()
	{
		// GetInt returns 0 for an unset key, so the swoosh stays off unless Swoosh is stored as
		// exactly 1.
		int swooshSetting = PlayerPrefs.GetInt("Swoosh");

		if (swooshSetting == 1)
		{
			swoosh = true;
		}
		else
		{
			swoosh = false;
		}

		moveControllerThisRoom = GameObject.FindGameObjectWithTag("MoverController")
			.GetComponent<moverController>();
		// -1 previous and -2 current mean a double-tap on the first mover records -2 as previous,
		// so pinching returns to the start pose.
		previousMoversHit = -1;
		currentMoverHit = -2;

		// Saved before any scripted move so that pinch-to-start comes back to exactly this pose.
		startPinchPosition = transform.position;
		startPinchRotation = transform.eulerAngles;

		timeThisStarted = Time.time;

		// Run early so the large item image is hidden before the first frame draws.
		hideLareImage();

		firstTouch = true;

		deactivateBlocker();

		// First-visit intros: a key still at 0 is set to 1, an orb is spawned and input is locked
		// until activatein runs after 10–12 s.
		if (SceneManager.GetActiveScene().name == "ThirdRoom")
		{
			if (PlayerPrefs.GetInt("Visited_ThirdRoom") == 0)
			{
				PlayerPrefs.SetInt("Visited_ThirdRoom", 1);
				Instantiate(harleyOrbRoom3, harleyOrbRoom3.transform.position, Quaternion.identity);

				deactiveateEverything = true;

				Invoke("activatein", 12f);

				Invoke("ShowCheckpointAdded", 15f);
			}
		}
		else if (SceneManager.GetActiveScene().name == "Room_11")
		{
			if (PlayerPrefs.GetInt("Visited_Room_11") == 0)
			{
				PlayerPrefs.SetInt("Visited_Room_11", 1);
				Instantiate(apophisOrb_11, apophisOrb_11.transform.position, Quaternion.identity);

				deactiveateEverything = true;

				Invoke("playApophisJingle", 1.5f);

				Invoke("activatein", 12f);
			}
		}
		else if (SceneManager.GetActiveScene().name == "Room_17")
		{
			if (PlayerPrefs.GetInt("Visited_Room_17") == 0)
			{
				PlayerPrefs.SetInt("Visited_Room_17", 1);
				deactiveateEverything = true;
				Invoke("rotateCameraToHarleyRoom17", 3.5f);
				// The named object must exist in Room_17; Find returns null otherwise and
				// GetComponent then throws.
				harleyRotationRoom_17 = GameObject.Find("RotateToThisToLookAtHarley")
					.GetComponent<Transform>().eulerAngles;
				Instantiate(harleyOrbRoom17, harleyOrbRoom17.transform.position, Quaternion.identity);

				Invoke("activatein", 10f);
			}
		}

		// Generic first-visit marker for every scene except Room_10. ThirdRoom, Room_11 and
		// Room_17 already had their key set above, so this block does nothing there; ThirdRoom's
		// checkpoint text comes from the 15 s Invoke instead.
		if (SceneManager.GetActiveScene().name != "Room_10")
		{
			string currentRoom = SceneManager.GetActiveScene().name.ToString();

			if (PlayerPrefs.GetInt("Visited_" + currentRoom) == 0)
			{
				int thisSceneBuildIndex = SceneManager.GetActiveScene().buildIndex;
				// Only these build indices show the checkpoint line on a first visit.
				if (thisSceneBuildIndex == 5 || 
				    thisSceneBuildIndex == 14 || 
				    thisSceneBuildIndex == 20 || 
				    thisSceneBuildIndex == 24 || 
				    thisSceneBuildIndex == 18)
				{
					ShowCheckpointAdded();
				}

				PlayerPrefs.SetInt("Visited_" + currentRoom, 1);
			}
		}

		// The fade-in set below runs for 3 s, then turnOfFader switches the Fader off.
		Invoke("turnOfFader", 3);


		moverControllerObject = GameObject.FindGameObjectWithTag("MoverController");

		moverController = moverControllerObject.GetComponent<moverController>();

		fadeInBlack = true;

		lastMover = null;

		distancePivotPoint = 0.1f;

		thisCamera = GetComponent<Camera>();

		Inventory = GameObject.FindGameObjectWithTag("Inventory");

		// Tagged objects must exist in the scene; a missing tag stores null in the slot.
		itemsInventory[0] = GameObject.FindGameObjectWithTag("LetterParent");
		itemsInventory[1] = GameObject.FindGameObjectWithTag("NotepadParent");

		InventoryGameObject = GameObject.FindGameObjectWithTag("Inventory");

		// The pivot must exist before the first orbit frame, which rotates around it.
		updatePivot();
		// Whatever the inspector holds, these three lines end with originRotation false and
		// objectRotation true.
		objectRotation = !originRotation;
		originRotation = false;
		objectRotation = true;

		// Default orbit limits. DeltaAngle returns at most ±180, so a ±5000 yaw limit never clamps
		// and yaw stays free.
		rotation_deltaAllowedToDragXMin = -45f;
		rotation_deltaAllowedToDragXMax = 45f;
		rotation_deltaAllowedToDragYMin = -5000;
		rotation_deltaAllowedToDragYMax = 5000;
	}

	/// <summary>
	/// Invoked 1.5 s into the first Room_11 visit; ApophisJingle must exist in the scene.
	/// </summary>
	public void playApophisJingle()
	{
		GameObject.Find("ApophisJingle").GetComponent<PlayThisSound>().playThisSound();
	}

	/// <summary>
	/// Shows top text 51, either on first visits or through the delayed Invoke in ThirdRoom.
	/// </summary>
	public void ShowCheckpointAdded()
	{
		GetComponent<MonologScript>().incomingTextTop(51);
	}

	public void showLargeImage()
	{
		largeImageInventory.SetActive(true);
	}

	public void hideLareImage()
	{
		largeImageInventory.SetActive(false);
	}

	/// <summary>
	/// Records a pickup in the saved inventory, marks the collectable as taken, then shows
	/// feedback. Id 87 gets only a monolog line; every other id shows its large sprite and top text
	/// and opens the inventory if it is closed.
	/// </summary>
	public void justPickedUpSomething(int id_Pickup, Transform objectPickedUp)
	{
		InventoryGameObject.GetComponent<InventoryScript>().updateAndSaveInventoryCondition(id_Pickup);
		objectPickedUp.GetComponent<CollectableScript>().SaveThatYouPickedMe();

		if (id_Pickup != 87)
		{
			// largeSprites is indexed id − 1, so pickup ids start at 1.
			imageSpriteLarge.GetComponent<Image>().sprite =
				InventoryGameObject.GetComponent<InventoryScript>().largeSprites[id_Pickup - 1];
			GetComponent<MonologScript>().incomingTextTop(id_Pickup);
			showLargeImage();
		}
		else if (id_Pickup == 87)
		{
			GetComponent<MonologScript>().incomingText(20, 8);
		}

		// Pitch is reset because camera travel leaves it at 0.8 or 1.2.
		myAudioSource.pitch = 1;
		myPlayThisSound.playThisOne(1);
		
		if (!inventoryIsActive && id_Pickup != 87)
		{
			Inventory.GetComponent<InventoryScript>().pressedOpenInventory();
			inventoryIsActive = true;
		}
	}


	/// <summary>
	/// Gravity button: ignored while any camera travel or float runs. With a twin mover it floats
	/// the camera to the twin pose and flips walkingOnRoof; without one it shows a monolog line.
	/// </summary>
	public void pressedGravityButton()
	{
		if (!moveCamera && !rotateCamera 
		                && !moveCameraFloating
		                && !rotateCameraFloating)
		{
			if (gotTwinMover)
			{

				if (!walkingOnRoof)
				{
					moveCameraToThisPositionFloating = twinMoveCameraToThisPosition;
					rotateCameraToThisRotationFloating = twinRotateCameraToThisPosition;

					floatingCameraToRoof = true;

					moveCameraFloating = true;
					rotateCameraFloating = true;

					walkingOnRoof = true;

					// moverController is told the destination mover before the float begins.
					moverController.justClickedThis(roomIn, moverIDToFloatTo);
					xCum = 0;
					yCum = 0;

					// Both -1 make pinching do nothing until another mover is double-tapped,
					// because neither pinch branch accepts -1.
					currentMoverHit = -1;
					previousMoversHit = -1;
				}
				else
				{
					moveCameraToThisPositionFloating = twinMoveCameraToThisPosition;
					rotateCameraToThisRotationFloating = twinRotateCameraToThisPosition;

					floatingCameraToRoof = true;
					
					moveCameraFloating = true;
					rotateCameraFloating = true;

					walkingOnRoof = false;

					moverController.justClickedThis(roomIn, moverIDToFloatTo);
					xCum = 0;
					yCum = 0;
					
					currentMoverHit = -1;
					previousMoversHit = -1;
				}

				// The start pose is stored so that, on arrival, Update makes it the next float
				// target and a second press floats back.
				floatFromThisPosition = transform.position;
				floatFromThisRotation = transform.eulerAngles;
			}
			else
			{
				GetComponent<MonologScript>().incomingText(20, 9);
			}
		}
	}

	public void animateGravityButton()
	{
		gravityAnimator.SetBool("AnimateGravity", true);
	}

	public void stopAnimateGravityButton()
	{
		gravityAnimator.SetBool("AnimateGravity", false);
	}

	public void rotateCameraToHarleyRoom17()
	{
		// Uses the forced-rotate path, so input stays locked until the turn finishes.
		rotateCameraToThis(harleyRotationRoom_17);
	}

	/// <summary>
	/// The blocker and myCanvas are always swapped together, so only one of them is active.
	/// </summary>
	public void activateBlocker()
	{
		myCanvas.SetActive(false);
		blocker.SetActive(true);
	}

	public void deactivateBlocker()
	{
		blocker.SetActive(false);
		myCanvas.SetActive(true);
	}

	/// <summary>
	/// Locks input and cancels any travel in progress. Pinch history is set to -1 so pinching
	/// cannot start a move afterwards.
	/// </summary>
	public void startedHissRoom12()
	{
		activateBlocker();
		deactiveateEverything = true;
		moveCamera = false;
		rotateCamera = false;
		previousMoversHit = -1;
		currentMoverHit = -1;
	}

	/// <summary>
	/// Restores input and the canvas. The pivot is recomputed because the camera may have moved
	/// while locked.
	/// </summary>
	public void endedHissRoom12()
	{
		deactiveateEverything = false;
		deactivateBlocker();
		moveCamera = false;
		rotateCamera = false;
		previousMoversHit = -1;
		currentMoverHit = -1;
		updatePivot();
	}

	/// <summary>
	/// Earthquake start: the moveDuringShake branch of Update runs the travel, ungated, at its own
	/// rates. On arrival it starts cameraShake and tells EarthQuakeController to destroy the
	/// pillars.
	/// </summary>
	public void forceMoveAndRotationForEarthQuake(Vector3 pos_, Vector3 rot_)
	{
		deactiveateEverything = true;
		moveCameraToThisPosition = pos_;
		rotateCameraToThisRotation = rot_;

		moveDuringShake = true;

		moveCamera = true;
		rotateCamera = true;

		xCum = 0;
		yCum = 0;

		GetComponent<MonologScript>().incomingText(9, 2);
	}

	public void startTheEarthQuake(GameObject objectToRotateTo)
	{
		forceMoveAndRotationForEarthQuake(objectToRotateTo.transform.position, objectToRotateTo.transform.eulerAngles);
	}

	/// <summary>
	/// Starts the shake from the current pose. Update ramps the amplitude up to shakeMax and back
	/// down, then restores this pose, re-enables input and queues a message after 2 s.
	/// </summary>
	public void cameraShake()
	{
		originPositionShake = transform.position;
		originRotationShake = transform.rotation;
		shake_intensityShake = .0001f;
		shake_decayShake = 0.0005f;
		shakeMax = 0.08f;

		shakeIt = true;
		increaseShake = true;
	}

	/// <summary>
	/// Ends a first-visit intro: input is re-enabled and a scene-specific line is shown.
	/// </summary>
	public void activatein()
	{
		deactiveateEverything = false;

		if (SceneManager.GetActiveScene().name == "ThirdRoom")
		{
			GetComponent<MonologScript>().incomingText(3, 14);
		}
		else if (SceneManager.GetActiveScene().name == "Room_11")
		{
			GetComponent<MonologScript>().incomingText(11, 1);
		}
		else if (SceneManager.GetActiveScene().name == "Room_17")
		{
			GetComponent<MonologScript>().incomingText(17, 2);
		}

	}

	/// <summary>
	/// Invoked 3 s after Start to end the opening fade-in.
	/// </summary>
	public void turnOfFader()
	{
		fadeInBlack = false;
		fadeOutBlack = false;
		DeactiveateFader();
	}

	public void updatePivot()
	{
		// Example: camera at (0,1,0) facing +z with distancePivotPoint 0.1 gives pivot (0,1,0.1).
		pivotPoint = transform.position + transform.forward * distancePivotPoint;
	}

	public void buttonPressPost()
	{
	}

	/// <summary>
	/// Forwards the note to the NotepadScript under the inventory; delay is passed through
	/// unchanged.
	/// </summary>
	public void pickedUpNote(int id_, bool delay)
	{
		InventoryGameObject.GetComponent<InventoryScript>().noteParent.GetComponent<NotepadScript>()
			.justPickedUpNoteID(id_, delay);

		if (id_ != 14)
		{
		}
	}

	public void showNitroNote()
	{
		InventoryGameObject.GetComponent<InventoryScript>().noteParent.GetComponent<NotepadScript>()
			.justPickedUpNote14();
	}


	/// <summary>
	/// Drops the rotatable grab so no further moved frames turn it.
	/// </summary>
	public void resetRotatatbleRoom23()
	{
		objectToRotate = null;
		startRotatingObject = false;
	}

	/// <summary>
	/// Drops the drag grab and zeroes the moved-distance counter so the next release counts as a
	/// tap.
	/// </summary>
	public void resetDragable()
	{
		objectToDrag = null;
		startDragginObject = false;
		distanceMoved = 0f;
	}

	public void showMessageSoonAfterEarthQuake()
	{
		GetComponent<MonologScript>().incomingText(9, 4);
	}

	/// <summary>
	/// Pinch-in handler. With a valid previous mover it travels back to it, the same way a
	/// double-tap does. With previous -2 it returns to the start pose with default limits. The
	/// first branch also refuses while walkingOnRoof; the return-to-start branch checks only
	/// deactiveateEverything.
	/// </summary>
	void justPinchedCorrectly()
	{
		if (previousMoversHit != -1 && previousMoversHit != -2 && !deactiveateEverything
		    && !walkingOnRoof)
		{
			// previousMoversHit holds a moverID, used here as the index into movers.
			cameraMoverScript thisScriptMover = moverController.movers[previousMoversHit]
				.GetComponent<cameraMoverScript>();

			Transform thisMoverTransform = moverController.movers[previousMoversHit].transform;

			// Movers whose roomID is 9 are not returned to by pinching.
			if (thisScriptMover.roomID != 9)
			{
				moverController.justClickedThis(thisScriptMover.roomID, thisScriptMover.moverID);

				// Twin bookkeeping matches the touch double-tap path so the gravity button works
				// after a pinch-back.
				if (thisScriptMover.gotTwin)
				{
					animateGravityButton();

					gotTwinMover = true;

					twinMoveCameraToThisPosition = thisScriptMover.twinPositionToMoveTo;
					twinRotateCameraToThisPosition = thisScriptMover.twinRotationToRotateTo;

					moveCameraToThisPosition = thisScriptMover.positionToMoveTo;
					rotateCameraToThisRotation = thisScriptMover.rotationToRotateTo;

					distancePivotPoint = thisScriptMover.distancePivotPoint;

					roomIn = thisScriptMover.roomID;
					moverIDTwin = thisScriptMover.twinID;
					moverIDAtMover = thisScriptMover.moverID;

					moverIDToFloatTo = moverIDTwin;
				}
				else
				{
					stopAnimateGravityButton();

					gotTwinMover = false;

					moveCameraToThisPosition = thisScriptMover.positionToMoveTo;
					rotateCameraToThisRotation = thisScriptMover.rotationToRotateTo;

					distancePivotPoint = thisScriptMover.distancePivotPoint;
				}


				startRotationTEMP = rotateCameraToThisRotation;

				moveCamera = true;
				rotateCamera = true;

				distanceToTargetAtStart =
					Vector3.Distance(transform.position, moveCameraToThisPosition);

				// Pitch by distance. Example: 6 units gives 1.2, 1.5 gives 0.8.
				if (distanceToTargetAtStart > 5f)
				{
					myAudioSource.pitch = 1.2f;
				}
				else if (distanceToTargetAtStart < 2)
				{
					myAudioSource.pitch = 0.8f;
				}
				else
				{
					myAudioSource.pitch = 1;
				}

				if (swoosh)
				{
						myPlayThisSound.playThisOne(0);
				}

				moveToThisObject = moveCameraToThisPosition;

				rotation_deltaAllowedToDragXMin = thisScriptMover.xCamLimitMin;
				rotation_deltaAllowedToDragXMax = thisScriptMover.xCamLimitMax;
				rotation_deltaAllowedToDragYMin = thisScriptMover.yCamLimitMin;
				rotation_deltaAllowedToDragYMax = thisScriptMover.yCamLimitMax;

				if (inventoryIsActive == true)
				{
					Inventory.GetComponent<InventoryScript>().pressedOpenInventory();
					inventoryIsActive = false;
					hideLareImage();
				}

				xCum = 0;
				yCum = 0;

				// previous becomes -1, so a second pinch does nothing until a new double-tap
				// refills the history.
				currentMoverHit = previousMoversHit;
				previousMoversHit = -1;
			}
		}
		else if (previousMoversHit == -2 && !deactiveateEverything)
		{
			// Puts the mover controller back into its room's start state.
			moverController.startCondition(moverController.myRoom);

			stopAnimateGravityButton();

			gotTwinMover = false;

			moveCameraToThisPosition = startPinchPosition;
			rotateCameraToThisRotation = startPinchRotation;

			moveCamera = true;
			rotateCamera = true;

			distanceToTargetAtStart = Vector3.Distance(transform.position,
				startPinchPosition);

			if (distanceToTargetAtStart > 5f)
			{
				myAudioSource.pitch = 1.2f;
			}
			else if (distanceToTargetAtStart < 2)
			{
				myAudioSource.pitch = 0.8f;
			}
			else
			{
				myAudioSource.pitch = 1;
			}

			if (swoosh)
			{
				myPlayThisSound.playThisOne(0);
			}

			moveToThisObject = moveCameraToThisPosition;

			rotation_deltaAllowedToDragXMin = -45f;
			rotation_deltaAllowedToDragXMax = 45f;
			rotation_deltaAllowedToDragYMin = -5000f;
			rotation_deltaAllowedToDragYMax = 5000f;

			if (inventoryIsActive == true)
			{
				Inventory.GetComponent<InventoryScript>().pressedOpenInventory();
				inventoryIsActive = false;
				hideLareImage();
			}

			xCum = 0;
			yCum = 0;

			// current becomes -2, so the next double-tap stores -2 as previous and a later pinch
			// returns to the start pose again.
			currentMoverHit = previousMoversHit;
			previousMoversHit = -1;
		}
	}

	/// <summary>
	/// Runs once per frame in order: shake, earthquake travel, the gated input and travel block,
	/// then forced moves, the elevator slide, fades and forced rotation. The later ungated blocks
	/// can override what the gated block did this frame.
	/// </summary>
	void Update()
	{
		if (shakeIt)
		{
			if (shake_intensityShake > 0)
			{
				// The stored origin is the base every frame, so the jitter never drifts the camera
				// away.
				transform.position =
					originPositionShake + Random.insideUnitSphere * shake_intensityShake;
				// Each quaternion component of the origin rotation is jittered by up to 20% of the
				// current amplitude.
				transform.rotation = new Quaternion(
					originRotationShake.x + Random.Range(-shake_intensityShake, shake_intensityShake) *
					.2f,
					originRotationShake.y + Random.Range(-shake_intensityShake, shake_intensityShake) *
					.2f,
					originRotationShake.z + Random.Range(-shake_intensityShake, shake_intensityShake) *
					.2f,
					originRotationShake.w + Random.Range(-shake_intensityShake, shake_intensityShake) *
					.2f);
				// Ramp up until shakeMax, then fall by the same step until the amplitude reaches 0
				// or below.
				if (increaseShake)
				{
					shake_intensityShake += shake_decayShake;
					if (shake_intensityShake >= shakeMax)
					{
						increaseShake = false;
					}
				}
				else
				{
					shake_intensityShake -= shake_decayShake;
				}
			}
			else if (shake_intensityShake <= 0)
			{
				transform.position = originPositionShake;
				transform.rotation = originRotationShake;

				deactiveateEverything = false;

				shakeIt = false;

				Invoke("showMessageSoonAfterEarthQuake", 2f);
			}
		}
		if (moveDuringShake)
		{
			// Turns at a fixed rate of 1×deltaTime and counts as arrived under 0.5°.
			if (rotateCamera)
			{
				transform.rotation = Quaternion.Slerp(transform.rotation,
					Quaternion.Euler(rotateCameraToThisRotation), 1 * Time.deltaTime);

				float angleCheck =
					Quaternion.Angle(transform.rotation,
						Quaternion.Euler(rotateCameraToThisRotation));

				updatePivot();

				if (angleCheck < .5f)
				{
					rotateCamera = false;
				}
			}

			if (moveCamera)
			{
				// Velocity starts at zero every frame, so each step depends only on the remaining
				// gap and the smooth time.
				Vector3 velocity = Vector3.zero;

				transform.position = Vector3.SmoothDamp(transform.position,
					moveCameraToThisPosition, ref velocity, Time.deltaTime * 8f);
				
				float distanceCheck =
					Vector3.Distance(transform.position, moveCameraToThisPosition);

				updatePivot();

				if (distanceCheck < 0.05f)
				{
					moveCamera = false;
				}
			}

			// Runs once: clearing moveDuringShake stops this block from repeating the shake start.
			if (!moveCamera && !rotateCamera)
			{
				cameraShake();
				GameObject.Find("EarthQuakeController").GetComponent<EarthQuaker>().destoyrPillars();

				moveDuringShake = false;

				GetComponent<MonologScript>().incomingText(9, 3);
			}
		}

		// Everything in this block is input or normal travel, and all of it is skipped while input
		// is gated.
		if (!deactiveateEverything)
		{
			if (rotateBack)
			{
				// Eases forward.y by at most 0.01 per frame toward the nearest bound: 0.5 from
				// above, -0.4 from below.
				if (transform.forward.y >= .5)
				{
					transform.forward = Vector3.MoveTowards(transform.forward,
						new Vector3(transform.forward.x, .5f, transform.forward.z), .01f);
				}
				else if (transform.forward.y < -.4f)
				{
					transform.forward = Vector3.MoveTowards(transform.forward,
						new Vector3(transform.forward.x, -.4f, transform.forward.z), .01f);
				}

				// Stops once forward.y is within 0.01 of a bound or strictly inside the range.
				if ((Mathf.Abs(transform.forward.y - .5f) < .01f) ||
				    (transform.forward.y < .5f && transform.forward.y > -.4f) ||
				    (Mathf.Abs(transform.forward.y + .4f) < .01f))
				{
					rotateBack = false;
				}
			}

			if (instantiateItemFromInventory)
			{
				// The UI image becomes the dragged item at 45% opacity; the matching prefab comes
				// from itemsInventory at id − 1.
				activeItem = ImageToInstantiate.gameObject;
				activeItemObject = itemsInventory[itemIDToInstantiate - 1];

				Image thisImage = activeItem.GetComponent<Image>();
				thisImage.color = new Color(thisImage.color.r, thisImage.color.g, thisImage.color.b, .45f);

				letItemFollowFinger = true;

				instantiateItemFromInventory = false;
			}

			if (letItemFollowFinger)
			{
				if (Input.touchCount == 1)
				{
					RaycastHit hit;

					// Both the ray and the image are lifted by Screen.width/20 pixels, integer
					// division, so the finger does not cover the item. Example: 1080 wide gives 54
					// px.
					Ray ray = thisCamera.ScreenPointToRay(Input.GetTouch(0).position +
					                                      new Vector2(0, Screen.width / 20));

					activeItem.transform.position = Input.GetTouch(0).position +
					                                new Vector2(0, Screen.width / 20);

					if (Physics.Raycast(ray, out hit))
					{
						if (hit.transform.gameObject.GetComponent<WaitingForItem>())
						{
							// A target matches when either of its two wanted ids equals the item
							// id. The image then turns opaque and the final pose is read for
							// placement.
							if (hit.transform.gameObject.GetComponent<WaitingForItem>().waitnigForID ==
							    itemIDToInstantiate ||
							    hit.transform.gameObject.GetComponent<WaitingForItem>().waitnigForID2 ==
							    itemIDToInstantiate)
							{
								itemIsInCorrectPosition = true;
								startRotateItemFromInventory = true;

								activeItemsFinalPosition = activeItemObject.GetComponent<InventoryItemPositionScript>()
									.finalPositionObject.transform.position;

								activeItemsFinalRotation = activeItemObject.GetComponent<InventoryItemPositionScript>()
									.finalPositionObject.transform.rotation;

								Image thisImage = activeItem.GetComponent<Image>();
								thisImage.color = new Color(thisImage.color.r, thisImage.color.g, thisImage.color.b,
									1f);

								CorrectObjectThatInventoryIsHitting = hit.transform.gameObject;

								if (itemIDToInstantiate == 11)
								{
									if (SceneManager.GetActiveScene().name == "ThirdRoom")
									{
									}
								}

								if (itemIDToInstantiate == 19)
								{
								}
							}
							else
							{
								// Wrong target: placement is cancelled and the image returns to
								// 45% opacity.
								itemIsInCorrectPosition = false;
								startRotateItemFromInventory = false;
								CorrectObjectThatInventoryIsHitting = null;

								Image thisImage = activeItem.GetComponent<Image>();
								thisImage.color = new Color(thisImage.color.r, thisImage.color.g, thisImage.color.b,
									.45f);

								// Holding item 42 over a target that wants 28 queues a hint, shown
								// on release.
								if (itemIDToInstantiate == 42 && hit.transform.gameObject.GetComponent<WaitingForItem>()
									    .waitnigForID == 28)
								{
									showTextAboutUsingBrickWater = true;
								}
							}
						}
						else
						{
							itemIsInCorrectPosition = false;
							startRotateItemFromInventory = false;
							CorrectObjectThatInventoryIsHitting = null;

							Image thisImage = activeItem.GetComponent<Image>();
							thisImage.color = new Color(thisImage.color.r, thisImage.color.g, thisImage.color.b,
								.45f);
						}
					}
					else
					{
						startRotateItemFromInventory = false;
						itemIsInCorrectPosition = false;
						CorrectObjectThatInventoryIsHitting = null;

						Image thisImage = activeItem.GetComponent<Image>();
						thisImage.color = new Color(thisImage.color.r, thisImage.color.g, thisImage.color.b,
							.45f);
					}
				}
			}

			// Item arrival tests: within 0.002 units and 0.1°. The release path sets both flags
			// directly, so the block below runs on the next frame.
			if (placeItem && Vector3.Distance(activeItem.transform.position, activeItemsFinalPosition) < 0.002f)
			{
				doneMoving = true;
			}

			if (startRotateItemFromInventory && Quaternion.Angle(activeItem.transform.rotation,
				    activeItemsFinalRotation) < 0.1f)
			{
				doneRotating = true;
			}
			else
			{
			}

			// Finish a placement: play the clone's animation if it still exists, destroy the UI
			// image when the rules say so, then clear all placement state.
			if (doneMoving && doneRotating)
			{
				// A destroyed Unity object tests false, so a clone already destroyed on release is
				// skipped.
				if (instantiatedObject)
				{
					instantiatedObject.GetComponent<InventoryItemPositionScript>().DoYourAnimation();
				}

				if (activeItemObject.GetComponent<InventoryItemPositionScript>().shouldIBeDeletedWhenDone)
				{
					Destroy(activeItem);
				}

				if (itemIDToInstantiate == 11)
				{
					if (SceneManager.GetActiveScene().name == "Second_MiddleRoom_Scene")
					{
						Destroy(activeItem);
					}
				}

				if (itemIDToInstantiate == 24 && PlayerPrefs.GetInt("GlueOnStick") == 1)
				{
					Destroy(activeItem);
				}

				doneMoving = false;
				doneRotating = false;
				startRotateItemFromInventory = false;
				placeItem = false;
				activeItem = null;
			}

			if (startTimerSecondClick)
			{
				// The timer starts at Time.time and gains deltaTime, so it passes first + 1 about
				// one second after the first tap.
				timerForSecondClick = timerForSecondClick + Time.deltaTime;
				if (timerForSecondClick > ((timeAtFirstClick + 1f)))
				{
					startTimerSecondClick = false;
					timerForSecondClick = 0;
					timeAtFirstClick = 0;
				}
			}

			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

			// Mouse input, only when no touch is present. It supports interaction, drag, roll and
			// mover double-click, but without drag clamps or pinch history.
			if (Input.GetMouseButtonDown(0) && Input.touchCount == 0)
			{
				RaycastHit hitM;
				Ray rayM = thisCamera.ScreenPointToRay(Input.mousePosition);

				if (Physics.Raycast(rayM, out hitM))
				{
					Transform objectHit = hitM.transform;

					if (objectHit.tag == "Interactable")
					{
						// Filler_MoverSpelare receives the exact hit point; every other
						// Interactable gets a ClickedOnMe message.
						if (objectHit.GetComponent<Filler_MoverSpelare>())
						{
							objectHit.GetComponent<Filler_MoverSpelare>().ClickedOnMeWithPoint(hitM.point);
						}
						else
						{
							objectHit.SendMessage("ClickedOnMe");
						}
					}
					else if (objectHit.tag == "Dragable")
					{
						objectToDrag = objectHit;

						directionIndexToDrag = objectToDrag.GetComponent<IcanBeDragged>().direction;
						if (directionIndexToDrag == 0)
						{
							directionToDragObject = new Vector3(1, 0, 0);
						}
						else if (directionIndexToDrag == 1)
						{
							directionToDragObject = new Vector3(0, 1, 0);
						}
						else if (directionIndexToDrag == 2)
						{
							directionToDragObject = new Vector3(0, 0, 1);
						}

						offsetDragPosition = objectToDrag.transform.position;

						firstDraggingPoint = hitM.point;

						startDragginObject = true;
						startRollingObject = false;
					}
					else if (objectHit.tag == "Rollable")
					{
						objectToRoll = objectHit;

						directionIndexToRoll = objectHit.GetComponent<IcanRoll>().axisToRoll;

						upDownRoll = objectHit.GetComponent<IcanRoll>().updownRoll;

						axisToDragToRollForUpDown = objectHit.GetComponent<IcanRoll>().axisToDragToRollForUpDown;

						if (directionIndexToRoll == 0)
						{
							rollAxis = new Vector3(1, 0, 0);
						}
						else if (directionIndexToRoll == 1)
						{
							rollAxis = new Vector3(0, 1, 0);
						}
						else if (directionIndexToRoll == 2)
						{
							rollAxis = new Vector3(0, 0, 1);
						}

						rollPivot = objectHit.GetComponent<IcanRoll>().myPivot;

						objectToRoll = objectHit;

						firstRollPoint = hitM.point;
						lastRollPoint = new Vector3(0, 0, 0);

						startRollingObject = true;
						startDragginObject = false;
					}
					else if (objectHit.tag == "CameraMover")
					{
						// Mouse double-click on a mover. With a twin, walkingOnRoof decides which
						// of the two poses is the target and which becomes the twin. The clicked
						// mover is then hidden, or, if it has LoadNextLevel, loading starts with a
						// fade-out.
						if (startTimerSecondClick) // Double click to go or something
						{
							cameraMoverScript cameraMoverScript =
								objectHit.GetComponent<cameraMoverScript>();

							if (cameraMoverScript.gotTwin)
							{
								animateGravityButton();

								if (!walkingOnRoof)
								{
									twinMoveCameraToThisPosition = cameraMoverScript.twinPositionToMoveTo;
									twinRotateCameraToThisPosition = cameraMoverScript.twinRotationToRotateTo;

									moveCameraToThisPosition = cameraMoverScript.positionToMoveTo;
									rotateCameraToThisRotation = cameraMoverScript.rotationToRotateTo;

									distancePivotPoint = cameraMoverScript.distancePivotPoint;
								}
								else
								{
									twinMoveCameraToThisPosition = cameraMoverScript.positionToMoveTo;
									twinRotateCameraToThisPosition = cameraMoverScript.rotationToRotateTo;

									moveCameraToThisPosition = cameraMoverScript.twinPositionToMoveTo;
									rotateCameraToThisRotation = cameraMoverScript.twinRotationToRotateTo;

									distancePivotPoint = cameraMoverScript.distancePivotPoint;
								}
							}
							else
							{
								moveCameraToThisPosition = cameraMoverScript.positionToMoveTo;
								rotateCameraToThisRotation = cameraMoverScript.rotationToRotateTo;

								distancePivotPoint = cameraMoverScript.distancePivotPoint;
							}

							startRotationTEMP = transform.eulerAngles;

							moveCamera = true;
							rotateCamera = true;

							// Distance here is measured to the mover object itself, not to its
							// target pose.
							distanceToTargetAtStart =
								Vector3.Distance(transform.position, objectHit.transform.position);

							moveToThisObject = objectHit.transform.position;

							if (lastMover != null)
							{
								lastMover.SetActive(true);
							}

							lastMover = objectHit.gameObject;

							if (objectHit.GetComponent<LoadNextLevel>())
							{
								objectHit.GetComponent<LoadNextLevel>().loadSoon();
								fadeOutBlack = true;
							}
							else
							{
								objectHit.gameObject.SetActive(false);
							}
						}
						else
						{
							// First click arms the double-click window.
							timeAtFirstClick = Time.time;

							timerForSecondClick = timeAtFirstClick;

							startTimerSecondClick = true;
						}
					}
				}
			}

			// Touch input: all selection happens on the began phase, movement on later moved
			// frames, and the result on the ended phase.
			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					RaycastHit hit;

					bool shouldNotWork;

					// Dead zones. With the inventory open, touches in the bottom 20% of the screen
					// are ignored; otherwise only the bottom-left corner (below 20% height and
					// left of 15% width) is ignored. Example: on 1080×1920, y < 384 px.
					if (inventoryIsActive == true)
					{
						float a = (Input.GetTouch(0).position.y) * 100 / Screen.height;

						if (a < 20)
						{
							shouldNotWork = true;

							hitNothing = false;
						}
						else
						{
							shouldNotWork = false;
						}
					}
					else
					{
						shouldNotWork = false;

						float a = (Input.GetTouch(0).position.y) * 100 / Screen.height;
						float b = (Input.GetTouch(0).position.x) * 100 / Screen.width;
						
						if (a < 20 && b < 15)
						{
							shouldNotWork = true;
						}
					}

					// An active questionArea swallows every touch.
					if (questionArea.activeSelf)
					{
						shouldNotWork = true;
					}

					if (!shouldNotWork)
					{
						// New touches are ignored while the camera is still moving to a target.
						if (!moveCamera)
						{
							Ray ray = thisCamera.ScreenPointToRay(Input.GetTouch(0).position);

							if (Physics.Raycast(ray, out hit))
							{
								// Any hit closes an open inventory before the hit is handled.
								if (inventoryIsActive == true)
								{
									Inventory.GetComponent<InventoryScript>().pressedOpenInventory();
									inventoryIsActive = false;
									hideLareImage();
								}

								hitNothing = false;
								Transform objectHit = hit.transform;
								if (objectHit.tag == "Interactable")
								{
									if (objectHit.GetComponent<Filler_MoverSpelare>())
									{
										objectHit.GetComponent<Filler_MoverSpelare>().ClickedOnMeWithPoint(hit.point);
									}
									else
									{
										objectHit.SendMessage("ClickedOnMe");
									}
								}
								else if (objectHit.tag == "DialogForcer")
								{
									// The orb's harley flag picks which side the dialog starts
									// with; the canvas then switches to the dialog.
									bool isHarley = objectHit.GetComponent<FloatingOrbScript>().harley;

									if (!isHarley)
									{
										dialogController.GetComponent<DialogController>().apophisTalking = true;
										dialogController.GetComponent<DialogController>().resetMe();
									}
									else
									{
										dialogController.GetComponent<DialogController>().apophisTalking = false;
										dialogController.GetComponent<DialogController>().resetMe();
									}

									canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
								}

								else if (objectHit.tag == "Dummy")
								{
									// Dummy objects block interaction but still let the drag orbit
									// the camera.
									hitNothing = true;

									if (objectHit.transform.name == "Vev")
									{
										GetComponent<MonologScript>().incomingText(5, 9);
									}
								}
								else if (objectHit.tag == "Rotatable")
								{
									if (objectHit.GetComponent<IcanRotate>().axisToRotate == 0)
									{
										rotateAxis = new Vector3(1, 0, 0);
									}
									else if (objectHit.GetComponent<IcanRotate>().axisToRotate == 1)
									{
										rotateAxis = new Vector3(0, 1, 0);
									}
									else if (objectHit.GetComponent<IcanRotate>().axisToRotate == 2)
									{
										rotateAxis = new Vector3(0, 0, 1);
									}


									needToTellObjectThatILetGo = objectHit.GetComponent<IcanRotate>()
										.IneedToKnowIfYouLetGo;
									onlyRotateClockWise = objectHit.GetComponent<IcanRotate>()
										.onlyClockWise;

									shouldOffsetBeMinus = objectHit.GetComponent<IcanRotate>()
										.shouldOffsetBeMinus;

									rotatePivot = objectHit.GetComponent<IcanRotate>().myPivot;

									objectToRotate = objectHit;

									// A zero startRotation tells the first moved frame to capture
									// the grab offset.
									startRotation = 0;

									if (objectHit.GetComponent<IcanRotate>().yx == true)
									{
										yx = true;
										yz = false;
									}
									else if ((objectHit.GetComponent<IcanRotate>().yz == true))
									{
										yx = false;
										yz = true;
									}

									if (objectHit.GetComponent<IcanRotate>().rotateOtherWay == true)
									{
										directionOfRotation = -1;
									}
									else
									{
										directionOfRotation = 1;
									}

									startRotatingObject = true;
									startDragginObject = false;
								}
								else if (objectHit.tag == "Rollable")
								{
									objectToRoll = objectHit;

									directionIndexToRoll = objectHit.GetComponent<IcanRoll>().axisToRoll;

									upDownRoll = objectHit.GetComponent<IcanRoll>().updownRoll;

									axisToDragToRollForUpDown =
										objectHit.GetComponent<IcanRoll>().axisToDragToRollForUpDown;

									needToTellObjectThatILetGo = objectHit.GetComponent<IcanRoll>()
										.IneedToKnowIfYouLetGo;

									if (directionIndexToRoll == 0)
									{
										rollAxis = new Vector3(1, 0, 0);
									}
									else if (directionIndexToRoll == 1)
									{
										rollAxis = new Vector3(0, 1, 0);
									}
									else if (directionIndexToRoll == 2)
									{
										rollAxis = new Vector3(0, 0, 1);
									}

									if (objectHit.GetComponent<IcanRoll>().rotateOtherWay)
									{
										directionOfRoll = -1;
									}
									else
									{
										directionOfRoll = 1;
									}

									rollPivot = objectHit.GetComponent<IcanRoll>().myPivot;

									objectToRoll = objectHit;

									firstRollPoint = hit.point;
									lastRollPoint = new Vector3(0, 0, 0);

									startRollingObject = true;
									startDragginObject = false;
								}
								else if (objectHit.tag == "Dragable")
								{
									objectToDrag = objectHit;
									directionIndexToDrag = objectToDrag.GetComponent<IcanBeDragged>().direction;
									needToTellObjectThatILetGo = objectToDrag.GetComponent<IcanBeDragged>()
										.IneedToKnowIfYouLetGo;
									// Every axis is reset to unbounded before the grab's own
									// limits load, so limits from an earlier object never carry
									// over.
									xMinDraggingClamp = yMinDraggingClamp = zMinDraggingClamp = -Mathf.Infinity;
									xMaxDraggingClamp = yMaxDraggingClamp = zMaxDraggingClamp = Mathf.Infinity;

									if (directionIndexToDrag == 0)
									{
										directionToDragObject = new Vector3(1, 0, 0);

										if (objectToDrag.GetComponent<IcanBeDragged>().IGotClamped)
										{
											xMinDraggingClamp = objectToDrag.GetComponent<IcanBeDragged>().minPos;

											xMaxDraggingClamp = objectToDrag.GetComponent<IcanBeDragged>().maxPos;
										}
									}
									else if (directionIndexToDrag == 1)
									{
										directionToDragObject = new Vector3(0, 1, 0);

										if (objectToDrag.GetComponent<IcanBeDragged>().IGotClamped)
										{
											yMinDraggingClamp = objectToDrag.GetComponent<IcanBeDragged>().minPos;

											yMaxDraggingClamp = objectToDrag.GetComponent<IcanBeDragged>().maxPos;
										}
									}
									else if (directionIndexToDrag == 2)
									{
										directionToDragObject = new Vector3(0, 0, 1);

										if (objectToDrag.GetComponent<IcanBeDragged>().IGotClamped)
										{
											zMinDraggingClamp = objectToDrag.GetComponent<IcanBeDragged>().minPos;

											zMaxDraggingClamp = objectToDrag.GetComponent<IcanBeDragged>().maxPos;
										}
									}

									offsetDragPosition = objectToDrag.transform.position;

									firstDraggingPoint = hit.point;

									startDragginObject = true;
									startRollingObject = false;
								}
								else if (objectHit.tag == "CameraMover")
								{
									// Second tap within the window: full travel to the mover, with
									// twin data, history shift, pitch, swoosh, limits, elevator
									// flags and an optional level load.
									if (startTimerSecondClick) // Double click to go or something
									{
										cameraMoverScript cameraMoverScript =
											objectHit.GetComponent<cameraMoverScript>();

										moverController.justClickedThis(cameraMoverScript.roomID,
											cameraMoverScript.moverID);


										if (cameraMoverScript.gotTwin)
										{
											animateGravityButton();
											
											gotTwinMover = true;

											twinMoveCameraToThisPosition = cameraMoverScript.twinPositionToMoveTo;
											twinRotateCameraToThisPosition = cameraMoverScript.twinRotationToRotateTo;

											moveCameraToThisPosition = cameraMoverScript.positionToMoveTo;
											rotateCameraToThisRotation = cameraMoverScript.rotationToRotateTo;

											distancePivotPoint = cameraMoverScript.distancePivotPoint;

											roomIn = cameraMoverScript.roomID;
											moverIDTwin = cameraMoverScript.twinID;
											moverIDAtMover = cameraMoverScript.moverID;

											moverIDToFloatTo = moverIDTwin;
										}
										else
										{
											stopAnimateGravityButton(); 
											
											gotTwinMover = false;

											moveCameraToThisPosition = cameraMoverScript.positionToMoveTo;
											rotateCameraToThisRotation = cameraMoverScript.rotationToRotateTo;

											distancePivotPoint = cameraMoverScript.distancePivotPoint;
										}

										// History shifts one step, so pinching goes back to the
										// mover that was current before this one.
										previousMoversHit = currentMoverHit;

										currentMoverHit = cameraMoverScript.moverID;

										startRotationTEMP = rotateCameraToThisRotation;

										moveCamera = true;
										rotateCamera = true;

										distanceToTargetAtStart =
											Vector3.Distance(transform.position, moveCameraToThisPosition);

										if (distanceToTargetAtStart > 5f)
										{
											myAudioSource.pitch = 1.2f;
										}
										else if (distanceToTargetAtStart < 2)
										{
											myAudioSource.pitch = 0.8f;
										}
										else
										{
											myAudioSource.pitch = 1;
										}

										if (swoosh)
										{
											myPlayThisSound.playThisOne(0);
										}

										moveToThisObject = moveCameraToThisPosition;

										rotation_deltaAllowedToDragXMin = cameraMoverScript.xCamLimitMin;
										rotation_deltaAllowedToDragXMax = cameraMoverScript.xCamLimitMax;
										rotation_deltaAllowedToDragYMin = cameraMoverScript.yCamLimitMin;
										rotation_deltaAllowedToDragYMax = cameraMoverScript.yCamLimitMax;

										if (inventoryIsActive == true)
										{
											Inventory.GetComponent<InventoryScript>().pressedOpenInventory();
											inventoryIsActive = false;
											hideLareImage();
										}

										// Elevator movers: arrival at this pose triggers the scene
										// change in the travel block.
										if (objectHit.GetComponent<cameraMoverScript>().hissGoingDown == true)
										{
											hissGoingDown = true;
										}
										else if (objectHit.GetComponent<cameraMoverScript>().hissGoingUp == true)
										{
											hissGoingUp = true;
										}

										moverToActivateAgain = objectHit.gameObject;

										if (objectHit.GetComponent<LoadNextLevel>())
										{
											Debug.Log("Laddar nästa level");
											objectHit.GetComponent<LoadNextLevel>().loadSoon();
											fadeOutBlack = true;
										}

										xCum = 0;
										yCum = 0;
									}
									else
									{
										// Arms the double-tap window. Taps in the first 0.08 s
										// after Start do not count.
										if (Time.time - timeThisStarted > 0.08f) {
											startTimerSecondClick = true;

											timeAtFirstClick = Time.time;

											timerForSecondClick = timeAtFirstClick;
										}

										// A single tap on a mover also starts an orbit drag from
										// the current angles.
										rotation_startAngleAtDragX = transform.eulerAngles.x;
										rotation_startAngleAtDragY = transform.eulerAngles.y;

										objectToDrag = null;
										objectToRotate = null;


										hitNothing = true;
									}
								}
								else if (objectHit.tag == "ObjectDummy")
								{
									// ObjectDummy clears hitNothing, so dragging from it neither
									// orbits nor moves anything.
									hitNothing = false;

									if (objectHit.transform.name == "ControllerSliderRoom8")
									{
										GetComponent<MonologScript>().incomingText(8, 1);
									}
								}
								else if (objectHit.tag == "Inventory")
								{
									Debug.Log("inventory");
								}
								else if (objectHit.tag == "Collectable")
								{
									// Pickup rules by id. An 18 whose renderer is already hidden
									// is not picked up again. Ids 18–21 only hide their renderer,
									// or deactivate if specialEmptyBottle. 11 and 17 also set a
									// ThisGameIsDone key to 0, and every other id is destroyed.
									int id = objectHit.GetComponent<CollectableScript>().ID;
									
									// Cute workaround ish. SHOULD ONLY BE USED ON SHITTY BOTTLES
									if (id == 18 && objectHit.GetComponent<MeshRenderer>().enabled == false)
									{
									}
									else
									{
										justPickedUpSomething(id, objectHit);
									}
									
									if (id == 50)
									{
										GetComponent<MonologScript>().incomingTextTop(54);
									}

									if (id == 11)
									{
										PlayerPrefs.SetInt("ThisGameIsDone_ID_307", 0);
										Destroy(objectHit.gameObject);
									}
									else if (id == 17)
									{
										objectHit.GetComponent<MeshRenderer>().enabled = false;
										PlayerPrefs.SetInt("ThisGameIsDone_ID_503", 0);
									}
									else if (id == 18 || id == 19 || id == 20 || id == 21)
									{
										objectHit.GetComponent<MeshRenderer>().enabled = false;
										if (objectHit.GetComponent<CollectableScript>().specialEmptyBottle)
										{
											objectHit.gameObject.SetActive(false);
										}
									}
									else
									{
										Destroy(objectHit.gameObject);
									}
								}
								else if (objectHit.tag == "LetterCollectable")
								{
									// Letters go to the LetterScript under the inventory; the
									// collectable is then told it was taken.
									int letterID = objectHit.GetComponent<LetterCollectableScript>().letterID;
									InventoryGameObject.GetComponent<InventoryScript>().letterParent
										.GetComponent<LetterScript>().justPickedUpLetterID(letterID);

									objectHit.GetComponent<LetterCollectableScript>().gotPickedUp();
									objectHit.GetComponent<LetterCollectableScript>().IJustPickedYouUp();
								}
								else if (objectHit.tag == "NoteCollectable")
								{
									int noteID = objectHit.GetComponent<NotepadCollectable>().noteID;
									bool delay = objectHit.GetComponent<NotepadCollectable>().delay;

									objectHit.GetComponent<NotepadCollectable>().gotPickedUp();

									pickedUpNote(noteID, delay);
								}
								else
								{
									// Any other tag counts as empty space: close the inventory and
									// start an orbit drag.
									if (inventoryIsActive == true)
									{
										Inventory.GetComponent<InventoryScript>().pressedOpenInventory();
										inventoryIsActive = false;
										hideLareImage();
									}

									rotation_startAngleAtDragX = transform.eulerAngles.x;
									rotation_startAngleAtDragY = transform.eulerAngles.y;

									objectToDrag = null;
									objectToRotate = null;


									hitNothing = true;
								}
							}
							else
							{
								if (inventoryIsActive == true)
								{
									Inventory.GetComponent<InventoryScript>().pressedOpenInventory();
									inventoryIsActive = false;
									hideLareImage();
								}

								rotation_startAngleAtDragX = transform.eulerAngles.x;
								rotation_startAngleAtDragY = transform.eulerAngles.y;

								objectToDrag = null;
								objectToRotate = null;

								hitNothing = true;
							}
						}
					}
				}
			}
			else if (Input.touchCount == 2)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if (Input.GetTouch(1).phase == TouchPhase.Moved)
					{
						//check if both touches are are actually moving
						Touch tZero = Input.GetTouch(0);
						Touch tOne = Input.GetTouch(1);

						// Previous positions are rebuilt from this frame's delta, so the gap
						// change covers one frame.
						Vector2 tZeroPrev = tZero.position - tZero.deltaPosition;
						Vector2 tOnePrev = tOne.position - tOne.deltaPosition;

						float oldTouchDistance = (tZeroPrev - tOnePrev).magnitude;
						float currentTouchDistance = (tZero.position - tOne.position).magnitude;

						float deltaDistance = oldTouchDistance - currentTouchDistance;

						// Dividing by width makes the threshold screen-independent.
						deltaDistance /= Screen.width;
						pinchDistance += deltaDistance;

						Debug.Log("JUST PINCHED");
					}
				}
			}

			if (Input.touchCount == 2)
			{
				// The pinch is judged when either finger lifts, and the sum is reset whether or
				// not it passed 0.2.
				if (Input.GetTouch(0).phase == TouchPhase.Ended
				    || Input.GetTouch(0).phase == TouchPhase.Canceled
				    || Input.GetTouch(1).phase == TouchPhase.Ended
				    || Input.GetTouch(1).phase == TouchPhase.Canceled)
				{
					if (pinchDistance > .2f)
					{
						justPinchedCorrectly();
					}

					pinchDistance = 0f;
				}
			}

			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					pinchDistance = 0f;

					firstTouch = true;

					// Fling only if the last moved frame orbited and the final delta exceeds 0.5
					// px on some axis. Releases in the bottom-right corner (below 20% height,
					// right of 80% width) never fling.
					if (accelerateCamera)
					{
						if (Mathf.Abs(Input.GetTouch(0).deltaPosition.x) > .5f ||
						    Mathf.Abs(Input.GetTouch (0).deltaPosition.y) > .5f)
						{
							float a = (Input.GetTouch(0).position.y) * 100 / Screen.height;
							float b = (Input.GetTouch(0).position.x) * 100 / Screen.width;
							if (a < 20 && b > 80)
							{
							}
							else
							{
								moveTheCameraAcceleration = true;
								xAccelerationMovement = Input.GetTouch(0).deltaPosition.x;
								yAccelerationMovement = Input.GetTouch(0).deltaPosition.y;
							}
						}
					}
					else
					{
						moveTheCameraAcceleration = false;
					}

					if (rotatedToMuch)
					{
						rotateBack = true;
						rotatedToMuch = false;
					}

					// More than 8 px of travel counts as a drag: no tap handling, and the
					// double-tap window closes.
					if (distanceMoved > 8)
					{
						startTimerSecondClick = false;
					}
					else
					{
						if (!moveCamera)
						{
							Ray ray = thisCamera.ScreenPointToRay(Input.GetTouch(0).position);
							RaycastHit hit;

							float positionCheckY = (Input.GetTouch(0).position.y) * 100 / Screen.height;
							float positionCheckX = (Input.GetTouch(0).position.x) * 100 / Screen.width;

							bool shouldNotQuit = false;

							// Same dead zones as touch-began, checked again at release position.
							if (positionCheckY < 20 && positionCheckX < 15)
							{
								shouldNotQuit = true;
							}

							if (positionCheckY < 20 && inventoryIsActive)
							{
								shouldNotQuit = true;
							}

							if (Physics.Raycast(ray, out hit) && !shouldNotQuit)
							{
								Transform objectHit = hit.transform;
								
								// A tap on an object with an enabled GotText shows its room and
								// text line.
								if (objectHit.transform.gameObject.GetComponent<GotText>() && objectHit.transform.gameObject.GetComponent<GotText>().enabled)
								{
									GetComponent<MonologScript>().incomingText(hit.transform.gameObject.GetComponent<GotText>().roomID,
										hit.transform.gameObject.GetComponent<GotText>().textID);
								}
								
								
								// Tapping a LevelLoader starts the load and a 0.45 s fade to black
								// once; loadingNext blocks repeats.
								if (objectHit.transform.tag == "LevelLoader" && !loadingNext)
								{
									objectHit.GetComponent<LoadNextLevel>().loadSoon();

									Fader.SetActive(true);
									Fader.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
									Fader.GetComponent<Image>().CrossFadeAlpha(1, 0.45f, false);

									loadingNext = true;

									fadeOutBlack = false;
									fadeInBlack = false;
								}
							}
						}
					}

					distanceMoved = 0;

					// Only the object with IneedToKnowIfYouLetGo gets the callback, checked in the
					// order roll, drag, rotate. The references are cleared after each release, so
					// only the object grabbed for this release can receive it.
					if (needToTellObjectThatILetGo)
					{
						if (objectToRoll)
						{
							objectToRoll.GetComponent<IcanRoll>().IJustLetGo();
						}
						else if (objectToDrag)
						{
							objectToDrag.GetComponent<IcanBeDragged>().IJustLetGo();
						}
						else if (objectToRotate)
						{
							objectToRotate.GetComponent<IcanRotate>().IJustLetGo();
						}
					}

					objectToRoll = null;
					objectToDrag = null;
					objectToRotate = null;

					startRotatingObject = false;
					startDragginObject = false;

					// Item dropped on a matching target. Most ids parent the image under the
					// target. Ids 18, 24, 34, 45 and 17 snap the image back to its parent rect
					// unless their condition holds; 11 in ThirdRoom also snaps back and shows a
					// message after 0.4 s.
					if (itemIsInCorrectPosition)
					{
						myPlayThisSound.playThisOne(2);

						if (itemIDToInstantiate != 18 && itemIDToInstantiate != 24 && itemIDToInstantiate != 34 &&
						    itemIDToInstantiate != 45 && itemIDToInstantiate != 17)
						{
							if (itemIDToInstantiate == 11)
							{
								if (SceneManager.GetActiveScene().name == "ThirdRoom")
								{
									Debug.Log("What");
									Invoke("specialMessageAboutGem", (.4f));
									activeItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
									activeItem.GetComponent<RectTransform>().offsetMax = new Vector2(1, 1);
									activeItem.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
								}
								else
								{
									activeItem.transform.SetParent(CorrectObjectThatInventoryIsHitting.transform);

									Debug.Log(
										"Placerar image från invetory som Child till objecktet, ändra sen");
								}
							}
							else
							{
								activeItem.transform.SetParent(CorrectObjectThatInventoryIsHitting.transform);

								Debug.Log("Placerar image från invetory som Child till objecktet, ändra sen");
							}
						}
						else 
						{
											Debug.Log("Shit");
							if (itemIDToInstantiate == 24)
							{
								if (PlayerPrefs.GetInt("GlueOnStick") == 0)
								{
									
									activeItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
									activeItem.GetComponent<RectTransform>().offsetMax = new Vector2(1, 1);
									activeItem.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
									
									Debug.Log("Resetting postiion");
								}
								else
								{
									activeItem.transform.SetParent(CorrectObjectThatInventoryIsHitting.transform);

									Debug.Log("Placerar objektet som child som måste tas bort sen");
								}
							}
							else if (itemIDToInstantiate == 34)
							{
								if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1501") == 0)
								{
									activeItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
									activeItem.GetComponent<RectTransform>().offsetMax = new Vector2(1, 1);
									activeItem.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
									
									Debug.Log("Resetting postiion");
								}
								else
								{
									activeItem.transform.SetParent(CorrectObjectThatInventoryIsHitting.transform);

									Debug.Log("Child placering, måste tas bort");
								}
							}
							else if (itemIDToInstantiate == 17)
							{
								if (SceneManager.GetActiveScene().name == "ThirdRoom")
								{
									activeItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
									activeItem.GetComponent<RectTransform>().offsetMax = new Vector2(1, 1);
									activeItem.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
								}
								else
								{
									activeItem.transform.SetParent(CorrectObjectThatInventoryIsHitting.transform);
								}
							}
							else
							{
								activeItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
								activeItem.GetComponent<RectTransform>().offsetMax = new Vector2(1, 1);
								activeItem.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
							}
						}

						placeItem = true;

						itemIsInCorrectPosition = false;
						
						letItemFollowFinger = false;

						// Inventory removal: 24 is removed only once GlueOnStick is 1, 34 only
						// once ThisGameIsDone_ID_1501 is 1, and 45 never. 17 and 11 stay in
						// ThirdRoom, and 18 stays in ThirdRoom. Everything else is removed.
						if (itemIDToInstantiate == 18 && SceneManager.GetActiveScene().name == "ThirdRoom"
						    || itemIDToInstantiate == 24)
						{
                            if (itemIDToInstantiate == 24)
							 {
								if (PlayerPrefs.GetInt("GlueOnStick") == 0)
								{
									Debug.Log("Glus is not on");
								}
								else
								{
									InventoryGameObject.GetComponent<InventoryScript>()
										.removeAndSaveInventoryCondition(itemIDToInstantiate);
									Debug.Log("Glus is on");
								}
							}


						}
						else if (itemIDToInstantiate == 34)
						{
							if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1501") == 1)
							{
								InventoryGameObject.GetComponent<InventoryScript>()
									.removeAndSaveInventoryCondition(itemIDToInstantiate);
							}
							else
							{
							}
						}
						else if (itemIDToInstantiate == 45)
						{
							//Inget alls ska hända.
						}
						else if (itemIDToInstantiate == 17)
						{
							if (SceneManager.GetActiveScene().name == "ThirdRoom")
							{
								
							}
							else
							{
								Debug.Log("Resetting LiquidContainer");
								InventoryGameObject.GetComponent<InventoryScript>()
									.removeAndSaveInventoryCondition(itemIDToInstantiate);
							}
						}
						else
						{
							if (itemIDToInstantiate == 11 && SceneManager.GetActiveScene().name == "ThirdRoom")
							{
								
							}
							else
							{
								Debug.Log("Resetting");
								InventoryGameObject.GetComponent<InventoryScript>()
									.removeAndSaveInventoryCondition(itemIDToInstantiate);
							}
						}

						// The flag is cleared and the panel call is made regardless of the flag's
						// previous value.
						inventoryIsActive = false;
						InventoryGameObject.GetComponent<InventoryScript>().pressedOpenInventory();
						hideLareImage();

						if (itemIDToInstantiate == 12)
						{
							PlayerPrefs.SetInt("ThisGameIsDone_ID_307", 1);
						}

						// Target notification: 19 shows a line and sets GlueOnStick instead of
						// completing. 34 completes only after 1501 is done, otherwise it gives a
						// hint. 11 in ThirdRoom reports a wrong gem, and all other ids complete
						// the target.
						if (itemIDToInstantiate == 19)
						{
							GetComponent<MonologScript>().incomingText(8, 2);
							PlayerPrefs.SetInt("GlueOnStick", 1);
						}
						else if (itemIDToInstantiate == 34)
						{
							if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1501") == 1)
							{
								CorrectObjectThatInventoryIsHitting.GetComponent<WaitingForItem>().completed();

								if (!myAudioSource.isPlaying)
								{
									myPlayThisSound.playThisOne(2);
								}
							}
							else
							{
								GetComponent<MonologScript>().incomingText(15, 4);
							}
						}
						else
						{
							if (itemIDToInstantiate == 11 && SceneManager.GetActiveScene().name == "ThirdRoom")
							{
								CorrectObjectThatInventoryIsHitting.GetComponent<WaitingForItem>().wrongGemPlaced();
							}
							else
							{
								CorrectObjectThatInventoryIsHitting.GetComponent<WaitingForItem>().completed();

								if (!myAudioSource.isPlaying)
								{
									myPlayThisSound.playThisOne(2);
								}
							}
						}

						// The prefab is cloned at the final pose, and both done flags are set, so
						// the finishing block runs next frame.
						instantiatedObject = Instantiate(activeItemObject, activeItemsFinalPosition,
							activeItemsFinalRotation);

						doneRotating = true;
						doneMoving = true;

						// Objects already baked into the scene do not need the clone: it is
						// destroyed at once. lookForNameInstead shows the MeshRenderer of the
						// object named tagToLookFor before destroying the clone; 19 keeps its
						// clone and 20 destroys it without showing anything.
						if (activeItemObject.GetComponent<InventoryItemPositionScript>().instantiateBakedObjectInScene
						    && !activeItemObject.GetComponent<InventoryItemPositionScript>()
							    .lookForNameInstead)
						{
							placeItem = false;
							startRotateItemFromInventory = false;
							Destroy(instantiatedObject);
						}
						else if (activeItemObject.GetComponent<InventoryItemPositionScript>().lookForNameInstead)
						{
							if (itemIDToInstantiate == 19)
							{
								// INGET ALLS
							}
							else if (itemIDToInstantiate == 20)
							{
								instantiatedObject.SetActive(false);
								placeItem = false;
								startRotateItemFromInventory = false;
								Destroy(instantiatedObject);
							}
							else
							{
								GameObject.Find(activeItemObject.GetComponent<InventoryItemPositionScript>()
									.tagToLookFor).GetComponent<MeshRenderer>().enabled = true;

								instantiatedObject.SetActive(false);
								placeItem = false;
								startRotateItemFromInventory = false;
								Destroy(instantiatedObject);
							}
						}

						if (itemIDToInstantiate == 11)
						{
							if (SceneManager.GetActiveScene().name == "Second_MiddleRoom_Scene")
							{
								GetComponent<MonologScript>().incomingText(2, 9);
							}
						}
					}
					else if (!itemIsInCorrectPosition && !placeItem)
					{
						// Dropped off target: the image goes back to its inventory button at full
						// opacity, and any queued hint is shown.
						letItemFollowFinger = false;

						if (activeItem)
						{
							activeItem.transform.parent.GetComponent<InventoryButtonScript>().resetThis();
							Image thisImage = activeItem.GetComponent<Image>();
							thisImage.color = new Color(thisImage.color.r, thisImage.color.g, thisImage.color.b,
								1f);
						}

						if (showTextAboutUsingBrickWater)
						{
							GetComponent<MonologScript>().incomingText(8, 14);
							showTextAboutUsingBrickWater = false;
						}

					}
				}
			}

			if (Input.GetMouseButton(0) && Input.touchCount == 0)
			{
				if (startDragginObject)
				{
					// The pointer ray is projected to the grab point's depth, giving a world point
					// that tracks the cursor on a sphere around the camera.
					float intersection = Vector3.Distance(transform.position, firstDraggingPoint);
					Ray rayM = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
					
					Vector3 pos = rayM.origin + (rayM.direction) * intersection;

					if (directionIndexToDrag == 0)
					{
						objectToDrag.transform.position = new Vector3(pos.x, objectToDrag.transform.position.y,
							objectToDrag.transform.position.z);
					}
					else if (directionIndexToDrag == 1)
					{
						objectToDrag.transform.position = new Vector3(objectToDrag.transform.position.x, pos.y,
							objectToDrag.transform.position.z);
					}
					else if (directionIndexToDrag == 2)
					{
						// The z drag uses the offset scheme; the x and y mouse drags copy the
						// projection directly.
						if (firstOffsetDrag == 0)
						{
							firstOffsetDrag = pos.z - firstDraggingPoint.z;
						}

						float howMuchToDrag = (pos.z - firstDraggingPoint.z) - firstOffsetDrag;

						Debug.DrawLine(transform.position, pos);

						objectToDrag.transform.position = new Vector3(objectToDrag.transform.position.x,
							objectToDrag.transform.position.y,
							offsetDragPosition.z + howMuchToDrag);
					}
				}

				if (startRollingObject)
				{
					// Mouse roll uses vertical pointer travel only. Each frame turns by delta ×
					// roll_dragginSpeed × deltaTime × directionOfRoll about rollAxis.
					float intersection = Vector3.Distance(transform.position, objectToRoll.transform.position);
					Ray mouseRay = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
					Vector3 pos = mouseRay.origin + (mouseRay.direction) * (intersection);

					Debug.DrawLine(mouseRay.origin, pos, Color.red);

					if (Vector3.Magnitude(lastRollPoint) == 0)
					{
						lastRollPoint = pos;
					}

					float howMuchToRoll = pos.y - lastRollPoint.y;

					objectToRoll.transform.RotateAround(rollAxis,
						howMuchToRoll * roll_dragginSpeed * Time.deltaTime * directionOfRoll);

					lastRollPoint = pos;
				}
			}

			if (Input.GetMouseButtonUp(0))
			{
				// Mouse release ends all three object modes.
				startRotatingObject = false;
				startDragginObject = false;
				startRollingObject = false;
			}

			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					// Counted on every moved frame, whatever is grabbed, for the tap-vs-drag test
					// on release.
					distanceMoved += Input.GetTouch(0).deltaPosition.magnitude;

					if (startRotatingObject)
					{
						float intersection = Vector3.Distance(thisCamera.transform.position, rotatePivot);
						Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
						// Touch projected to the pivot's depth; the pivot-to-touch vector gives
						// the finger's angle around the pivot.
						Vector3 pos = ray.origin + (ray.direction) * intersection;
						Vector3 pivotToTouch = pos - rotatePivot;
						Debug.DrawRay(rotatePivot, pivotToTouch, Color.red);

						Debug.DrawLine(ray.origin, pos, Color.white);

						var angleToTouch = 0f;

						if (yz)
						{
							// Adding 180 maps Atan2's range to 0–360. Example: pivotToTouch with y
							// 1 and z 0 gives 0 + 180 = 180.
							angleToTouch = Mathf.Atan2(pivotToTouch.z, pivotToTouch.y) * Mathf.Rad2Deg + 180;
						}
						else if (yx)
						{
							angleToTouch = Mathf.Atan2(pivotToTouch.x, pivotToTouch.y) * Mathf.Rad2Deg + 180;
						}

						bool dontCalculate = false;

						// First frame: the offset makes the applied z equal the current z. With
						// a=angle and dir 1, z' = −a + (z + a) = z; with shouldOffsetBeMinus and
						// dir −1, z' = a + (z − a) = z.
						if (startRotation == 0)
						{
							startRotation = angleToTouch;
							if (shouldOffsetBeMinus)
							{
								startRotation = objectToRotate.transform.eulerAngles.z - angleToTouch;
							}
							else
							{
								startRotation = objectToRotate.transform.eulerAngles.z + angleToTouch;
							}
						}
						else if (onlyRotateClockWise)
						{
							// Clockwise-only: the frame applies only if both angles are below 345
							// and the angle grew, so passing through 345–360 freezes the object.
							if (oldAngle < 345 && angleToTouch < 345)
							{
								if ((angleToTouch - oldAngle) > 0)
								{
									dontCalculate = false;
								}
								else
								{
									dontCalculate = true;
								}
							}
							else
							{
								dontCalculate = true;
							}
						}

						if (!dontCalculate)
						{
							objectToRotate.transform.eulerAngles = new Vector3(
								objectToRotate.transform.eulerAngles.x,
								objectToRotate.transform.eulerAngles.y,
								(-angleToTouch * directionOfRotation + startRotation)
							);
						}

						// An offset that came out exactly 0 becomes 1, so the next frame is not
						// treated as a first frame again.
						if (startRotation == 0)
						{
							startRotation = 1;
						}

						oldAngle = angleToTouch;
					}

					if (startRollingObject)
					{
						float intersection = Vector3.Distance(transform.position,
							objectToRoll.transform.position);

						Ray mouseRay =
							UnityEngine.Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

						Vector3 pos = mouseRay.origin + (mouseRay.direction) * (intersection);

						Debug.DrawLine(mouseRay.origin, pos, Color.red);

						float howMuchToRoll = 0;

						if (Vector3.Magnitude(lastRollPoint) == 0)
						{
							lastRollPoint = pos;
						}

						if (axisToDragToRollForUpDown == 0)
						{
							howMuchToRoll = pos.x - lastRollPoint.x;
						}
						else if (axisToDragToRollForUpDown == 1)
						{
							howMuchToRoll = pos.y - lastRollPoint.y;
						}
						else if (axisToDragToRollForUpDown == 2)
						{
							howMuchToRoll = pos.z - lastRollPoint.z;
						}


						// Turns by the movement on the chosen axis times speed, deltaTime and
						// direction.
						objectToRoll.transform.RotateAround(rollAxis,
							howMuchToRoll * roll_dragginSpeed * Time.deltaTime * directionOfRoll);

						lastRollPoint = pos;

						// Objects flagged stopRoll undo the roll they just received.
						if (objectToRoll.GetComponent<IcanRoll>().stopRoll)
						{
							// Applies the same step negated, so the net roll this frame is zero.
							objectToRoll.transform.RotateAround(rollAxis,
								-howMuchToRoll * roll_dragginSpeed * Time.deltaTime * directionOfRoll);
						}
					}

					if (startDragginObject)
					{
						float intersection = Vector3.Distance(transform.position, firstDraggingPoint);
						Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

						Vector3 pos = ray.origin + (ray.direction) * intersection;

						// Drag keeps the object's offset from the first grab point. The result is
						// clamped to the object's min/max on the drag axis. Clamps for an axis are
						// only loaded when IGotClamped is set; otherwise the axis is unbounded.
						if (directionIndexToDrag == 0)
						{
							// Example: grab point x 2.0, object x 1.5. The first move projects to
							// 2.1, so the offset is 0.1 and the drag is 0; a later 2.4 gives a
							// drag of 0.3 and the object at 1.8.
							if (firstOffsetDrag == 0)
							{
								firstOffsetDrag = pos.x - firstDraggingPoint.x;
							}

							float howMuchToDrag = (pos.x - firstDraggingPoint.x) - firstOffsetDrag;

							objectToDrag.transform.position = new Vector3(
								offsetDragPosition.x + howMuchToDrag,
								objectToDrag.transform.position.y, objectToDrag.transform.position.z);


							float xPositionClamp =
								Mathf.Clamp(objectToDrag.transform.position.x, xMinDraggingClamp,
									xMaxDraggingClamp);

							objectToDrag.transform.position = new Vector3(
								xPositionClamp,
								objectToDrag.transform.position.y, objectToDrag.transform.position.z);
						}
						else if (directionIndexToDrag == 1)
						{
							if (firstOffsetDrag == 0)
							{
								firstOffsetDrag = pos.y - firstDraggingPoint.y;
							}

							float howMuchToDrag = (pos.y - firstDraggingPoint.y) - firstOffsetDrag;

							objectToDrag.transform.position = new Vector3(
								objectToDrag.transform.position.x,
								offsetDragPosition.y + howMuchToDrag, objectToDrag.transform.position.z);

							float yPositionClamp = Mathf.Clamp(objectToDrag.transform.position.y,
								yMinDraggingClamp, yMaxDraggingClamp);

							objectToDrag.transform.position = new Vector3(
								objectToDrag.transform.position.x,
								yPositionClamp, objectToDrag.transform.position.z);
						}
						else if (directionIndexToDrag == 2)
						{
							if (firstOffsetDrag == 0)
							{
								firstOffsetDrag = pos.z - firstDraggingPoint.z;
							}

							float howMuchToDrag = (pos.z - firstDraggingPoint.z) - firstOffsetDrag;

							Debug.DrawLine(transform.position, pos);

							objectToDrag.transform.position = new Vector3(objectToDrag.transform.position.x,
								objectToDrag.transform.position.y,
								offsetDragPosition.z + howMuchToDrag);

							float zPositionClamp = Mathf.Clamp(objectToDrag.transform.position.z,
								zMinDraggingClamp, zMaxDraggingClamp);

							objectToDrag.transform.position = new Vector3(objectToDrag.transform.position.x,
								objectToDrag.transform.position.y,
								zPositionClamp);
						}
					}


					// Cleared on every moved frame, then set again only if this frame orbits, so a
					// fling uses only a drag that was still orbiting at the end.
					accelerateCamera = false;

					if (hitNothing)
					{
						// Orbiting needs an empty-space grab and no camera travel, float or
						// last-scene state.
						if (objectRotation && !rotateCamera && !moveCamera 
						                   && !moveCameraFloating
						                   && !rotateCameraFloating 
						                   && !lastThing)
						{
							accelerateCamera = true;

							// Vertical finger speed is capped at 8% of the screen height per frame
							// before scaling. Example: a 1920-tall screen caps deltaY at 153 px (the cap
							// is whole pixels), which gives yMovement 1000×153/1920 ≈ 79.7.
							float deltaY = Input.GetTouch(0).deltaPosition.y;
							float deltaYPercent = 100 * deltaY / Screen.height;

							if (deltaYPercent > 8)
							{
								deltaY = Screen.height * 8 / 100;
							}
							else if (deltaYPercent < -8)
							{
								deltaY = Screen.height * -8 / 100;
							}

							// Horizontal movement scales to 1500 per screen width. Example: 108 px
							// on a 1080-wide screen gives 150.
							float xMovement = 1500 * Input.GetTouch(0).deltaPosition.x / Screen.width;
							float yMovement = 1000 * deltaY / Screen.height;

							if (firstTouch)
							{
								xMovement = xMovement / 20;
								yMovement = yMovement / 20;

								firstTouch = false;
							}

							// Vertical finger movement drives pitch (xCum) and horizontal drives
							// yaw (yCum).
							xCum += rotation_dragginSpeed * yMovement * Time.deltaTime;
							yCum += rotation_dragginSpeed * xMovement * Time.deltaTime;

							float XMovementForThisFrame = rotation_dragginSpeed * yMovement * Time.deltaTime;
							float YMovementForThisFrame = rotation_dragginSpeed * xMovement * Time.deltaTime;

							// These clamps keep the sums in range but do not block the rotation;
							// the angle checks after RotateAround enforce the limits by undoing
							// the step.
							if (xCum > rotation_deltaAllowedToDragXMax ||
							    xCum + XMovementForThisFrame > rotation_deltaAllowedToDragXMax)
							{
								xCum = rotation_deltaAllowedToDragXMax;
							}
							else if (xCum < rotation_deltaAllowedToDragXMin ||
							         xCum + XMovementForThisFrame < rotation_deltaAllowedToDragXMin)
							{
								xCum = rotation_deltaAllowedToDragXMin;
							}

							if (yCum > rotation_deltaAllowedToDragYMax
							    || yCum + YMovementForThisFrame > rotation_deltaAllowedToDragYMax)
							{
								yCum = rotation_deltaAllowedToDragYMax;
							}
							else if (yCum < rotation_deltaAllowedToDragYMin 
							         || yCum + YMovementForThisFrame < rotation_deltaAllowedToDragYMin)
							{
								yCum = rotation_deltaAllowedToDragYMin;
							}

							// Yaw turns around the camera's up axis and pitch around its right
							// axis, both through pivotPoint, so the camera orbits the point in
							// front of it.
							transform.RotateAround(pivotPoint,
								gameObject.transform.up, -YMovementForThisFrame);
							transform.RotateAround(pivotPoint,
								gameObject.transform.right,
								XMovementForThisFrame);

							float clampedCamX = transform.eulerAngles.x;
							float clampedCamY = transform.eulerAngles.y;

							// Euler x below 180 is downward pitch, compared with base + max.
							// Otherwise it is upward pitch stored as 360 + x, compared with 360 +
							// base + min. Example: base 10 and max 45 undo the step at x 57 > 55;
							// min −45 undoes it at 320 < 325.
							if (clampedCamX < 180)
							{
								if (clampedCamX >
								    (rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMax))
								{
									clampedCamX = rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMax;
									transform.RotateAround(pivotPoint,
										gameObject.transform.right,
										-XMovementForThisFrame);
								}
								else
								{
								}
							}
							else
							{
								if (clampedCamX <
								    (360 + rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMin))
								{
									clampedCamX =
										360 + rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMin;
									transform.RotateAround(pivotPoint,
										gameObject.transform.right,
										-XMovementForThisFrame);
								}
								else
								{
								}
							}

							// The yaw is compared as a signed angle from the base yaw, so a view across
							// 0/360 degrees is not taken as far outside the limits.
							if (Mathf.DeltaAngle(rotateCameraToThisRotation.y, clampedCamY) <
							    rotation_deltaAllowedToDragYMin)
							{
								// The step was applied as −Y, so rotating by +Y undoes it.
								clampedCamY = rotateCameraToThisRotation.y + rotation_deltaAllowedToDragYMin;
								transform.RotateAround(pivotPoint,
									gameObject.transform.up, YMovementForThisFrame);
							}
							else if (Mathf.DeltaAngle(rotateCameraToThisRotation.y, clampedCamY) >
							         rotation_deltaAllowedToDragYMax)
							{
								clampedCamY = rotateCameraToThisRotation.y + rotation_deltaAllowedToDragYMax;
								transform.RotateAround(pivotPoint,
									gameObject.transform.up, YMovementForThisFrame);
							}

							// Re-aims at the pivot, then writes back the pitch, set to the limit
							// when it was exceeded. On the roof the roll is forced to −180 so the
							// view stays upside-down.
							transform.LookAt(pivotPoint);
							
							if (walkingOnRoof)
							{
								transform.eulerAngles =
									new Vector3(clampedCamX, transform.eulerAngles.y, -180f);
							}
							else
							{
								transform.eulerAngles = new Vector3(
									clampedCamX,
									transform.eulerAngles.y, transform.eulerAngles.z);
							}

						}
						else
						{
							accelerateCamera = false;
						}

						// Alternative drag mode: absolute angles from the touch-start pose plus
						// the sums. Pitch stops accumulating while |forward.y| exceeds 0.6, and a
						// steep view flags rotatedToMuch for the release ease-back.
						if (originRotation)
						{
							Debug.Log("originRotation");

							// For the y value
							if (transform.forward.y > .6f || transform.forward.y < -.6f)
							{
							}
							else
							{
								xCum = xCum +
								       rotation_dragginSpeed * Input.GetTouch(0).deltaPosition.y *
								       Time.deltaTime;
							}

							yCum = yCum + rotation_dragginSpeed * Input.GetTouch(0).deltaPosition.x *
							       Time.deltaTime;

							if (xCum > rotation_deltaAllowedToDragXMax)
							{
							}
							else if (xCum < rotation_deltaAllowedToDragXMin)
							{
							}

							if (yCum > rotation_deltaAllowedToDragYMax)
							{
								yCum = rotation_deltaAllowedToDragYMax;
							}
							else if (yCum < rotation_deltaAllowedToDragYMin)
							{
								yCum = rotation_deltaAllowedToDragYMin;
							}

							Vector3 thisRotation = transform.eulerAngles;

							float x = rotation_startAngleAtDragX + xCum;

							transform.eulerAngles = new Vector3(x, rotation_startAngleAtDragY - yCum,
								transform.eulerAngles.z);

							if (transform.forward.y > .6f || transform.forward.y < -.6f)
							{
								rotatedToMuch = true;
							}
						}
					}
				}
			}

			if (moveTheCameraAcceleration)
			{
				// Each axis under 0.5 is zeroed; the fling ends when both are zero. Example: a 20
				// px delta shrinks by 1/1.1 per frame and drops under 0.5 after about 39 frames.
				if (Mathf.Abs(yAccelerationMovement) < .5f)
				{
					yAccelerationMovement = 0;
					if (xAccelerationMovement == 0)
					{
						moveTheCameraAcceleration = false;
					}
				}

				if (Mathf.Abs(xAccelerationMovement) < .5f)
				{
					xAccelerationMovement = 0;
					if (yAccelerationMovement == 0)
					{
						moveTheCameraAcceleration = false;
					}
				}

				// Same mapping as the live orbit: the stored vertical delta drives pitch and the
				// horizontal delta drives yaw.
				float xMovement = 1000 * yAccelerationMovement / Screen.height;
				float yMovement = 1500 * xAccelerationMovement / Screen.width;

				if (firstTouch)
				{
					xMovement = xMovement / 20;
					yMovement = yMovement / 20;

					firstTouch = false;
				}

				xCum += rotation_dragginSpeed * xMovement * Time.deltaTime;
				yCum += rotation_dragginSpeed * yMovement * Time.deltaTime;

				float XMovementForThisFrame = rotation_dragginSpeed * xMovement * Time.deltaTime;
				float YMovementForThisFrame = rotation_dragginSpeed * yMovement * Time.deltaTime;

				if (xCum > rotation_deltaAllowedToDragXMax
				    || xCum + XMovementForThisFrame > rotation_deltaAllowedToDragXMax)
				{
					xCum = rotation_deltaAllowedToDragXMax;
				}
				else if (xCum < rotation_deltaAllowedToDragXMin
				         || xCum + XMovementForThisFrame < rotation_deltaAllowedToDragXMin)
				{
					xCum = rotation_deltaAllowedToDragXMin;
				}

				if (yCum > rotation_deltaAllowedToDragYMax
				    || yCum + YMovementForThisFrame > rotation_deltaAllowedToDragYMax)
				{
					yCum = rotation_deltaAllowedToDragYMax;
				}
				else if (yCum < rotation_deltaAllowedToDragYMin
				         || yCum + YMovementForThisFrame < rotation_deltaAllowedToDragYMin)
				{
					yCum = rotation_deltaAllowedToDragYMin;
				}

				transform.RotateAround(pivotPoint,
					gameObject.transform.up, -YMovementForThisFrame);
				transform.RotateAround(pivotPoint,
					gameObject.transform.right,
					XMovementForThisFrame);

				float clampedCamX = transform.eulerAngles.x;
				float clampedCamY = transform.eulerAngles.y;

				if (clampedCamX < 180)
				{
					if (clampedCamX >
					    (rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMax))
					{
						clampedCamX = rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMax;
						transform.RotateAround(pivotPoint,
							gameObject.transform.right,
							-XMovementForThisFrame);
					}
					else
					{
					}
				}
				else
				{
					if (clampedCamX <
					    (360 + rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMin))
					{
						clampedCamX =
							360 + rotateCameraToThisRotation.x + rotation_deltaAllowedToDragXMin;
						transform.RotateAround(pivotPoint,
							gameObject.transform.right,
							-XMovementForThisFrame);
					}
					else
					{
					}
				}

				if (Mathf.DeltaAngle(rotateCameraToThisRotation.y, clampedCamY) <
				    rotation_deltaAllowedToDragYMin)
				{
					clampedCamY = rotateCameraToThisRotation.y + rotation_deltaAllowedToDragYMin;
					transform.RotateAround(pivotPoint,
						gameObject.transform.up, YMovementForThisFrame);
				}
				else if (Mathf.DeltaAngle(rotateCameraToThisRotation.y, clampedCamY) >
				         rotation_deltaAllowedToDragYMax)
				{
					clampedCamY = rotateCameraToThisRotation.y + rotation_deltaAllowedToDragYMax;
					transform.RotateAround(pivotPoint,
						gameObject.transform.up, YMovementForThisFrame);
				}

				transform.LookAt(pivotPoint);

				if (walkingOnRoof)
				{
					transform.eulerAngles = new Vector3(clampedCamX, transform.eulerAngles.y, -180f);
				}
				else
				{
					transform.eulerAngles = new Vector3(clampedCamX,
						transform.eulerAngles.y, transform.eulerAngles.z);
				}

				// Decay is per frame, not per second, so the fling's length in seconds depends on
				// frame rate.
				yAccelerationMovement = yAccelerationMovement / 1.1f;
				xAccelerationMovement = xAccelerationMovement / 1.1f;
			}

			if (rotateCamera)
			{
				// The turn rate is 2×deltaTime divided by the remaining distance, so the turn
				// speeds up as the camera nears its target. At distance 0 the factor is infinite
				// and Slerp clamps it to 1, snapping the rotation.
				float distance = Vector3.Distance(transform.position, moveCameraToThisPosition);
				transform.rotation =
					Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation),
						2 * Time.deltaTime / distance);

				float angleCheck =
					Quaternion.Angle(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation));


				updatePivot();

				if (angleCheck < 0.1f)
				{
					rotateCamera = false;
				}
			}

			if (moveCamera)
			{
				Vector3 velocity = Vector3.zero;
				float distance = Vector3.Distance(transform.position, moveCameraToThisPosition);

				// Once within 1 unit the smooth time shrinks each frame, which shortens the final
				// approach.
				if (distance < 1 && (smoothTime > 0.08f))
				{
					smoothTime = smoothTime * 0.99f;
				}

				transform.position =
					Vector3.SmoothDamp(transform.position, moveCameraToThisPosition, ref velocity,
						smoothTime);

				distance = Vector3.Distance(transform.position, moveCameraToThisPosition);

				updatePivot();

				if (distance < 0.05f)
				{
					moveCamera = false;

					smoothTime = 0.125f;

					// Elevator mover reached: lock input, fade out and load the next scene after 1
					// s while the slide block moves the camera.
					if (hissGoingDown)
					{
						hiss = GameObject.FindGameObjectWithTag("Hiss");
						hiss.GetComponent<HissScript>().up = false;

						deactiveateEverything = true;
						fadeOutBlack = true;
						Invoke("LoadAfterHissLevel", 1);
					}
					else if (hissGoingUp)
					{
						hiss = GameObject.FindGameObjectWithTag("Hiss");
						hiss.GetComponent<HissScript>().hissLevel18();

						deactiveateEverything = true;
						fadeOutBlack = true;
						Invoke("LoadAfterHissLevel2", 1);
					}
				}
			}

			// Float to or from the roof pose at 1 unit per second. Example: a 3-unit float takes 3
			// s.
			if (floatingCameraToRoof)
			{
				if (moveCameraFloating)
				{
					transform.position = Vector3.MoveTowards(transform.position, 
						moveCameraToThisPositionFloating, Time.deltaTime * 1f);
					
					float distance = Vector3.Distance(transform.position, moveCameraToThisPositionFloating);

					updatePivot();
					
					if (distance < 0.01f)
					{
						moveCameraFloating = false;

						// Whichever of move or rotate finishes second ends the float. It then
						// stores the start pose as the next float target and toggles the mover id
						// for the next press.
						if (!rotateCameraFloating)
						{
							floatingCameraToRoof = false;

							twinMoveCameraToThisPosition = floatFromThisPosition;
							twinRotateCameraToThisPosition = floatFromThisRotation;

							if (moverIDToFloatTo == moverIDAtMover)
							{
								moverIDToFloatTo = moverIDTwin;
							}
							else
							{
								moverIDToFloatTo = moverIDAtMover;
							}
						}
					}
				}
				
				if (rotateCameraFloating)
				{
					float distance = Vector3.Distance(transform.position, moveCameraToThisPositionFloating);
					
					// Rotation rate is 1×deltaTime over the remaining distance, the same scheme as
					// normal travel but half as fast.
					transform.rotation =
						Quaternion.Slerp(transform.rotation,
							Quaternion.Euler(rotateCameraToThisRotationFloating),
							1 * Time.deltaTime / distance);

					float angleCheck =
						Quaternion.Angle(transform.rotation,
							Quaternion.Euler(rotateCameraToThisRotationFloating));


					updatePivot();

					if (angleCheck < 0.1f)
					{
						rotateCameraFloating = false;

						if (!moveCameraFloating)
						{
							floatingCameraToRoof = false;
							
							twinMoveCameraToThisPosition = floatFromThisPosition;
							twinRotateCameraToThisPosition = floatFromThisRotation;

							if (moverIDToFloatTo == moverIDAtMover)
							{
								moverIDToFloatTo = moverIDTwin;
							}
							else
							{
								moverIDToFloatTo = moverIDAtMover;
							}
						}
					}
				}			
			}
		}

		// Forced move, running while input is locked. Rotation always eases at 3×deltaTime.
		// Arrival of the position resets the pitch limits to ±30, and once both parts arrive,
		// input is handed back unless trummGame or lastThing holds.
		if (deactiveateEverything && forceEverything)
		{
			Vector3 velocity = Vector3.zero;

			if (moveCamera)
			{
				float distance = Vector3.Distance(transform.position, moveCameraToThisPosition);

				if (distance < 1 && (smoothTime > 0.08f))
				{
					smoothTime = smoothTime * 0.99f;
				}

				transform.position =
					Vector3.SmoothDamp(transform.position, moveCameraToThisPosition, ref velocity,
						smoothTime);

				distance = Vector3.Distance(transform.position, moveCameraToThisPosition);

				updatePivot();

				if (distance < 0.05f)
				{
					smoothTime = 0.125f;

					moveCamera = false;

					resetClamp();
				}
			}

			transform.rotation =
				Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation),
					3 * Time.deltaTime);

			float angleCheck =
				Quaternion.Angle(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation));

			updatePivot();

			if (angleCheck < 0.8f)
			{
				rotateCamera = false;
			}

			if (!moveCamera && !rotateCamera)
			{
				// deactivateSoon also hides the Fader and re-enables input 4 s later, including in
				// the trummGame case.
				Invoke("deactivateSoon", 4f);

				if (!trummGame)
				{
					DeactiveateFader();

					if (!lastThing)
					{
						deactiveateEverything = false;
						forceEverything = false;

						// Room_21 widens the upward pitch limit to −70 after a forced move.
						if (SceneManager.GetActiveScene().name == "Room_21")
						{
							rotation_deltaAllowedToDragXMin = -70;
						}
					}
				}
			}
		}

		// The explosion move: on arrival forceExplosion is cleared so fadeInSoon is queued once.
		if (deactiveateEverything && forceExplosion)
		{
			// Explosion travel is faster than normal: SmoothDamp with smooth time 2×deltaTime and
			// rotation at 5×deltaTime, arriving under 0.3°.
			Vector3 velocity = Vector3.zero;
			if (moveCamera)
			{
				transform.position = Vector3.SmoothDamp(transform.position, moveCameraToThisPosition,
					ref velocity, Time.deltaTime * 2f);
				float distance = Vector3.Distance(transform.position, moveCameraToThisPosition);

				updatePivot();

				if (distance < 0.05f)
				{
					moveCamera = false;
				}
			}

			transform.rotation =
				Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation),
					5 * Time.deltaTime);

			float angleCheck =
				Quaternion.Angle(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation));

			updatePivot();

			if (angleCheck < 0.3f)
			{
				rotateCamera = false;
			}

			if (!moveCamera && !rotateCamera)
			{
				fadeInBlack = false;
				fadeOutBlack = true;
				forceExplosion = false;

				Invoke("fadeInSoon", 5f);
			}
		}

		// Elevator slide at 1 unit per second, only while input is locked after arrival.
		if (hissGoingDown && deactiveateEverything)
		{
			transform.position -= new Vector3(0, 1, 0) * Time.deltaTime;
		}
		else if (hissGoingUp && deactiveateEverything)
		{
			transform.position += new Vector3(0, 1, 0) * Time.deltaTime;
		}

		if (fadeInBlack)
		{
			if (!Fader.activeSelf)
			{
				Fader.SetActive(true);
			}

			// Restarted every frame, toward an alpha of 0.001 over 1 s; the Fader stays active
			// until turnOfFader or DeactiveateFader.
			Fader.GetComponent<Image>().CrossFadeAlpha(.001f, 1, false);
		}

		if (fadeOutBlack)
		{
			fadeInBlack = false;
			// On first activation the alpha starts at 0. When a LevelLoader tap already set up the
			// Fader, this reset is skipped.
			if (!Fader.activeSelf && !loadingNext)
			{
				Fader.SetActive(true);
				Fader.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
			}

			Fader.GetComponent<Image>().CrossFadeAlpha(1, 0.45f, false);
		}

		if (forceRotate)
		{
			// Rotation-only forced turn. Input returns when the angle falls under 0.3°.
			transform.rotation =
				Quaternion.Slerp(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation),
					3 * Time.deltaTime);

			float angleCheck =
				Quaternion.Angle(transform.rotation, Quaternion.Euler(rotateCameraToThisRotation));

			updatePivot();

			if (angleCheck < 0.3f)
			{
				deactiveateEverything = false;
				forceRotate = false;
			}
		}
	}

	/// <summary>
	/// Invoked 4 s after a forced move ends: hides the Fader and re-enables input.
	/// </summary>
	public void deactivateSoon()
	{
		DeactiveateFader();
		deactiveateEverything = false;
	}

	/// <summary>
	/// Resets only the pitch limits, to ±30; the yaw limits keep their values.
	/// </summary>
	public void resetClamp()
	{
		rotation_deltaAllowedToDragXMax = 30;
		rotation_deltaAllowedToDragXMin = -30f;
		updatePivot();
	}

	/// <summary>
	/// Invoked 5 s after the explosion move: fades back in, clears every forced mode, then runs a
	/// forced move to a fixed pose. explosionFade keeps that move silent.
	/// </summary>
	public void fadeInSoon()
	{
		fadeOutBlack = false;
		fadeInBlack = true;

		forceExplosion = false;
		forceEverything = false;
		deactiveateEverything = false;

		DeactiveateFader();

		explosionFade = true;

		forceMoveAndRotationAndNothingElse(new Vector3(-1.588f, 1.72f, -3.47f),
			new Vector3(0, 180, 0));

		GetComponent<MonologScript>().incomingText(3, 9);
	}

	/// <summary>
	/// Hides the Fader and stops both fade directions, so the per-frame CrossFadeAlpha calls stop.
	/// </summary>
	public void DeactiveateFader()
	{
		Fader.SetActive(false);
		fadeInBlack = false;
		fadeOutBlack = false;
	}

	public void LoadAfterHissLevel()
	{
		// Stores position 0, saves play time through HowMuchPlayed, then loads Room_18.
		PlayerPrefs.SetInt("WhatPosition", 0);
		GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
		SceneManager.LoadScene("Room_18");
	}

	public void LoadAfterHissLevel2()
	{
		// Same as LoadAfterHissLevel but stores position 2 and loads ThirdRoom.
		PlayerPrefs.SetInt("WhatPosition", 2);
		GameObject.FindGameObjectWithTag("HowMuchPlayed").GetComponent<HowMuchPlayed>().saveTime();
		SceneManager.LoadScene("ThirdRoom");
	}

	public void stopDraggingMethod()
	{
		startDragginObject = false;
	}

	/// <summary>
	/// Sets a travel target without locking input or resetting limits and sums. The travel runs in
	/// the gated block, so it only progresses while input is enabled.
	/// </summary>
	public void moveCameraToThisPositionMethod(Vector3 pos_, Vector3 rot_)
	{
		moveCamera = true;
		rotateCamera = true;

		distanceToTargetAtStart = Vector3.Distance(transform.position, pos_);

		moveCameraToThisPosition = pos_;
		rotateCameraToThisRotation = rot_;
	}

	/// <summary>
	/// Disables this component, so Update stops running, and hides the main canvas.
	/// </summary>
	public void lastScene()
	{
		lastThing = true;
		GetComponent<CameraScript>().enabled = false;
		myCanvas.SetActive(false);
	}

	/// <summary>
	/// Starts a forced rotate with input locked; the forceRotate block re-enables input on arrival.
	/// </summary>
	public void rotateCameraToThis(Vector3 rot_)
	{
		forceRotate = true;

		rotateCameraToThisRotation = rot_;

		deactiveateEverything = true;

		xCum = 0;
		yCum = 0;
	}

	/// <summary>
	/// Forced move and turn with input locked. The forceEverything block hands input back on
	/// arrival, unless trummGame or lastThing holds.
	/// </summary>
	public void forceMoveAndRotationAndNothingElse(Vector3 pos_, Vector3 rot_)
	{
		myAudioSource.pitch = 1;
		if (!explosionFade && swoosh)
		{
			myPlayThisSound.playThisOne(0);
		}

		deactiveateEverything = true;
		moveCameraToThisPosition = pos_;
		rotateCameraToThisRotation = rot_;

		moveCamera = true;
		rotateCamera = true;

		forceEverything = true;

		xCum = 0;
		yCum = 0;
	}

	/// <summary>
	/// Forced move with a fade to black. In Room_8 trummGame keeps the Fader and the lock after
	/// arrival until deactivateSoon runs 4 s later.
	/// </summary>
	public void forceMoveAndRotationAndNothingElseAndFade(Vector3 pos_, Vector3 rot_)
	{
		deactiveateEverything = true;
		moveCameraToThisPosition = pos_;
		rotateCameraToThisRotation = rot_;

		moveCamera = true;
		rotateCamera = true;

		forceEverything = true;

		xCum = 0;
		yCum = 0;


		fadeOutBlack = true;

		Debug.Log("TrUMMGAMGE SPECIAL");
		if (SceneManager.GetActiveScene().name == "Room_8")
		{
			trummGame = true;
		}
	}

	/// <summary>
	/// Explosion move: narrows the pitch limits to ±30 and uses the forceExplosion block, which
	/// fades out on arrival and calls fadeInSoon 5 s later.
	/// </summary>
	public void forceMoveOnExplosion(Vector3 pos_, Vector3 rot_)
	{
		deactiveateEverything = true;
		moveCameraToThisPosition = pos_;
		rotateCameraToThisRotation = rot_;

		moveCamera = true;
		rotateCamera = true;

		forceExplosion = true;
		forceEverything = false;

		resetClamp();
	}

	/// <summary>
	/// Invoked 0.4 s after item 11 is placed in ThirdRoom.
	/// </summary>
	public void specialMessageAboutGem()
	{
		GetComponent<MonologScript>().incomingText(3, 3);
	}
}
