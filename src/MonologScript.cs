/*
 * Shows timed on-screen text: a bottom monologue line chosen by room and text ID, and a top label
 * chosen by an item or hint ID. incomingText and incomingTextTop activate their panel, set an
 * absolute Time.time deadline and pick a string from if/else chains, some of which read
 * PlayerPrefs progress flags. Update runs every frame and hides each panel once its deadline has
 * passed, so nothing has to be closed by hand. pleaseActivate and pleaseDeActivate keep two flags,
 * one for being near a bottle and one for the inventory view, and keep the ingredients panel open
 * while either flag is set. Top ID 17 reuses pleaseActivate(3) to show the stored bottle contents.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonologScript : MonoBehaviour {
    /// <summary>
    /// Any Inspector value is replaced in Start by the Text found through the "MonologText" tag.
    /// </summary>
    public Text myText;
    /// <summary>
    /// Receives the label built in incomingTextTop; topTextObject is the object that is shown and
    /// hidden around it.
    /// </summary>
    public Text topTextText;
    /// <summary>
    /// Header of the ingredients panel, written by pleaseActivate for ids 2 and 3; id 1 leaves
    /// whatever header was set last.
    /// </summary>
    public Text bottleOrCopperText;
    /// <summary>
    /// Visibility of the bottom monologue is controlled through this object, not through myText; it
    /// is located by tag in Start.
    /// </summary>
    public GameObject myTextBackground;

    /// <summary>
    /// Activated by incomingTextTop and deactivated by Update once timeOutTop has passed, or
    /// directly for ID 17 when the bottle has contents.
    /// </summary>
    public GameObject topTextObject;

    /// <summary>
    /// Absolute Time.time deadline for the bottom text. Example: incomingText at Time.time 10 sets
    /// 15, and Update hides the background on the first frame after 15.
    /// </summary>
    float timeOut;
    /// <summary>
    /// Deadline for the top label. Its default of 0 means Update hides topTextObject as soon as
    /// Time.time passes zero, until incomingTextTop sets a later value.
    /// </summary>
    float timeOutTop;

    string text;
    string textTop;

    /// <summary>
    /// Holds the id from the most recent pleaseActivate call; pleaseDeActivate does not reset it.
    /// </summary>
    public int condition;
    public int deactivateCondition;

    /// <summary>
    /// Set by pleaseActivate(3). The ingredients panel stays visible while this or closeToBottle is
    /// true.
    /// </summary>
    bool clickInInventory;
    /// <summary>
    /// Shared by ids 1 and 2, so deactivating either one clears it.
    /// </summary>
    bool closeToBottle;

    //Easter eggs
    int easterCounter;
    /// <summary>
    /// Counts presses of room 20 text 9 for the lifetime of this component and selects which line
    /// is shown; nothing in this class resets it.
    /// </summary>
    int gravityCounter;

    /// <summary>
    /// Shown for pleaseActivate ids 2 and 3, hidden for id 1 and by pleaseDeActivate(3).
    /// </summary>
    public GameObject smallText;

    /// <summary>
    /// Must carry a TopIngredientsUIScript, because GetComponent results are used without a null
    /// check.
    /// </summary>
    public GameObject topIngredientsObject;
    /// <summary>
    /// Must carry an EmptyBottleScript for pleaseActivate ids 1 and 2.
    /// </summary>
    public GameObject questionObject;

	// Use this for initialization
	void Start () {
        // FindGameObjectWithTag returns null when no object has the tag, and the GetComponent call
        // then throws, so the scene must contain a "MonologText" object with a Text component.
        myText = GameObject.FindGameObjectWithTag("MonologText").GetComponent<Text>();
        myTextBackground = GameObject.FindGameObjectWithTag("BottomTextBackground");
        // Keeps the bottom panel hidden until the first incomingText call turns it on.
        myTextBackground.SetActive(false);
    }
    
    /// <summary>
    /// Hides the panel directly without clearing closeToBottle or clickInInventory, so a later
    /// pleaseDeActivate still sees the old flags.
    /// </summary>
    public void deactivateTopIngredients() {
        topIngredientsObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        // Polling the deadline means each new incomingText call extends the display simply by
        // moving timeOut forward. The comparison is strict, so a deadline set to the current time
        // hides on the next frame.
        if (Time.time > timeOut) {
            myTextBackground.SetActive(false);
        }

        // Same deadline check for the top label, using timeOutTop.
        if (Time.time > timeOutTop) {
            topTextObject.SetActive(false);
        }
    }

    /// <summary>
    /// IDs 0, 1, 2 and 99 are ignored completely and leave the current label and deadline as they
    /// are. Any other ID shows the panel for at least 3 seconds; an ID that no branch matches, such
    /// as 60, shows an empty label for 3 seconds.
    /// </summary>
    public void incomingTextTop(int textIDToShow) {
        if (textIDToShow != 1 && textIDToShow != 2 && textIDToShow != 99 && textIDToShow != 0) {
            topTextObject.SetActive(true);
            // Default display time of 3 seconds. The checkpoint, tutorial and container branches
            // overwrite it after this line.
            timeOutTop = Time.time+3;
            textTop = string.Empty;
            string topTextString = string.Empty;

            // Each branch only fills topTextString, and the result is written once at the end. IDs
            // 3 and 23 both produce the same label.
            if (textIDToShow == 3)
            {
                topTextString = "Key";
            }
            else if (textIDToShow == 4)
            {
                topTextString = "Some egyptian piece";
            }
            else if (textIDToShow == 5)
            {
                topTextString = "Cog";
            }
            else if (textIDToShow == 6)
            {
                topTextString = "Gem";
            }
            else if (textIDToShow == 7)
            {
                topTextString = "Stone tablet";
            }
            else if (textIDToShow == 8)
            {
                topTextString = "Star shaped key";
            }
            else if (textIDToShow == 9)
            {
                topTextString = "Lens";
            }
            else if (textIDToShow == 10)
            {
                topTextString = "Small lever";
            }
            else if (textIDToShow == 11)
            {
                topTextString = "Yellow gem but it's not shining";
            }
            else if (textIDToShow == 12)
            {
                topTextString = "Yellow shining gem";
            }
            else if (textIDToShow == 13)
            {
                topTextString = "Lever";
            }
            else if (textIDToShow == 14)
            {
                topTextString = "Red pyramid";
            }
            else if (textIDToShow == 15)
            {
                topTextString = "Strange looking lever";
            }
            else if (textIDToShow == 16)
            {
                topTextString = "Metal piece";
            }
            else if (textIDToShow == 17)
            {
                // GetString returns an empty string when the key is missing, so a missing key and
                // the "1000000" value are both treated as an empty container and get a plain
                // label.
                if (PlayerPrefs.GetString("IngredientsInBottle").Length == 0 || PlayerPrefs.GetString("IngredientsInBottle") == "1000000")
                {
                    topTextString = "Large empty container";
                }
                else {
                    // The label panel is hidden and the ingredients panel takes its place.
                    // topTextString stays empty, so the write at the end clears the hidden label.
                    topTextObject.SetActive(false);
                    // Sets clickInInventory, shows the ingredients panel, marks it as opened from
                    // the inventory and sets the "liquid container" header.
                    pleaseActivate(3);
                    topIngredientsObject.GetComponent<TopIngredientsUIScript>().frominventory = true;
                    string ingredStringThisTime = PlayerPrefs.GetString("IngredientsInBottle");
                    topIngredientsObject.GetComponent<TopIngredientsUIScript>().flameText.text = ingredStringThisTime[1].ToString();
                    topIngredientsObject.GetComponent<TopIngredientsUIScript>().ballText.text = ingredStringThisTime[2].ToString();
                    topIngredientsObject.GetComponent<TopIngredientsUIScript>().cloverText.text = ingredStringThisTime[3].ToString();
                    topIngredientsObject.GetComponent<TopIngredientsUIScript>().triangleText.text = ingredStringThisTime[4].ToString();
                    topIngredientsObject.GetComponent<TopIngredientsUIScript>().linesText.text = ingredStringThisTime[5].ToString();
                    topIngredientsObject.GetComponent<TopIngredientsUIScript>().ballsText.text = ingredStringThisTime[6].ToString();
                    // This deadline only controls topTextObject, which was hidden above; the
                    // ingredients panel closes through pleaseDeActivate or
                    // deactivateTopIngredients.
                    timeOutTop = Time.time + 20;
                }
            }
            else if (textIDToShow == 18)
            {
                topTextString = "Small empty glass bottle";
            }
            else if (textIDToShow == 19)
            {
                topTextString = "Bottle of glue";
            }
            else if (textIDToShow == 20)
            {
                topTextString = "Bottle of perfume";
            }
            else if (textIDToShow == 21)
            {
                topTextString = "Bottle of... Something";
            }
            else if (textIDToShow == 22)
            {
                topTextString = "Gear lock";
            }
            else if (textIDToShow == 23)
            {
                topTextString = "Key";
            }
            else if (textIDToShow == 24)
            {
                topTextString = "Mallet";
            }
            else if (textIDToShow == 25)
            {
                topTextString = "Lead ball with hole";
            }
            else if (textIDToShow == 26)
            {
                topTextString = "NaN";
            }
            else if (textIDToShow == 27)
            {
                topTextString = "Spinning handle";
            }
            else if (textIDToShow == 28)
            {
                topTextString = "Shattered brick";
            }
            else if (textIDToShow == 29)
            {
                topTextString = "Star map";
            }
            else if (textIDToShow == 30)
            {
                topTextString = "Strange metal device";
            }
            else if (textIDToShow == 31)
            {
                topTextString = "Scarab";
            }
            else if (textIDToShow == 32)
            {
                topTextString = "Heart of the Pyramid";
            }
            else if (textIDToShow == 33)
            {
                topTextString = "Small hatch door";
            }
            else if (textIDToShow == 34)
            {
                topTextString = "Lighter";
            }
            else if (textIDToShow == 35)
            {
                topTextString = "Magnet";
            }
            else if (textIDToShow == 36)
            {
                topTextString = "Knife";
            }
            else if (textIDToShow == 37)
            {
                topTextString = "Golden object";
            }
            else if (textIDToShow == 38)
            {
                topTextString = "Lead ball";
            }
            else if (textIDToShow == 39)
            {
                topTextString = "Eye of Ka";
            }
            else if (textIDToShow == 40)
            {
                topTextString = "Handle";
            }
            else if (textIDToShow == 41)
            {
                topTextString = "Decorated key";
            }
            else if (textIDToShow == 42)
            {
                topTextString = "Brick";
            }
            else if (textIDToShow == 43)
            {
                topTextString = "Chest of Anubis";
            }
            else if (textIDToShow == 44)
            {
                topTextString = "Metal wire";
            }
            else if (textIDToShow == 45)
            {
                topTextString = "Hammer";
            }
            else if (textIDToShow == 46)
            {
                topTextString = "Nipping pliers";
            }
            else if (textIDToShow == 47)
            {
                topTextString = "Ingredient";
            }
            else if (textIDToShow == 48)
            {
                topTextString = "Crank";
            }
            else if (textIDToShow == 49)
            {
                topTextString = "Golden pyramid";
            }
            else if (textIDToShow == 50)
            {
                topTextString = "Pipe";
            } else if (textIDToShow == 51) {
                topTextString = "Checkpoint added! You can fast travel to this room from anywhere";
                // The checkpoint notice stays for 6 seconds instead of the default 3.
                timeOutTop = Time.time + 6;

            } else if (textIDToShow == 52) {
                topTextString = "Tutorial: Double tap on the table to walk over to it";
                // Tutorial prompts stay for 25 seconds, so the player can follow them before they
                // disappear; IDs 53 to 57 and 59 use the same duration.
                timeOutTop = Time.time+25f;

            } else if (textIDToShow == 53) {
                topTextString = "Tutorial: Click on the pipe to pick it up";
                timeOutTop = Time.time+25f;


            } else if (textIDToShow == 54) {
                topTextString = "Tutorial: Swipe the screen to look around. Walk over to the big pipe ";
                timeOutTop = Time.time+25f;

            } else if (textIDToShow == 55) {
                topTextString = "Tutorial: Open your bag and DRAG the pipe to where it should be";
                timeOutTop = Time.time+25f;


            } else if (textIDToShow == 56) {
                topTextString = "Tutorial: Rotate the handle to open the control panel";
                timeOutTop = Time.time+25f;

            } else if (textIDToShow == 57) {
                topTextString = "Tutorial: Pull down the lever";
                timeOutTop = Time.time+25f;

            } else if (textIDToShow == 58) {
                // ID 58 clears the label. With the deadline set to the current time, Update hides
                // the panel on the next frame.
                topTextString = string.Empty;
                timeOutTop = Time.time;

            } else if (textIDToShow == 59) {
                topTextString = "Tutorial: Click on the door to walk into the next room";
                timeOutTop = Time.time+25f;

            }

            // Written for every handled ID, including the empty string left by ID 58, by ID 17
            // with contents and by unmatched IDs.
            topTextText.text = topTextString;
        }

    }

    /// <summary>
    /// The background is shown and given 5 seconds before any text is chosen. The outer chain
    /// selects by roomID and the inner chain by textID. Every combination that leaves text empty,
    /// whether unmatched or blocked by a progress flag, is closed again by the check at the end.
    /// </summary>
    public void incomingText(int roomID, int textID) {
        myTextBackground.SetActive(true);
        timeOut = Time.time + 5;

        // Reset so that a combination with no matching branch ends with an empty string instead of
        // repeating the previous line.
        text = string.Empty;

        // The comment on each room branch names the room; the textID meanings are local to that
        // room.
        if (roomID == 1) { //Base room
            if (textID == 1)
            {
                text = "I can't use that here, I have to find a new way back first";
            }
            else if (textID == 2)
            {
                text = "Where am I?";
            }
            else if (textID == 3)
            {
                text = "It's the portal I used to get here, but it's not active anymore";
            }
            else if (textID == 10)
            {
                text = "I probably need something to solve this one";
            }
            else if (textID == 11)
            {
                text = "I should be able to solve this one";
            }
        }
        else if (roomID == 2)
        { //Riddle of Anubis
            if (textID == 1)
            {
                text = "It looks like Julius Caesar";
            }
            else if (textID == 2)
            {
                text = "A key, but it's locked";
            }
            else if (textID == 3)
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so an absent flag counts as
                // unsolved. The concatenation builds the same key format that the other branches
                // write as literals.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_" + 203) == 0)
                {
                    text = "The door is locked with that rod there";
                }
                else {
                    text = "I should be able to open the door now";
                }

            }
            else if (textID == 4)
            {
                text = "It's stuck, I need to find the key";
            }
            else if (textID == 5)
            {
                text = "I would be electrocuted if I touched that";
            }
            else if (textID == 6)
            {
                text = "Looks like someone hacked the cable off";
            }
            else if (textID == 7)
            {
                text = "It's locked, without power I can't open it";
            }
            else if (textID == 8)
            {
                // When the flag is 1 no line is set, text stays empty and the bottom panel is
                // hidden by the final check.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_210") == 1)
                {

                }
                else {
                    text = "It's locked";
                }
            }
            else if (textID == 9)
            {
                text = "It's shining bright now";
            }
        }
            else if (roomID == 3)
        {//Riddle of Osiris
            if (textID == 1)
            {
                // Only the unsolved state produces a line; once flag 304 is set the click shows
                // nothing.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_304") == 0) {
                    text = "The door is locked";
                }
                
            }
            else if (textID == 2)
            {
                text = "I've seen these symbols before. But I'm not sure what to do with this.";
            }
            else if (textID == 3)
            {
                text = "Nothing happens, I have to do something with the gem first.";
            }
            else if (textID == 4)
            {
                text = "A strange light is coming from the vase.";
            }
            else if (textID == 5)
            {
                text = "I'm not sure how to open this.";
            }
            else if (textID == 6)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_309") == 1)
                {

                    // Setting the empty string explicitly has the same effect as setting nothing:
                    // the final check hides the panel.
                    text = string.Empty;
                }
                else {
                    text = "It's locked.";
                }
            }
            else if (textID == 7)
            {
                text = "I better write this down...";
            }
            else if (textID == 8)
            {
                text = "I better keep my distance for this one";
            }
            else if (textID == 9)
            {
                // This text ID always hides the bottom panel.
                text = string.Empty;
            }
            else if (textID == 10)
            {
                text = "I wonder if I'm supposed to do something with this";
            }
            else if (textID == 11)
            {
                text = "Great, now I'll just have to heat it up somehow";
            }
            else if (textID == 12)
            {
                // The hint appears only until flag 315 is set; after that the click is silent.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_315") == 0)
                {

                    text = "I'll have to put some kind of bottle here";
                }
            }
            else if (textID == 13)
            {
                // Reversed condition: the line appears only after flag 314 is set.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_314") == 1)
                {
                    text = "The explosion must have jammed it";
                }
            }
            else if (textID == 14)
            {
                text = "What was that?";
            }
            else if (textID == 15)
            {
                text = "I should probably place an empty bottle here first";
            }
            else if (textID == 16)
            {
                text = "It's shining by itself now";
            }
            else if (textID == 17)
            {
                text = "It's shining by itself now";
            }
            else if (textID == 18)
            {
                text = "A mirror";
            }
            else if (textID == 19)
            {
                text = "Looks like it's connected to something in the room next door";
            }
        }
        else if (roomID == 4)
        { //Brother Hardwork
            if (textID == 1)
            {
                text = "Looks like the gears are disconnected";
            }
            else if (textID == 2)
            {
                text = "It sounds absolutely dreadful";
            }
        }
        else if (roomID == 5)
        { //Corridor
            if (textID == 1)
            {
                text = "It's locked";
            }
            else if (textID == 2)
            {
                text = "It's locked. Looks like this door opens for the other side";
            }
            else if (textID == 3)
            {
                text = "Looks like a piece is missing";
            }
            else if (textID == 4)
            {
                text = "It's locked";
            }
            else if (textID == 5)
            {
                text = "I think it's used for emptying bottles in.";
            }
            else if (textID == 6)
            {
                text = "I probably need to turn it some more";
            }
            else if (textID == 7)
            {
                text = "That should do it";
            }
            else if (textID == 8)
            {
                text = "I need to stop the cog from spinning back";
            }
            else if (textID == 9)
            {
                text = "I can't turn it when the clutch is in place";
            }
            else if (textID == 10)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_507") == 1)
                {

                }
                else {
                    text = "That one is missing";
                }
            }
        }
        else if (roomID == 6)
        { //Lab
            if (textID == 1)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1502") == 1)
                {
                    text = "It's working now";
                }
                else {
                    text = "Seems like nothing is flowing through the pipe";
                }

            }
            else if (textID == 2)
            {
                text = "They look fragile. If only I had something to break them with";
            }
        }
        else if (roomID == 7)
        {//Bottle room
            if (textID == 1)
            {
                // Once flag 1502 is set this branch hides the panel right away. text stays empty,
                // so the final check runs the same shutdown again, and that has no further effect.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1502") == 0)
                {
                    text = "Looks like nothing is flowing in the tubes";
                }
                else
                {
                    shutDownUnderText();
                }
            }
            else if (textID == 2)
            {
                text = "A bucket, but it's completely broken";
            }
            else if (textID == 3)
            {
                text = "Something is shining down there";
            }
            else if (textID == 4)
            {
                text = "It's locked";
            }
        }
        else if (roomID == 8)
        { //Only room with the lever :(
            if (textID == 1)
            {
                text = "It's locked, I can't move it";
            }
            else if (textID == 2)
            {
                text = "It's all glued up now";
            }
            else if (textID == 3)
            {
                text = "It's worn out, I need to attach with something";
            }
            else if (textID == 4)
            {
                text = "That will probably keep it in place for a while";
            }
            else if (textID == 5)
            {
                text = "It's completely broken now";
            }
            else if (textID == 6)
            {
                text = "There are cracks in the wall";
            }
            else if (textID == 7)
            {
                text = "I better be careful";
            }
            else if (textID == 8)
            {
                text = "I have to stop the fan first";
            }
            else if (textID == 9)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_809") == 0) {
                    text = "There's something there";
                }
                else {
                    text = "I need to move the fan so I can open the hatch";
                }
            }
            else if (textID == 10)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_809") == 0) {
                    text = "Looks like something is missing";
                }
            }
            else if (textID == 11)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_809") == 0) {
                    text = "I can't open it";
                }
            }
            else if (textID == 12)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_811") == 0) {
                    text = "It's locked";
                }
            } else if (textID == 13)
            {
                text = "I can't reach it";
            } else if (textID == 14)
            {
                text = "It's too big";
            } else if (textID == 15)
            {
                text = "The water level doesn't reach the pipe";
            }
        }
        else if (roomID == 9)
        { //Arcade
            if (textID == 1)
            {
                text = "It's shining red";
            }
            else if (textID == 2)
            {
                text = "Heights, why did it have to be heights?";
            }
            else if (textID == 3)
            {
                text = "An earthquake!?";
            }
            else if (textID == 4)
            {
                text = "Well I have to find a different way back now";
            }
            else if (textID == 5)
            {
                text = "I can't walk across when they are swinging";
            }
            else if (textID == 6)
            {
                text = "I need to find a new way back";
            }
        }
        else if (roomID == 10)
        { //Pyramids
            if (textID == 1)
            {
                // Same pattern as the bottle room: a solved flag hides the panel at once instead
                // of showing a line.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1003") == 0) {
                    text = "Looks like something is missing";
                }
                else
                {
                    shutDownUnderText();
                }
            }
            else if (textID == 2)
            {
                text = "Something's up there";
            }
            else if (textID == 3)
            {
                text = "Not sure if I can open this";
            }
        }
        else if (roomID == 11)
        {//That one bottle room, left of factory
            if (textID == 1)
            {
                text = "What was what?";
            }
            else if (textID == 2)
            {
                // Here flag value 1 causes the shutdown and 0 shows the hint, the reverse order of
                // the other rooms.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1101") == 1)
                {
                    shutDownUnderText();
                }
                else
                {
                    text = "Looks like the scarab is missing";
                }
            }

        }
        else if (roomID == 12)
        { //Boxes
            if (textID == 1)
            {
                // A progress flag that is not a "ThisGameIsDone" key chooses between two hints for
                // the same object.
                if (PlayerPrefs.GetInt("FarFromWall") == 0) {
                    text = "That's too unstable for me to climb";
                }
                else {
                    text = "The combination of stones is probably correct, but I need to stack them better";
                }
            }
            else if (textID == 2)
            {
                text = "Looks like something is jamming the cogs";
            }
            else if (textID == 3)
            {
                text = "I need to lower it somehow";
            }
            else if (textID == 4)
            {
                text = "Looks like it's connected to the elevator";
            }
            else if (textID == 5)
            {
                text = "Looks like it's connected to the elevator";
            }
            else if (textID == 6)
            {
                // Without the StoneOnFlap flag this click shows nothing.
                if (PlayerPrefs.GetInt("StoneOnFlap") == 1)
                {
                    text = "I need to build higher if I want to climb it";
                }
            }
            else if (textID == 7)
            {
                text = "It's locked";
            }
            else if (textID == 8)
            {
                text = "I guess that resetted it, lets try again.";
            }
        }
        else if (roomID == 13)
        { //Conveyor belt
            if (textID == 1)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1301") == 0)
                {
                    text = "I need to start them somehow";
                }
                else
                {
                    shutDownUnderText();
                }
            }
            else if (textID == 2)
            {
                text = "That is a lot of blocks";

                // easterCounter is also incremented by room 20 text 3, so presses in both places
                // add to one count. The 13th and 16th increments replace the default line; every
                // other value keeps "That is a lot of blocks".
                easterCounter++;

                if (easterCounter == 13)
                {
                    text = "If only I had my diamond pickaxe";
                }
                else if (easterCounter == 16)
                {
                    text = "Legend has it Herobrine lives here";
                }

            }
            else if (textID == 3)
            {
                // Both states produce a line here, so this text ID is never silent.
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1301") == 0)
                {
                    text = "The conveyer belt is not active";
                }
                else
                {
                    text = "It's active, I just have to start it in the room next door";
                }
            }
            else if (textID == 4)
            {
                text = "Great, now I just have to go to other room and start the conveyor belt";
            }
        }
        else if (roomID == 14)
        {//Final statue thing
            if (textID == 1)
            {
                text = "I can't open it";
            }
        }
        else if (roomID == 15)
        { //Boiler
            if (textID == 1)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1501") == 0)
                {
                    text = "Looks like the hatch is missing";
                }
            }
            else if (textID == 2)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1501") == 0)
                {
                    text = "Looks like a pump, but for what?";
                }
                else
                {
                    text = "It's pumping now";
                }
            }
            else if (textID == 3)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1501") == 0)
                {
                    text = "Logs, I need to light them somehow";
                }
                else
                {

                }
            }
            else if (textID == 4)
            {
                text = "I need to close the hatch first, or the steam will just escape through the hole instead";
            }
            else if (textID == 5)
            {
                text = "It's always the last vase that contains something... Weird";
            }
        }
        else if (roomID == 16)
        { //Other boiler
            if (textID == 1)
            {
                text = "Something's over there";
            }
            else if (textID == 2)
            {
                text = "I need to lower the bridge somehow";
            }
        }
        else if (roomID == 17)
        {//Library
            if (textID == 1)
            {
                text = "I can't open it";
            }
            else if (textID == 2)
            {
                text = "It clearly wants me to open that book";
            }
            else if (textID == 3)
            {
                text = "It's a photo of me and Harley";
            }
        }
        else if (roomID == 18)
        { //Dead end
            if (textID == 1)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_1802") == 0)
                {
                    text = "Looks like something is missing";
                }
            }
            else if (textID == 2)
            {
                text = "I have to raise the bridge first";
            }
        }
        else if (roomID == 19)
        { //Harleys room
            if (textID == 1)
            {
                text = "I guess this is where Harley slept";
            }
            else if (textID == 2)
            {
                text = "Looks like he really panicked";
            }
            else if (textID == 3)
            {
                text = "It's nailed to the table";
            }
            else if (textID == 4)
            {
                text = "Nail, I need something to remove it with";
            }
            else if (textID == 5)
            {
                text = "It's locked";
            }
        }
        else if (roomID == 20)
        {//Auditorium
            if (textID == 1)
            {
                // This branch and the next two check "Collected_ID_" keys instead of
                // "ThisGameIsDone" keys; once the item is collected the click shows nothing.
                if (PlayerPrefs.GetInt("Collected_ID_87") == 0)
                {
                    text = "How do I get up there?";
                }
            }
            else if (textID == 2)
            {

                if (PlayerPrefs.GetInt("Collected_ID_2002") == 0)
                {
                    text = "I'm not sure how to open this";
                }

            }
            else if (textID == 3)
            {
                // Uses the same counter as room 13, so presses of the block pile count toward the
                // more-than-10 threshold. Until then text stays empty and the panel is hidden.
                easterCounter++;
                if (easterCounter > 10)
                {
                    text = "Shiny balls, nice.";
                }
            }
            else if (textID == 4)
            {
                text = "There's symbols on the arms";
            }
            else if (textID == 5)
            {
                text = "What is this thing?";
            }
            else if (textID == 6)
            {
                if (PlayerPrefs.GetInt("Collected_ID_2004") == 0)
                {
                    text = "Looks like something is missing";
                }
            }
            else if (textID == 7)
            {
                text = "Something tells me everything is correct but I'm solving this too early.";
            }
            else if (textID == 8)
            {
                text = "This really looks like something special, I should keep it close.";
            }
            else if (textID == 9)
            {
                // The counter is read before the increment at the end of this branch, so the first
                // press sees 0 and the second sees 1. Only the listed values get their own line,
                // and every other value falls through to the same line as 0. Example: the 26th
                // press sees 25.
                if (gravityCounter == 0)
                {
                    text = "Looks like this only works in some places";
                }
                else if (gravityCounter == 1)
                {
                    text = "That doesn't work here";
                }
                else if (gravityCounter == 25)
                {
                    text = "I think I can click that as much as I want, nothing is going to happen";
                }
                else if (gravityCounter == 27)
                {
                    text = "Maybe if I click it one more time?";
                }
                else if (gravityCounter == 28)
                {
                    text = "That didn't do it, maybe 28 more tries?";
                }
                else if (gravityCounter == 56)
                {
                    text = "I really thought that was going to do it";
                }
                else if (gravityCounter == 58)
                {
                    text = "Please stop";
                }
                else if (gravityCounter == 59)
                {
                    text = "It's not going to work";
                }
                else if (gravityCounter == 60)
                {
                    text = "Just one more...";
                }
                else if (gravityCounter == 61)
                {
                    text = "Okay one more and then I'll stop";
                }
                else if (gravityCounter == 62)
                {
                    text = "The developer would like to thank you for doing this. Also, if you click 100 more times it will probably work. Most likely.";
                }
                else if (gravityCounter == 162)
                {
                    text = "Ha, who would have thought. The developer lied.";
                }
                else if (gravityCounter == 163)
                {
                    text = "Det var inte schysst";
                }
                else {
                    text = "Looks like this only works in some places";
                }
                // Incremented after the line is chosen, on every press of this text ID, including
                // presses that matched no special value.
                gravityCounter++;
            }
        }
        else if (roomID == 21)
        { //Secret observatory
            if (textID == 1)
            {
                if (PlayerPrefs.GetInt("ThisGameIsDone_ID_2101") == 0)
                {
                    text = "Looks like a heart is missing";
                }
                else {
                    text = "The heart of the pyramid, where it should be";
                }
            }
            else if (textID == 2)
            {
                text = "I'm not sure what that is";
            }
        }
        else if (roomID == 22)
        { //Hanging statues
            if (textID == 1)
            {
                text = "So that's why I couldn't open the door";
            }
            else if (textID == 2)
            {
                text = "Not sure what made them fall over";
            }
            else if (textID == 3)
            {
                text = "I should be able to solve this one";
            }
        }
        else if (roomID == 23)
        { //Grid room. Extreme close up area
           // This room numbers its texts from 0, unlike the other rooms, which start at 1.
           if (textID == 0)
            {
                text = "How do I get up there?";
            } else if (textID == 1)
            {
                text = "How do I get down there?";
            }
        }

        // Undoes the activation from the start of the method when no line was chosen, so an empty
        // background never stays on screen for 5 seconds.
        if (text == string.Empty) {
            shutDownUnderText();
        }

        // Written even when empty, which clears the previous line from the Text component.
        myText.text = text;
    }

    /// <summary>
    /// Hides the bottom panel at once and moves the deadline to the current time so Update has
    /// nothing left pending. Other branches of incomingText call it directly, and calling it again
    /// has no further effect.
    /// </summary>
    public void shutDownUnderText() {
        myTextBackground.SetActive(false);
        timeOut = Time.time;
        text = string.Empty;
    }

    /// <summary>
    /// Records id_ in condition, then sets up the ingredients panel for the given mode: ids 1 and 2
    /// mean a nearby bottle, and id 3 means the stored container viewed from the inventory. Any
    /// other id only updates condition.
    /// </summary>
    public void pleaseActivate(int id_) {
        condition = id_;


        if (id_ == 1 || id_ == 2) {
            closeToBottle = true;
            topIngredientsObject.SetActive(true);
            // Both scripts are told the panel was not opened from the inventory. This reverses the
            // frominventory value that id 3 or top ID 17 may have set earlier.
            topIngredientsObject.GetComponent<TopIngredientsUIScript>().frominventory = false;
            questionObject.GetComponent<EmptyBottleScript>().fromInventory = false;
            // Only id 2 sets a header and shows the small text; id 1 hides the small text and
            // keeps the previous header.
            if (id_ == 2)
            {
                bottleOrCopperText.text = "Content in copper bottle";
                smallText.SetActive(true);
            } else {
                smallText.SetActive(false);
            }
        }
        else if (id_ == 3)
        {
            // Marks the inventory view as open. pleaseDeActivate(3) clears it, and the panel stays
            // up while closeToBottle is still true.
            clickInInventory = true;
            topIngredientsObject.SetActive(true);
            topIngredientsObject.GetComponent<TopIngredientsUIScript>().frominventory = true;
            bottleOrCopperText.text = "Content in liquid container";
            smallText.SetActive(true);
        }
    }

    /// <summary>
    /// Clears only the flag that matches id_ and hides the panel only when both flags are false.
    /// Example: pleaseActivate(1) then pleaseActivate(3), followed by pleaseDeActivate(3), leaves
    /// the panel visible because closeToBottle is still set. Ids other than 1, 2 and 3 change no
    /// flag but still run the final check.
    /// </summary>
    public void pleaseDeActivate(int id_) {

        if (id_ == 1 || id_ == 2)
        {
            closeToBottle = false;
        }
        else if (id_ == 3)
        {
            clickInInventory = false;
            // smallText is hidden only here. Deactivating ids 1 or 2 leaves it as it was, even if
            // id 2 turned it on.
            smallText.SetActive(false);
        }

        // Checked after every call, so the panel closes only when the last of the two reasons for
        // showing it has been removed.
        if (!closeToBottle && !clickInInventory) {
            topIngredientsObject.SetActive(false);
        }

    }
}
