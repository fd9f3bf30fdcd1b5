/*
 * Drives a motor-rotor puzzle from three lever objects that share this script: an instance with
 * neither leftSpak nor rightSpak set acts as a crank that spins the rotor, the leftSpak instance
 * slides it along z, and the rightSpak instance moves it along y. Each instance reads its own z
 * rotation every frame and turns the change since the last frame into motion, so zrotPrev must be
 * saved at the end of each branch. The right lever decides when the rotor sits in the hole and
 * pushes that state to the other two through intheHole. Once the crank spins fast enough in the
 * hole, the batteries fill, the laser game is powered and completion is saved to PlayerPrefs;
 * later calls unlock doors and swing doorLeft open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The role is fixed by leftSpak and rightSpak; if both are set, only the leftSpak code runs in
/// Start and Update.
/// </summary>
public class Cable_Game_Spak : MonoBehaviour {
	
	/// <summary>
	/// The object every role acts on: the crank rotates it, the left lever shifts its z and the
	/// right lever shifts its y.
	/// </summary>
	public GameObject motorRotor;
	
	/// <summary>
	/// The range checks in Update can only match when the z positions run rightLimit &lt;
	/// motorRightLimit &lt; holeRightLimit ≤ holeLeftLimit &lt; motorLeftLimit &lt; leftLimit.
	/// </summary>
	public GameObject leftLimit;
	public GameObject rightLimit;
	public GameObject motorHeightLimit;
	public GameObject heightLimit;
	public GameObject bottomLimit;
	public GameObject motorLeftLimit;
	public GameObject motorRightLimit;
	public GameObject holeLeftLimit;
	public GameObject holeRightLimit;

	/// <summary>
	/// Current and previous z Euler angle of this object, in degrees from 0 to 360; their
	/// difference drives all lever motion.
	/// </summary>
	private float zrot;
	private float zrotPrev;

	/// <summary>
	/// Crank speed, applied as degrees of rotor rotation per frame.
	/// </summary>
	private float rotationDirection;
	private float horisontalDirection;
	private float verticalDirection;

	private bool brake;
	/// <summary>
	/// Written by the right lever through intheHole; it freezes left-lever motion and lets the
	/// crank charge the batteries.
	/// </summary>
	private bool inTheHole;

	public bool leftSpak;
	public bool rightSpak;

	/// <summary>
	/// Once true, Update ignores lever input, and pressedAButton becomes active.
	/// </summary>
	public bool gameOver;

	/// <summary>
	/// Battery segments, lit one per band of 3 units of crank speed.
	/// </summary>
	public GameObject batt1;
	public GameObject batt2;
	public GameObject batt3;
	public GameObject batt4;
	public GameObject batt5;
	public GameObject batt6;
	public GameObject batt7;
	public GameObject batt8;

	public GameObject rot1;
	public GameObject rot2;

	public GameObject finalRotorPosition;

	/// <summary>
	/// Suffix of the PlayerPrefs key the crank reads and writes to remember completion.
	/// </summary>
	public int myPuzzleID;

	public GameObject leftSpakObject;
	public GameObject rightSpakObject;

	public GameObject vevSpak;

	public GameObject doneLigth;
	public GameObject doneLightDoor1;
	public GameObject doneLightDoor2;
	public GameObject doneLightDoor1Red;
	public GameObject lock1;
	public GameObject lock2;
	public GameObject electricParticles;
	public GameObject lightOnLaserGame;

	public GameObject laserParent;
	public GameObject doorLeft;

	public bool newElSladdInPlace;

	/// <summary>
	/// Marks the final cable as placed, opens both locks and, after 2 seconds, starts the door
	/// swing; setting superGameOver stops pressedAButton from toggling the lights back.
	/// </summary>
	public void elsladdInPlace(){
		newElSladdInPlace = true;
		doneLightDoor1.SetActive(true);
		openSecondLock();
		superGameOver = true;

		// Invoke finds the method by name, so renaming startDoorSoon breaks the delayed opening.
		Invoke("startDoorSoon",2f);
	}

	/// <summary>
	/// Hands the door swing to Update and starts its sound, which Update stops when the swing ends.
	/// </summary>
	public void startDoorSoon(){
		openDoor = true;
		GetComponent<PlayThisSound>().playThisSound();

	}

	/// <summary>
	/// Door angle turned so far, in degrees; it is never reset.
	/// </summary>
	float cum;

	bool superGameOver;

	bool openDoor;

	/// <summary>
	/// Puts the door straight into its opened pose: the same 10 degrees the swing in Update
	/// reaches, with the collider enabled.
	/// </summary>
	public void startOpen(){
		doorLeft.transform.Rotate(new Vector3(0,0,10));
		doorLeft.GetComponent<Collider>().enabled = true;
	}

	public void startClosed(){
		doorLeft.GetComponent<Collider>().enabled = false;
	}

	/// <summary>
	/// Only the crank restores saved progress; the levers just check whether puzzle 202 is done and
	/// lock themselves if so.
	/// </summary>
	void Start () {
		zrotPrev = 0f;

		if((!leftSpak && !rightSpak)){
			doneLigth.SetActive(false);
			doneLightDoor1.SetActive(false);
			doneLightDoor2.SetActive(false);
			doneLightDoor1Red.SetActive(false);
			electricParticles.SetActive(false);
			lightOnLaserGame.SetActive(false);




			batt1.SetActive(false);
			batt2.SetActive(false);
			batt3.SetActive(false);
			batt4.SetActive(false);
			batt5.SetActive(false);
			batt6.SetActive(false);
			batt7.SetActive(false);
			batt8.SetActive(false);	

			// A Reset flag of 1 clears this puzzle's saved completion before it is read below.
			if(PlayerPrefs.GetInt("Reset") == 1){
				PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 0);
			}

			// Restores the solved state without replaying the puzzle: all batteries lit, laser
			// powered, rotor moved to its final spot and marked as in the hole.
			if((PlayerPrefs.GetInt("ThisGameIsDone_ID_"+myPuzzleID)) == 1){
				batt1.SetActive(true);
				batt2.SetActive(true);
				batt3.SetActive(true);
				batt4.SetActive(true);
				batt5.SetActive(true);
				batt6.SetActive(true);
				batt7.SetActive(true);
				batt8.SetActive(true);

				startConstantSpin = true;


				doneLigth.SetActive(true);
				doneLightDoor1Red.SetActive(true);
				lightOnLaserGame.SetActive(true);
				laserParent.GetComponent<SecondLevel_Laser_LengthAndAngle>().electricyActivated();
				gameOver = true;
				rot1.GetComponent<Collider>().enabled = false;
				rot2.GetComponent<Collider>().enabled = false;
				motorRotor.transform.position = finalRotorPosition.transform.position;
				inTheHole = true;
			}
		}else
		if(leftSpak){
			// These levers read a fixed key with id 202, not myPuzzleID.
			if((PlayerPrefs.GetInt("ThisGameIsDone_ID_202")) == 1){
				gameOver = true;
			}
		}else if(rightSpak){
			if((PlayerPrefs.GetInt("ThisGameIsDone_ID_202")) == 1){
				gameOver = true;
			}
		}
	}

	/// <summary>
	/// Called by the right lever on itself, the left lever and the crank so that all three agree on
	/// the hole state.
	/// </summary>
	public void intheHole(bool set){
		inTheHole = set;
	}

	void Update ()
	{

		// 25 degrees per frame, so the spin speed depends on frame rate.
		if(startConstantSpin){
			motorRotor.transform.Rotate(new Vector3(0,0,25));
		}

		if(openDoor){
			// Turns 5 degrees per second; after cum passes 10, about 2 seconds later, the swing
			// stops and the door collider is enabled.
			doorLeft.transform.Rotate(new Vector3(0,0,1)*Time.deltaTime*5f);
			cum += Time.deltaTime*5f;
			if(cum > 10){
				openDoor = false;
				doorLeft.GetComponent<Collider>().enabled = true;
				GetComponent<PlayThisSound>().stopPlayingThisSound();
			}
		}

		if(!gameOver){
			if(!leftSpak && !rightSpak){
				zrot = transform.eulerAngles.z;
				// Speed changes by 0.15 per frame of turning, not scaled by deltaTime; turning
				// back slows or reverses the rotor.
				if(zrot - zrotPrev > 0){
					rotationDirection += 0.15f;
					brake = false;
				}else
				if(zrot - zrotPrev < 0){
					rotationDirection -= 0.15f;
					brake = false;
				}else 
				if(zrot == zrotPrev){
					brake = true;
				}
				if(brake){
					// Decays by 1/400 of itself per still frame, e.g. 20 becomes 19.95, and snaps
					// to 0 under 0.001.
					rotationDirection =  rotationDirection - rotationDirection / 400f;
					if(Mathf.Abs(rotationDirection) < 0.001f){
						rotationDirection =0f;
						brake = false;
					}
				}
				// The rotor spins at this speed wherever it is; only the battery check needs the
				// hole.
				motorRotor.transform.Rotate(new Vector3(0f,0f,rotationDirection));
				if(inTheHole){
					// Each band of 3 lights one more battery. A speed exactly on a boundary (3, 6,
					// …) or between 21 and 23 matches no branch, so the previous frame's display
					// stays.
					if(Mathf.Abs(rotationDirection) < 3){
						batt1.SetActive(true);
						batt2.SetActive(false);
						batt3.SetActive(false);
						batt4.SetActive(false);
						batt5.SetActive(false);
						batt6.SetActive(false);
						batt7.SetActive(false);
						batt8.SetActive(false);
					}
					else if(Mathf.Abs(rotationDirection) < 6 && Mathf.Abs(rotationDirection) > 3){
						batt1.SetActive(true);
						batt2.SetActive(true);
						batt3.SetActive(false);
						batt4.SetActive(false);
						batt5.SetActive(false);
						batt6.SetActive(false);
						batt7.SetActive(false);
						batt8.SetActive(false);
					}
					else if(Mathf.Abs(rotationDirection) < 9 && Mathf.Abs(rotationDirection) > 6){
						batt1.SetActive(true);
						batt2.SetActive(true);
						batt3.SetActive(true);
						batt4.SetActive(false);
						batt5.SetActive(false);
						batt6.SetActive(false);
						batt7.SetActive(false);
						batt8.SetActive(false);
					}
					else if(Mathf.Abs(rotationDirection) < 12 && Mathf.Abs(rotationDirection) > 9){
						batt1.SetActive(true);
						batt2.SetActive(true);
						batt3.SetActive(true);
						batt4.SetActive(true);
						batt5.SetActive(false);
						batt6.SetActive(false);
						batt7.SetActive(false);
						batt8.SetActive(false);
					}
					else if(Mathf.Abs(rotationDirection) < 15 && Mathf.Abs(rotationDirection) > 12){
						batt1.SetActive(true);
						batt2.SetActive(true);
						batt3.SetActive(true);
						batt4.SetActive(true);
						batt5.SetActive(true);
						batt6.SetActive(false);
						batt7.SetActive(false);
						batt8.SetActive(false);
					}
					else if(Mathf.Abs(rotationDirection) < 18 && Mathf.Abs(rotationDirection) > 15){
						batt1.SetActive(true);
						batt2.SetActive(true);
						batt3.SetActive(true);
						batt4.SetActive(true);
						batt5.SetActive(true);
						batt6.SetActive(true);
						batt7.SetActive(false);
						batt8.SetActive(false);
					}
					else if(Mathf.Abs(rotationDirection) < 21 && Mathf.Abs(rotationDirection) > 18){
						batt1.SetActive(true);
						batt2.SetActive(true);
						batt3.SetActive(true);
						batt4.SetActive(true);
						batt5.SetActive(true);
						batt6.SetActive(true);
						batt7.SetActive(true);
						batt8.SetActive(false);
					}
					else if(Mathf.Abs(rotationDirection) > 23){
						batt1.SetActive(true);
						batt2.SetActive(true);
						batt3.SetActive(true);
						batt4.SetActive(true);
						batt5.SetActive(true);
						batt6.SetActive(true);
						batt7.SetActive(true);
						batt8.SetActive(true);


						doneLigth.SetActive(true);
						doneLightDoor1Red.SetActive(true);
						lightOnLaserGame.SetActive(true);
						laserParent.GetComponent<SecondLevel_Laser_LengthAndAngle>().electricyActivated();
						gameOver = true;
						startConstantSpin = true;
						rot1.GetComponent<Collider>().enabled = false;
						rot2.GetComponent<Collider>().enabled = false;
						// Saved under myPuzzleID so that Start can restore the solved state.
						PlayerPrefs.SetInt("ThisGameIsDone_ID_"+myPuzzleID, 1);
					}
				}
				// Needed every frame; without it the next frame's difference would measure from an
				// older angle.
				zrotPrev = zrot;
			}
			if(leftSpak){

				zrot = transform.eulerAngles.z;
				// Turning toward a larger angle moves the rotor toward smaller z, e.g. 30 → 32
				// gives (30 − 32) / 20 = −0.1, and clamping caps the step at 0.2 units per second.
				if(zrot - zrotPrev > 0){
					// zrotPrev is 0 right after Start, so a fixed 0.1 step is used instead of a
					// difference measured from 0.
					if(zrotPrev != 0){
						horisontalDirection = zrotPrev - zrot;
						horisontalDirection = horisontalDirection / 20;
						horisontalDirection = Mathf.Clamp(horisontalDirection, -0.2f, 0f);
					}else{
						horisontalDirection = -0.1f;
					}
				}else
				if(zrot - zrotPrev < 0){
					if(zrotPrev != 0){
						horisontalDirection = zrotPrev - zrot;
						horisontalDirection = horisontalDirection / 20;
						horisontalDirection = Mathf.Clamp(horisontalDirection, 0f, 0.2f);
					}else{
						horisontalDirection = 0.1f;
					}
				}else 
				if(zrot == zrotPrev){
					horisontalDirection = 0f;
				}

				// While the rotor is in the hole, it can't slide sideways.
				if(!inTheHole){
					motorRotor.transform.position += new Vector3(0f,0f,horisontalDirection) * Time.deltaTime;
					if(zrot != zrotPrev){
						// Keeps z between rightLimit and leftLimit, and only on frames when the
						// lever turned.
						float newPosition = Mathf.Clamp(motorRotor.transform.position.z, rightLimit.transform.position.z, leftLimit.transform.position.z);
						motorRotor.transform.position = new Vector3(motorRotor.transform.position.x, motorRotor.transform.position.y, newPosition);

						// At or below motorHeightLimit, the rotor may not sit between
						// motorRightLimit and motorLeftLimit: from more than 0.1 past the right
						// edge it is pushed to motorLeftLimit.
						if(motorRotor.transform.position.y <= motorHeightLimit.transform.position.y){
							if(motorRotor.transform.position.z < motorLeftLimit.transform.position.z){
								if(motorRotor.transform.position.z > (motorRightLimit.transform.position.z + 0.1f)){
									float newPosition2 = Mathf.Clamp(motorRotor.transform.position.z, motorLeftLimit.transform.position.z, leftLimit.transform.position.z);
									motorRotor.transform.position = new Vector3(motorRotor.transform.position.x, motorRotor.transform.position.y, newPosition2);
								}
							}
						}
						// Within 0.1 of motorRightLimit, it is pushed back to that edge instead.
						if(motorRotor.transform.position.y <= motorHeightLimit.transform.position.y){
							if(motorRotor.transform.position.z > motorRightLimit.transform.position.z){
								if(motorRotor.transform.position.z < motorLeftLimit.transform.position.z){
									float newPosition2 = Mathf.Clamp(motorRotor.transform.position.z, rightLimit.transform.position.z, motorRightLimit.transform.position.z);
									motorRotor.transform.position = new Vector3(motorRotor.transform.position.x, motorRotor.transform.position.y, newPosition2);
								}
							}
						}
					}

				}
				zrotPrev = zrot;
			}else if(rightSpak){
				zrot = transform.eulerAngles.z;
				if(zrot - zrotPrev > 0){
					if(zrotPrev != 0){
						verticalDirection = zrotPrev - zrot;
						verticalDirection = verticalDirection / 20;
						verticalDirection = Mathf.Clamp(verticalDirection, -0.2f, 0f);
					}else{
						verticalDirection = -0.1f;
					}
				}else
				if(zrot - zrotPrev < 0){
					if(zrotPrev != 0){
						verticalDirection = zrotPrev - zrot;
						verticalDirection = verticalDirection / 20;
						verticalDirection = Mathf.Clamp(verticalDirection, 0f, 0.2f);
					}else{
						verticalDirection = 0.1f;
					}
				}else 
				if(zrot == zrotPrev){
					verticalDirection = 0f;
				}


				// Same sign and scaling as the left lever, applied to height.
				motorRotor.transform.position += new Vector3(0f,verticalDirection,0f) * Time.deltaTime;
				if(zrot != zrotPrev){
					float newPosition = Mathf.Clamp(motorRotor.transform.position.y, bottomLimit.transform.position.y, heightLimit.transform.position.y);
					motorRotor.transform.position = new Vector3(motorRotor.transform.position.x, newPosition, motorRotor.transform.position.z);
					// Beside the hole, between a hole edge and the motor wall, the rotor is held
					// just above motorHeightLimit, so it can drop only through the opening.
					if(motorRotor.transform.position.z >= holeLeftLimit.transform.position.z && motorRotor.transform.position.z < motorLeftLimit.transform.position.z){
						float newPosition2 = Mathf.Clamp(motorRotor.transform.position.y, motorHeightLimit.transform.position.y+0.01f, heightLimit.transform.position.y);
						motorRotor.transform.position = new Vector3(motorRotor.transform.position.x, newPosition2, motorRotor.transform.position.z);
					}else
					if(motorRotor.transform.position.z < holeRightLimit.transform.position.z && motorRotor.transform.position.z > motorRightLimit.transform.position.z){
						float newPosition2 = Mathf.Clamp(motorRotor.transform.position.y, motorHeightLimit.transform.position.y+0.01f, heightLimit.transform.position.y);
						motorRotor.transform.position = new Vector3(motorRotor.transform.position.x, newPosition2, motorRotor.transform.position.z);
					}else
					if(motorRotor.transform.position.z >= holeRightLimit.transform.position.z && motorRotor.transform.position.z <= holeLeftLimit.transform.position.z && motorRotor.transform.position.y < motorHeightLimit.transform.position.y){
						inTheHole = true;
						leftSpakObject.GetComponent<Cable_Game_Spak>().intheHole(true);
						vevSpak.GetComponent<Cable_Game_Spak>().intheHole(true);
					}else{
						inTheHole = false;
						leftSpakObject.GetComponent<Cable_Game_Spak>().intheHole(false);
						vevSpak.GetComponent<Cable_Game_Spak>().intheHole(false);
					}
				}
				zrotPrev = zrot;
			}
		}
	}

	/// <summary>
	/// Opens both locks for the placed cable and switches the door lights; the red light is turned
	/// off here.
	/// </summary>
	public void openSecondLock(){
		lock1.GetComponent<SecondLevel_LockOpener>().openMeForBecauseSladd();
		lock2.GetComponent<SecondLevel_LockOpener>().openMeForBecauseSladd();
		electricParticles.SetActive(false);
		doneLightDoor2.SetActive(true);
		doneLightDoor2.SetActive(true);
		doneLightDoor1Red.SetActive(false);
	}

	/// <summary>
	/// Works only between solving the crank puzzle and placing the final cable: it toggles the
	/// lights and particles and asks lock1 to open.
	/// </summary>
	public void pressedAButton(){
		if(gameOver && !superGameOver){	
			doneLightDoor1.SetActive(!doneLightDoor1.activeSelf);
			doneLightDoor1Red.SetActive(!doneLightDoor1Red.activeSelf);
			electricParticles.SetActive(!electricParticles.activeSelf);
			lock1.GetComponent<SecondLevel_LockOpener>().openMe();
		}
	}

	/// <summary>
	/// Set when the puzzle is solved or restored; from then on Update spins the rotor on its own.
	/// </summary>
	bool startConstantSpin;
	float lastPlayAngle;
	public AudioSource myAudioSource;
	public AudioClip doorSound;
}
