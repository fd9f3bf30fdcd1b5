/*
 * Runs a branching, button-driven conversation with two speakers on one dialog canvas, taking its
 * entry point from the active scene or from one of the public reset methods. Every step is keyed
 * by an integer ID. updateTextsAndQuestions writes the speaker's line for that ID and calls
 * updateQuestions. updateQuestions writes up to three answer labels and sets nrAnswers, then calls
 * updateButtonsID, which stores in each button's DialogButtonScript the ID that pressing it will
 * load, and updateQuestionsLayout, which shows one to three buttons. A press enters through
 * justPressedMe_Field_1, 2 or 3, reads that stored ID and starts the same chain again, so the
 * conversation is a graph whose edges live in updateButtonsID. Some IDs have no line or labels and
 * only act: they switch or shut down the canvas, start scene objects, or write PlayerPrefs flags
 * that later branches read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// State shared between calls is the three cached button scripts, nrAnswers, apophisTalking and
/// overrideStartCondition; what must outlive a scene or session is kept in PlayerPrefs keys
/// instead.
/// </summary>
public class DialogController : MonoBehaviour
{
    /// <summary>
    /// Receives the speaker's line for both speakers; only its color, apophisColor or harleyColor,
    /// shows who is talking.
    /// </summary>
    public Text HarleyApophisText;
    /// <summary>
    /// Labels of the three answer buttons, written by updateQuestions; a label on a hidden button
    /// keeps its old text until a later ID rewrites it.
    /// </summary>
    public Text field1Text;
    public Text field2Text;
    public Text field3Text;

    /// <summary>
    /// Buttons whose GameObjects updateQuestionsLayout turns on and off: field1 is shown in every
    /// layout, field2 from two answers up, field3 only with three.
    /// </summary>
    public Button field1;
    public Button field2;
    public Button field3;

    /// <summary>
    /// Its RectTransform is re-anchored by updateQuestionsLayout to a height that depends on how
    /// many answers are shown.
    /// </summary>
    public GameObject chooseAnswerObject;
    RectTransform chooseAnswerRect;

    /// <summary>
    /// Cached DialogButtonScript of each button; its myQuestionsID is the ID loaded when that
    /// button is pressed, and within this class only updateButtonsID writes it.
    /// </summary>
    DialogButtonScript field1_script;
    DialogButtonScript field2_script;
    DialogButtonScript field3_script;

    /// <summary>
    /// Entry ID chosen by Start or a reset method; it is stored and passed once to
    /// updateTextsAndQuestions, and later steps never read it.
    /// </summary>
    int HarleyApophis_ID;
    /// <summary>
    /// Number of answers to show, 1 to 3, set by updateQuestions and read by updateQuestionsLayout;
    /// IDs with no label branch, such as 666, 667, 1201 and 2666, leave it at its last value.
    /// </summary>
    int nrAnswers;

    /// <summary>
    /// Object carrying the CanvasController whose switchCanvas and shutdowncanvas calls hand off or
    /// end the conversation.
    /// </summary>
    public GameObject canvasControllerObject;
        
    /// <summary>
    /// RGB tints for the speaker's text: red at full with green and blue lowered for Apophis, green
    /// and blue near full with red lowered for Harley.
    /// </summary>
    Color apophisColor = new Color(1f, 0.62352943f, 0.62352943f);
    Color harleyColor = new Color(0.62352943f, 1, 0.9843137f);


    /// <summary>
    /// Chooses which Room_24 opening Start and resetMe use, 300 or 400, and which wording ID 665
    /// gets; Room_11's Start sets it to true and every resetFor method overwrites it.
    /// </summary>
    public bool apophisTalking;
    /// <summary>
    /// Set to true only by the resetFor methods; while true, Start's two Room_24 branches are
    /// skipped, so a final line set up by one of those methods is not replaced by the default
    /// opening if Start runs after it.
    /// </summary>
    bool overrideStartCondition;

    // Start is called before the first frame update
    void Start()
    {
        // Each branch caches the three button scripts and the RectTransform before calling
        // updateTextsAndQuestions, because that call ends in updateButtonsID and
        // updateQuestionsLayout, which use them. Room_17 and Room_19 both open Harley's talk at ID
        // 1.
        if (SceneManager.GetActiveScene().name=="Room_17" || SceneManager.GetActiveScene().name == "Room_19")
        {
            HarleyApophis_ID = 1;
            field1_script = field1.GetComponent<DialogButtonScript>();
            field2_script = field2.GetComponent<DialogButtonScript>();
            field3_script = field3.GetComponent<DialogButtonScript>();
            chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
            updateTextsAndQuestions(HarleyApophis_ID);
            HarleyApophisText.color = harleyColor;
        }
        else if (SceneManager.GetActiveScene().name == "Room_11") // We're Apophis's room
        {
            // Apophis's conversation starts at ID 100. apophisTalking is set only after that first
            // step is built, so it does not change ID 100 itself, but it makes a later 665 use
            // Apophis's wording.
            HarleyApophis_ID = 100;
            field1_script = field1.GetComponent<DialogButtonScript>();
            field2_script = field2.GetComponent<DialogButtonScript>();
            field3_script = field3.GetComponent<DialogButtonScript>();
            chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
            updateTextsAndQuestions(HarleyApophis_ID);
            HarleyApophisText.GetComponent<Text>().color = apophisColor;
            apophisTalking = true;
        }

        else if (SceneManager.GetActiveScene().name=="Room_24" && apophisTalking && !overrideStartCondition)
        {
            // Room_24 opens with Apophis at 300 or Harley at 400, according to apophisTalking as
            // it stands when Start runs. In any other scene, or when neither Room_24 branch
            // matches, nothing is cached here, and a reset method has to cache the references
            // before the first press.
            HarleyApophis_ID = 300;
            field1_script = field1.GetComponent<DialogButtonScript>();
            field2_script = field2.GetComponent<DialogButtonScript>();
            field3_script = field3.GetComponent<DialogButtonScript>();
            chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
            updateTextsAndQuestions(HarleyApophis_ID);
            HarleyApophisText.GetComponent<Text>().color = apophisColor;

        }

        else if (SceneManager.GetActiveScene().name=="Room_24" && !apophisTalking && !overrideStartCondition)
        {
            // Harley's Room_24 opening. ID 400 picks its line from the ApophisTrapped and
            // Collected_ID_43 flags, so calling resetMe after those flags change shows the
            // matching line.
            HarleyApophis_ID = 400;
            field1_script = field1.GetComponent<DialogButtonScript>();
            field2_script = field2.GetComponent<DialogButtonScript>();
            field3_script = field3.GetComponent<DialogButtonScript>();
            chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
            updateTextsAndQuestions(HarleyApophis_ID);
            HarleyApophisText.color = harleyColor;

        }


    }

    /// <summary>
    /// Restarts the Room_24 conversation with the same two openings as Start but does not check
    /// overrideStartCondition, so it still works after a final comment was shown. Outside Room_24
    /// it does nothing.
    /// </summary>
    public void resetMe()
    {
        if (SceneManager.GetActiveScene().name == "Room_24" && apophisTalking)
        {
            HarleyApophis_ID = 300;
            field1_script = field1.GetComponent<DialogButtonScript>();
            field2_script = field2.GetComponent<DialogButtonScript>();
            field3_script = field3.GetComponent<DialogButtonScript>();
            chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
            updateTextsAndQuestions(HarleyApophis_ID);
            HarleyApophisText.GetComponent<Text>().color = apophisColor;

        }

        else if (SceneManager.GetActiveScene().name == "Room_24" && !apophisTalking)
        {
            HarleyApophis_ID = 400;
            field1_script = field1.GetComponent<DialogButtonScript>();
            field2_script = field2.GetComponent<DialogButtonScript>();
            field3_script = field3.GetComponent<DialogButtonScript>();
            chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
            updateTextsAndQuestions(HarleyApophis_ID);
            HarleyApophisText.color = harleyColor;

        }


    }

    /// <summary>
    /// Sets up Apophis's parting line, ID 1000. The caches are filled first because this can be
    /// called in a scene where Start cached nothing. Pressing its only answer leads to 667, which
    /// starts the FinalLight sequence and switches the canvas.
    /// </summary>
    public void resetForFinalApophisCommet()
    {
    
        field1_script = field1.GetComponent<DialogButtonScript>();
        field2_script = field2.GetComponent<DialogButtonScript>();
        field3_script = field3.GetComponent<DialogButtonScript>();
        HarleyApophisText.GetComponent<Text>().color = apophisColor;

        HarleyApophis_ID = 1000;

        // Keeps a later Start in Room_24 from replacing this line with the 300 or 400 opening.
        overrideStartCondition = true;
        chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
        updateTextsAndQuestions(HarleyApophis_ID);

        HarleyApophisText.GetComponent<Text>().color = apophisColor;

        // Set after the step is built, so it only affects what reads it later: Start and resetMe
        // in Room_24, and the wording of ID 665.
        apophisTalking = true;

    }
    /// <summary>
    /// Sets up ID 1100, the line where Apophis leaves. Its answer goes to 1101 and then to 2666,
    /// which moves the object named ApophisOrbPrefab through moveToExitApophis and shuts the canvas
    /// down.
    /// </summary>
    public void resetForApophisDoorComment()
    {
        field1_script = field1.GetComponent<DialogButtonScript>();
        field2_script = field2.GetComponent<DialogButtonScript>();
        field3_script = field3.GetComponent<DialogButtonScript>();
        HarleyApophisText.GetComponent<Text>().color = apophisColor;

        HarleyApophis_ID = 1100;

        overrideStartCondition = true;
        chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
        updateTextsAndQuestions(HarleyApophis_ID);

        HarleyApophisText.GetComponent<Text>().color = apophisColor;

        apophisTalking = true;

    }

    /// <summary>
    /// Sets up Harley's closing line, ID 1200, in Harley's color. Its answer goes to 1201, which
    /// moves the object named HarleyOrb through moveToExitApophis and shuts the canvas down.
    /// apophisTalking is cleared, so a later resetMe in Room_24 opens with Harley.
    /// </summary>
    public void resetForFinalHarleyComment()
    {
        field1_script = field1.GetComponent<DialogButtonScript>();
        field2_script = field2.GetComponent<DialogButtonScript>();
        field3_script = field3.GetComponent<DialogButtonScript>();

        overrideStartCondition = true;

        HarleyApophisText.GetComponent<Text>().color = harleyColor;

        HarleyApophis_ID = 1200;

        chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
        updateTextsAndQuestions(HarleyApophis_ID);

        HarleyApophisText.GetComponent<Text>().color = harleyColor;


        apophisTalking = false;

    }

    /// <summary>
    /// Sets up ID 404, Harley's objection before the door opens. Its two answers lead to 1666,
    /// which records ChooseBadEnding, or to 1667, which only switches the canvas.
    /// </summary>
    public void resetForHarleySaving()
    {
        field1_script = field1.GetComponent<DialogButtonScript>();
        field2_script = field2.GetComponent<DialogButtonScript>();
        field3_script = field3.GetComponent<DialogButtonScript>();

        overrideStartCondition = true;

        HarleyApophisText.GetComponent<Text>().color = harleyColor;

        HarleyApophis_ID = 404;

        chooseAnswerRect = chooseAnswerObject.GetComponent<RectTransform>();
        updateTextsAndQuestions(HarleyApophis_ID);

        HarleyApophisText.GetComponent<Text>().color = harleyColor;


        apophisTalking = false;

    }

    public void startApophisFinal()
    {
    }

    /// <summary>
    /// Called both for the entry ID and for every press. It sets only the speaker's line and some
    /// PlayerPrefs flags, and an ID matched by no branch, such as 666, leaves the previous line on
    /// screen. Any flag written here is already stored when updateQuestions and updateButtonsID
    /// read PlayerPrefs later in the same call.
    /// </summary>
    public void updateTextsAndQuestions(int incoming_ID)
    {
        Debug.Log("incoming text to updateTexttsAndQuestions");


        // IDs below 100 are Harley's lines, 100 to 114 are Apophis's in Room_11, and 300 and above
        // are the Room_24 and ending lines, with 665 shared by both speakers. The ranges are a
        // convention of these chains, and nothing checks them.
        if (incoming_ID == 1) // This is the part where Harley is in Room_17/Room_19
        {
            HarleyApophisText.text = "Hello sister";
        }
        else if (incoming_ID == 2)
        {
            HarleyApophisText.text = "Yes, not exactly how you remembered me right?";
        }
        else if (incoming_ID == 3)
        {
            HarleyApophisText.text = "I've tried, but you haven't been able to hear me. Now that you found the Eye of Ka you can finally hear me";
        }
        else if (incoming_ID == 4)
        {
            HarleyApophisText.text = "That is such a long story I don't even know where to begin. But just like you I arrived here through the portal a year ago.";

        }
        else if (incoming_ID == 5)
        {
            HarleyApophisText.text = "Yes exactly, it allows you to communicate with souls like me";
        }
        else if (incoming_ID == 6)
        {
            HarleyApophisText.text = "We are in the same pyramid that you walked into a while ago. We are just closer to its center";
        }
        else if (incoming_ID == 11)
        {
            HarleyApophisText.text = "What do you want to know?";
        }
        else if (incoming_ID == 13)
        {
            HarleyApophisText.text = "You have to open the main door, but first you have to replace the Heart of the Pyramid";

            // KnowsAboutPlan is set here and at 32, 43 and 45. At ID 100 it decides whether field3
            // answers Apophis with the plan, leading to 104, or asks what the heart is for,
            // leading to 103.
            PlayerPrefs.SetInt("KnowsAboutPlan", 1);
        }
        else if (incoming_ID == 15)
        {
            HarleyApophisText.text = "You could say that the Heart is the soul of this pyramid, but also the soul of Apophis. About 3500 years ago when Apophis was going to be mummified something went terribly wrong...";
            PlayerPrefs.SetInt("KnowsAboutApophis", 1);
        }
        else if (incoming_ID == 16)
        {
            // An unset PlayerPrefs key reads as 0, so until Visited_Room_24 is written Harley says
            // the room is still ahead.
            if (PlayerPrefs.GetInt("Visited_Room_24")==0)
            {
                HarleyApophisText.text = "You haven't found the room yet, but you will soon.";
            }
            else
            {
                HarleyApophisText.text = "You have already found it";
            }
        }
        else if (incoming_ID == 17)
        {
            HarleyApophisText.text = "What would you like to know?";
        }
        else if (incoming_ID == 18)
        {
            HarleyApophisText.text = "During the embalmment he suddenly rose up, filled with hatred and greed. He immediately started to kill the servants performing the ritual. Some of them managed to escape however and somehow they managed to trap him in his tomb, but only for a while...";
        }
        else if (incoming_ID == 19)
        {
            HarleyApophisText.text = "In the meantime the servants built a maze, that would buy them time if he escaped. He solved it eventually and as you know, by the end of the maze stood the same portal that brought you here...";
        }
        else if (incoming_ID == 20)
        {
            HarleyApophisText.text = "Not much unfortunately, just that we have to re-write a lot about the Ancient Egyptians. They were far more advanced than we could ever have imagined. Should I continue with the story about the heart of the pyramid?";

        }

        else if (incoming_ID == 21)
        {

            HarleyApophisText.text = "When Apophis came through the portal the servants who was already there had planned to remove the Heart of the Pyramid. The heart is like core of the pyramid, it's a large gem that is being filled with the pharaoh's soul during the mummification ritual...";
        }
        else if (incoming_ID == 22)
        {
            HarleyApophisText.text = "But since Apophis somehow managed to rise from the dead during his mummification, only a small part of his soul was trapped in the heart. The servants was going to remove the heart, but Apophis got to them first and the heart remained in its place...";
        }

        else if (incoming_ID == 23)
        {
            HarleyApophisText.text = "They had a suprise for him though. They had placed a curse on the door which made it so that only a human hand could open it. So by killing all the servants, Apophis trapped himself in here.";
        }
        else if (incoming_ID == 24)
        {
            HarleyApophisText.text = "Yes I did, and I've hidden it here in the pyramid.";

        }
        else if (incoming_ID == 25)
        {
            HarleyApophisText.text = "Yes, waiting for someone to come through the portal and help him open the door.";

        }
        else if (incoming_ID == 27)
        {
            HarleyApophisText.text = "No, only a part of his soul is trapped in that heart. The other part is still free and living in him. He can not leave the pyramid though, if he tries to leave when the Heart is not in the pyramid's center he will die.";
            PlayerPrefs.SetInt("KnowsAboutApophis", 1);

        }
        else if (incoming_ID == 29)
        {
            HarleyApophisText.text = "There's another artifact called The Chest of Anubis that could help us. It was built thousands of years ago to prevent evil forces entering the tombs. If you manage to get it open it should trap Apophis within itself and I can be free.";

        }
        else if (incoming_ID == 31)
        {
            HarleyApophisText.text = "I have something for you that will help you find it. I'll give it to you soon. Do you have any other questions?";

        }
        else if (incoming_ID == 32)
        {
            HarleyApophisText.text = "You have to replace the Heart in the center of the pyramid. Then you can open the chest. When you have done this you can open the main door and we can leave this place.";
            PlayerPrefs.SetInt("KnowsAboutPlan", 1);

        }
        else if (incoming_ID == 33)
        {
            HarleyApophisText.text = "Yes, he is the reason for all of this. You must not listen to him, he is pure evil and will try to manipulate you. Just look at me and you can see what he is capable of.";
            PlayerPrefs.SetInt("KnowsAboutApophis", 1);

        }
        else if (incoming_ID == 34)
        {
            HarleyApophisText.text = "I guess it could have been worse. I could have been yellow. Yes you can help. There is a way to trap Apophis and set me free, but you have to promise me not to listen to what Apophis. He will try to deceive you.";
            PlayerPrefs.SetInt("KnowsAboutApophis", 1);

        }
        else if (incoming_ID == 35)
        {
            HarleyApophisText.text = "It's a long story, do you want the short or the long version?";
        }
        else if (incoming_ID == 36)
        {
            HarleyApophisText.text = "Apophis tricked me into believing that opening the door for him and setting him free would be a good idea. Just before I was going to open the door he made the mistake of letting me know what he wanted to do with the world and I changed my mind. He did not like it. Hence me floating around like this, trapped in here with him.";
            PlayerPrefs.SetInt("KnowsAboutApophis", 1);

        }

        else if (incoming_ID == 37)
        {
            HarleyApophisText.text = "As I wrote in the letters I left behind I met Apophis quite early but I didn't realize it was him until much later. He presented himself as one of the servants who had worked for Apophis, 3500 years ago, but had been cursed by him trying to defeat him. I bought it, I mean, how often do you get to talk to a floating orb?";
        }

        else if (incoming_ID == 40)
        {
            HarleyApophisText.text = "So he guided me to a door. The old servants had really put an enchantment on it, only a human hand can open it and it is only through that door Apophis can leave this place. I was just going to open the door when he started talking to himself about what he was going to do when he got out.";
        }
        else if (incoming_ID == 41)
        {
            HarleyApophisText.text = "It's so ironic that the villain lets you know about his plans just before he is going through with them. His plans are horrible though, he wants to spread chaos and misery amongs people, causing the people with power to gain more power and the weak to be completely erradicated from the earth. ";
        }
        else if (incoming_ID == 42)
        {
            HarleyApophisText.text = "He wants to create a new 'clean world' as he puts it, and he will be its ruler. You see why I couldn't open the door for him. I managed to run to the center of the pyramid and remove the Heart of the Pyramid before he got to me. With the Heart removed, no one can open the door and Apophis can not leave.";
            PlayerPrefs.SetInt("KnowsAboutApophis", 1);
        }
        else if (incoming_ID == 43)
        {
            HarleyApophisText.text = "One good thing about being in this floating condition, is that I can go through any wall and discover all the secrets of this pyramid. There is a way for us to trap Apophis and make me human again. You must find the Heart and put it back where it belongs.";
            PlayerPrefs.SetInt("KnowsAboutPlan", 1);
        }
        else if (incoming_ID == 44)
        {
            HarleyApophisText.text = "Only if you let him. There is a chest here, called Chest of Anubis. If you find it and open it, it will trap Apophis inside. You must not let him escape this pyramid!";
            PlayerPrefs.SetInt("KnowsAboutApophis", 1);
        }
        else if (incoming_ID == 45)
        {
            HarleyApophisText.text = "It's a large gemstone, that contains both the soul of this pyramid and a part of Apophis'. I've hidden it inside the pyramid, you will find it soon.";
            PlayerPrefs.SetInt("KnowsAboutPlan", 1);

        }

        //HARLEY SECTION ABOVE
        //APOPHIS SECTION BELOW

        else if (incoming_ID == 100)
        {
            HarleyApophisText.text = "You've finally found it, excellent";
        }

        else if (incoming_ID == 101)
        {
            HarleyApophisText.text = "I have many names depending on who you're asking, but you can call me Apophis. I am really happy to meet you, you can help me leave this place.";
        }
             
        else if (incoming_ID == 102)
        {
            HarleyApophisText.text = "That's very hostile of you, I assume it's your brother who told you that. I am afraid Harley has misunderstood me from the beginning, you have nothing to be afraid of. I can actually help you and your brother, if you do a little favour for me.";
        }
            
        else if (incoming_ID == 103)
        {
            HarleyApophisText.text = "You have to put it back in the center of the pyramid, and then we can all leave this place.";
        }
            
        else if (incoming_ID == 104)
        {
            HarleyApophisText.text = "The heart is only half the solution for that, only I can lift his curse. If he tries to leave the pyramid without me he will die as soon as he steps out the door.";
        }
            
        else if (incoming_ID == 106)
        {
            HarleyApophisText.text = "That heart that you just found, put it back in the center of the pyramid. Then you can open the main door and we can leave.";
            
        }
            
        else if (incoming_ID == 107)
        {
            HarleyApophisText.text = "Yes of course, as long as I am with him. We will both return to our human form as soon as we leave the pyramid.";
           
        }
            
        else if (incoming_ID == 108)
        {
            // Same pattern with Visited_Room_21, but the test is for 1, so any other value,
            // including the unset 0, picks the second line.
            if (PlayerPrefs.GetInt("Visited_Room_21") == 1)
            {
                HarleyApophisText.text = "You have already found it, it's close to the portal";
            }
            else
            {
                HarleyApophisText.text = "It's very close to the portal where you started";
            }
        }
               
        else if (incoming_ID == 109)
        {
            HarleyApophisText.text = "Of course, what do you want to know?";
           
        }
               
        else if (incoming_ID == 110)
        {
            HarleyApophisText.text = "If he leaves the pyramid without me he will die as soon as he steps out of that door. Only I can lift the curse when we are outside.";
        }
        else if (incoming_ID == 113)
        {
            HarleyApophisText.text = "No one should stay in this place for too long, same thing happened to me. That's why we should all leave as soon as possible. You just have to put that heart in the center of the pyramid";
            
        }
            
        else if (incoming_ID == 114)
        {
            HarleyApophisText.text = "Do you really believe I hadn't forseen this? Of course someone would come and try to save Harley. I like to see it as my insurance, Harley can not leave without me.";
        }

        //APOPHIS SECTION ABOVE

        //FINAL PART BELOW

        else if (incoming_ID == 300) // This is the third part in Room_24, where Apophis tries to trick her to open the door
        {
            HarleyApophisText.text = "Just open the door and we can all get out of here. Remember, if you leave without me your brother will not will survive. His curse can not be lifted by anyone but me.";

        }
        else if (incoming_ID == 400)
        {
            // ApophisTrapped and Collected_ID_43 are read here but never written by this class.
            // That gives three lines: not trapped and chest not collected, not trapped with the
            // chest collected, and trapped. For the trapped case updateQuestions and
            // updateButtonsID also offer only one answer.
            if (PlayerPrefs.GetInt("ApophisTrapped") == 0)
            {
                if (PlayerPrefs.GetInt("Collected_ID_43") == 1)
                {
                    HarleyApophisText.text = "You are so close brother, place the Chest of Anubis on the altar and open it!";
                }
                else
                {
                    HarleyApophisText.text = "You are so close brother, you just have to find the Chest of Anubis!";
                }
            }

            else
            {
                HarleyApophisText.text = "You did it sister! Now open the door and we can leave!";
                
            }

           
        }
        else if (incoming_ID == 401)
        {
            HarleyApophisText.text = "Don't believe him! He will say whatever to make you open the door for him. You MUST not open the door before you have trapped him in the Chest of Anubis";
        }
        else if (incoming_ID == 402)
        {
            HarleyApophisText.text = "I'm almost certain nothing is going to happen to me, anyway we can't let Apophis out of this place.";
        }
        else if (incoming_ID == 403)
        {
            HarleyApophisText.text = "The curse is attached to me and Apophis, by trapping him in the Chest of Anubis you should neutralize the curse. The hieroglyphs are a bit vague on this matter, but I'll take the risk. He must not be released from here!";
        }
        else if (incoming_ID == 404)
        {
            HarleyApophisText.text = "What are you doing!? You must not open the door before you have trapped Apophis in the Chest of Anubis!";
        }
        else if (incoming_ID == 1000)
        {
            HarleyApophisText.text = "Foolish human, I will return and I will find you. This is not over.";
        }
        else if (incoming_ID == 1100)
        {
            HarleyApophisText.text = "Thank you human, you have been very useful. To bad I have to leave you here.";
        }
        else if (incoming_ID == 1200)
        {
            HarleyApophisText.text = "You did it, I can finally be free. Thank you sister.";
        }
        else if (incoming_ID == 1101)
        {
            HarleyApophisText.text = "I didn't promise you anything. You wanted to find your brother, and so you have. Enjoy my tomb.";
        }
        else if (incoming_ID == 665)
        {
            // ID 665 is the goodbye shared by both speakers; apophisTalking chooses the wording,
            // and only Apophis's version records KnowsAboutApophisPlan.
            if (apophisTalking)
            {
                PlayerPrefs.SetInt("KnowsAboutApophisPlan", 1);
                HarleyApophisText.text = "Just remember this, if Harley leaves the pyramid without me he will die as soon as he walks out of that door. You need to set me free if you want Harley to live.";
            }
            else
            {
                HarleyApophisText.text = "Ok, if you want to talk to me you can find me in my room. I think you know where that is by now. And before you go I have to ask you to write down one thing. It's a recipe for something that you might need";
            }
        }

        // Labels, button targets and layout are rebuilt only after the line is set;
        // updateQuestions calls the other two itself.
        updateQuestions(incoming_ID);
    }


    /// <summary>
    /// Loads the ID that the previous step's updateButtonsID stored for field1, so a press always
    /// follows the target that belonged to the label on screen.
    /// </summary>
    public void justPressedMe_Field_1()
    {
        int incoming_next_Q = field1_script.myQuestionsID;
        updateTextsAndQuestions(incoming_next_Q);
    }

    /// <summary>
    /// Same for the middle button, which is visible only when nrAnswers is 2 or 3.
    /// </summary>
    public void justPressedMe_Field_2()
    {
        int incoming_next_Q = field2_script.myQuestionsID;
        updateTextsAndQuestions(incoming_next_Q);
    }
    /// <summary>
    /// Same for the third button, which is visible only when nrAnswers is 3.
    /// </summary>
    public void justPressedMe_Field_3()
    {
        int incoming_next_Q = field3_script.myQuestionsID;
        updateTextsAndQuestions(incoming_next_Q);
    }

    /// <summary>
    /// Writes the labels for the ID's answers, filling from field1 upward, and sets nrAnswers to
    /// how many it filled. Labels above that count are left untouched because updateQuestionsLayout
    /// hides those buttons. IDs 666, 1666 and 1667 write no labels and instead leave the dialog
    /// through CanvasController. It always ends by calling updateButtonsID and then
    /// updateQuestionsLayout, using the nrAnswers it just set.
    /// </summary>
    public void updateQuestions(int incoming_ID)
    {
        if (incoming_ID == 1)
        {
            // TalkedToHarley is read before it is written. The greeting label is therefore
            // "Harley? Is it really you?" on the very first meeting and the other label on every
            // later one, even in later sessions, because PlayerPrefs persists.
            if (PlayerPrefs.GetInt("TalkedToHarley") == 1)
            {
                field1Text.text = "I want to ask you something brother";

            }
            else
            {
                field1Text.text = "Harley? Is it really you?";
            }
            PlayerPrefs.SetInt("TalkedToHarley", 1);
            nrAnswers = 1;
        }
        else if (incoming_ID == 2)
        {
            field2Text.text = "Why haven't you talked to me earlier?";
            field1Text.text = "I don't want to talk to you. Leave me alone";
            nrAnswers = 2;
        }
        else if (incoming_ID == 3)
        {
            field3Text.text = "That's amazing! What happened to you?";
            field2Text.text = "Eye of Ka? Was it this thing in the book?";
            field1Text.text = "I don't want to talk to you. Leave me alone";
            nrAnswers = 3;
        }

        else if (incoming_ID == 4)
        {
            field3Text.text = "Where are we exactly?";
            field2Text.text = "A year ago? You've only been gone for two weeks.";
            field1Text.text = "How much do you know about the portal?";
            nrAnswers = 3;
        }

        else if (incoming_ID == 5)
        {
            field3Text.text = "Souls like you? What happened to you Harley?";
            field2Text.text = "That red orb that you wrote about in your letters, is that Apophis?";
            field1Text.text = "I should probably get going, wish me luck brother";
            nrAnswers = 3;
        }

        else if (incoming_ID == 6)
        {
            field3Text.text = "What do you know about the pyramid?";
            field2Text.text = "What happened to you when you walked in?";
            field1Text.text = "I want to ask you something else";
            nrAnswers = 3;
        }

        else if (incoming_ID == 11)
        {
            field3Text.text = "How do we get out of here?";
            field2Text.text = "Can you explain how the Heart and Apophis are related?";
            field1Text.text = "I don't want to talk to you. Leave me alone ";
            nrAnswers = 3;
        }
        else if (incoming_ID == 13)
        {
            // Once Room_24 has been visited, the question about finding the main door is dropped
            // and only two answers show. updateButtonsID still gives field3 the ID 16, but that
            // button stays hidden.
            if (PlayerPrefs.GetInt("Visited_Room_24") == 1)
            {
                field2Text.text = "The Heart of the Pyramid? What is that?";
                field1Text.text = "Why can't you do it?";
                nrAnswers = 2;
            }
            else
            {
                field3Text.text = "How do I find the main door?";
                field2Text.text = "The Heart of the Pyramid? What is that?";
                field1Text.text = "Why can't you do it?";
                nrAnswers = 3;
            }
        }
        else if (incoming_ID == 15)
        {
            // Story steps put "[continue]" on field2 and a way out on field1; updateButtonsID
            // sends the way out back to a question hub, 17 here and 11 in the long story, instead
            // of ending the talk.
            field2Text.text = "[continue]";
            field1Text.text = "I don't want to hear this story";
            nrAnswers = 2;
        }
        else if (incoming_ID == 16)
        {
            field3Text.text = "The Heart of the Pyramid? What is that?";
            field2Text.text = "I want to ask you something else";
            field1Text.text = "I think I should get going, wish me luck brother";
            nrAnswers = 3;
        }
        else if (incoming_ID == 17)
        {
            field3Text.text = "How do we stop Apophis and save you?";
            field2Text.text = "What happened to you?";
            field1Text.text = "I think I should get going, wish me luck brother";
            nrAnswers = 3;
        }
        else if (incoming_ID == 18)
        {
            field2Text.text = "[continue]";
            field1Text.text = "I don't want to hear this story";
            nrAnswers = 2;
        }
        else if (incoming_ID == 19)
        {
            // Here "[continue]" is on field3 and leads to 21, while field2 asks about the portal
            // and leads to 20, whose own continue also reaches 21.
            field3Text.text = "[continue]";
            field2Text.text = "Yes I remember that portal, what do you know about it?";
            field1Text.text = "I don't want to hear this story";
            nrAnswers = 3;
        }
        else if (incoming_ID == 20)
        {
            field2Text.text = "Yes please continue";
            field1Text.text = "No, I don't want to hear this story";
            nrAnswers = 2;
        }
        else if (incoming_ID == 21)
        {
            field2Text.text = "[continue]";
            field1Text.text = "I don't want to hear this story";
            nrAnswers = 2;
        }
        else if (incoming_ID == 22)
        {
            field2Text.text = "[continue]";
            field1Text.text = "I don't want to hear this story";
            nrAnswers = 2;
        }
        else if (incoming_ID == 23)
        {
            field2Text.text = "So he's been here since then?";
            field1Text.text = "But you said I have to find the heart, who took it? Did you?";
            nrAnswers = 2;
        }
        else if (incoming_ID == 24)
        {
            field3Text.text = "So wouldn't Apophis be dead now if you removed the heart?";
            field2Text.text = "How do we stop him and get you back to your normal self?";
            field1Text.text = "I better go find it then, thank you for the help brother";
            nrAnswers = 3;

        }
        else if (incoming_ID == 25)
        {
            field3Text.text = "How do we stop him?";
            field2Text.text = "I want to ask you something else before I go";
            field1Text.text = "I think I should get going";
            nrAnswers = 3;

        }
        else if (incoming_ID == 27)
        {
            field3Text.text = "So what should we try and do with him?";
            field2Text.text = "I want to ask you something else before I go";
            field1Text.text = "I think I should get going, wish me luck brother";
            nrAnswers = 3;
        }
        else if (incoming_ID == 29)
        {
            field3Text.text = "Where can I find it?";
            field2Text.text = "How do I open it?";
            field1Text.text = "I think I should get going, wish me luck brother";
            nrAnswers = 3;
        }
        else if (incoming_ID == 31)
        {
            field3Text.text = "How do I open it?";
            field2Text.text = "I want to ask you something else before I go";
            field1Text.text = "I think I should get going, wish me luck brother";
            nrAnswers = 3;
        }
        else if (incoming_ID == 32)
        {
            field3Text.text = "The Heart?";
            field2Text.text = "I want to ask you something else before I go";
            field1Text.text = "Alright: Find the Heart, find the Chest, replace the Heart, open the Chest. Sounds easy. I need to get going, wish me luck brother";
            nrAnswers = 3;
        }
        else if (incoming_ID == 33)
        {
            field3Text.text = "Who is he?";
            field2Text.text = "You have always looked good in blue brother. What has happened to you?";
            field1Text.text = "Can I help you in some way?";
            nrAnswers = 3;
        }
        else if (incoming_ID == 34)
        {
            field2Text.text = "Got it, what should I do?";
            field1Text.text = "I want to ask you something else";
            nrAnswers = 2;
        }
        else if (incoming_ID == 35)
        {
            // The long story runs 37, 40, 41, 42, 43, 44 and then rejoins the normal questions at
            // 31; the short story is the single step 36.
            field3Text.text = "Long story";
            field2Text.text = "Short story";
            field1Text.text = "When I think about it, I would like to ask you something else instead";
            nrAnswers = 3;
        }
        else if (incoming_ID == 36)
        {
            field3Text.text = "What does he want?";
            field2Text.text = "Can we change you back?";
            field1Text.text = "When I think about it, I would like to ask you something else instead";
            nrAnswers = 3;
        }

        else if (incoming_ID == 37)
        {
            field2Text.text = "[continue]";
            field1Text.text = "When I think about it, I would like to ask you something else instead";
            nrAnswers = 2;

        }
        else if (incoming_ID == 40)
        {
            field2Text.text = "[continue]";
            field1Text.text = "When I think about it, I would like to ask you something else instead";
            nrAnswers = 2;
        }
        else if (incoming_ID == 41)
        {
            field2Text.text = "[continue]";
            field1Text.text = "When I think about it, I would like to ask you something else instead";
            nrAnswers = 2;
        }
        else if (incoming_ID == 42)
        {
            field2Text.text = "[continue]";
            field1Text.text = "When I think about it, I would like to ask you something else instead";
            nrAnswers = 2;

        }
        else if (incoming_ID == 43)
        {
            // The long story ends with two single-answer steps, 43 and 44, that move the player on
            // to 31 before normal choices return.
            field1Text.text = "What? But then Apophis can escape?";
            nrAnswers = 1;
        }
        else if (incoming_ID == 44)
        {
            field1Text.text = "Where can I find this chest?";
            nrAnswers = 1;
        }
        else if (incoming_ID == 45)
        {
            field2Text.text = "I want to ask you something else before I go";
            field1Text.text = "Alright: Find the Heart, find the Chest, replace the Heart, open the Chest. Sounds easy. I need to get going, wish me luck brother";
            nrAnswers = 2;
        }

        else if (incoming_ID == 100)
        {
            // The two flags are read independently, so the labels of field3 and field2 can appear
            // in four combinations. updateButtonsID reads the same flags in the same call, so each
            // label stays paired with its target.
            if (PlayerPrefs.GetInt("KnowsAboutPlan") == 1)
            {
                field3Text.text = "Yes and I'm going to use it to free my brother from your curse";
            }
            else
            {
                field3Text.text = "This heart? Do you know what to do with it?";
            }

            if (PlayerPrefs.GetInt("KnowsAboutApophis") == 1)
            {
                field2Text.text = "You must be Apophis, I shouldn't be talking to you";
            }
            else
            {
                field2Text.text = "Who are you?";
            }


            field1Text.text = "I don't want to talk to you, goodbye";
            nrAnswers = 3;
        }
        else if (incoming_ID == 101)
        {
            field3Text.text = "How would I do that?";
            field2Text.text = "And my brother?";
            field1Text.text = "I don't want to talk to you";
            nrAnswers = 3;
        }

        else if (incoming_ID == 102)
        {
            field2Text.text = "What do you want?";
            field1Text.text = "I don't trust you one bit, I'm leaving";
            nrAnswers = 2;
        }

        else if (incoming_ID == 103)
        {

            // With KnowsAboutApophis set, field2 leads to 110 instead of back to 101; in both
            // variants field1 is the goodbye that leads to 665.
            if (PlayerPrefs.GetInt("KnowsAboutApophis") == 1)
            {
                field2Text.text = "Thank you, you are not coming with us though. You are staying here";
                field1Text.text = "I don't want to talk to you, I'm going";
                nrAnswers = 2;
            }

            else
            {
                field2Text.text = "Who are you?";
                field1Text.text = "Okay, I should get going then";
                nrAnswers = 2;
            }

        }

        else if (incoming_ID == 104)
        {
            field2Text.text = "And why should I believe you, you're a monster!";
            field1Text.text = "You're lying, I am going now";
            nrAnswers = 2;
        }

        else if (incoming_ID == 106)
        {
            field3Text.text = "Where can I find the center?";
            field2Text.text = "Can my brother leave the same way?";
            field1Text.text = "I don't want to talk to you, goodbye";
            nrAnswers = 3;
            

        }

        else if (incoming_ID == 107)
        {
            field3Text.text = "What happens if you're not with him?";
            field2Text.text = "How did he get cursed?";
            field1Text.text = "That's great! I should get going";
            nrAnswers = 3;
            
        }

        else if (incoming_ID == 108)
        {

            // Only field1 is shown, and it leads to the goodbye at 665.
            field1Text.text = "I need to get going";
            nrAnswers = 1;
            

        }

        else if (incoming_ID == 110)
        {

            // Three answers in either case. When the flag is set, the answers are accusations, and
            // updateButtonsID sends both to his answer to an accusation (114).
            if (PlayerPrefs.GetInt("KnowsAboutApophis") == 1)
            {
                field3Text.text = "I don't believe you, you were the one who put the curse on him!";
                field2Text.text = "You will never leave this pyramid Apophis, I will make sure of that.";
                field1Text.text = "I'm leaving, goodbye.";
                
            }

            else
            {
                field3Text.text = "Alright, where can I find the center?";
                field2Text.text = "How did he get cursed?";
                field1Text.text = "I want to ask you something else";
                
            }

            nrAnswers = 3;
        }
         
        else if (incoming_ID == 113)
        {
            field2Text.text = "Where is the center?";
            field1Text.text = "Hmmm... I'm leaving.";
            nrAnswers = 2;
        }
           
        else if (incoming_ID == 114)
        {
            field1Text.text = "You're a monster, I'm leaving";
            nrAnswers = 1;
        }

        //FINAL PART BELOW

        else if (incoming_ID == 300) // This is the third part in Room_24, where Apophis tries to trick her to open the door
        {
            // Both answers lead to 666, which in Room_24 falls through to a plain switchCanvas.
            field2Text.text = "I'm going to open the door now";
            field1Text.text = "I don't believe you, you will remain in this pyramid.";
            nrAnswers = 2;

        }
        else if (incoming_ID == 400)
        {
            // ApophisTrapped picks between a two-answer step, whose field2 leads to Harley's
            // warnings at 401, and the single "Let's get going", which leads to 666.
            if (PlayerPrefs.GetInt("ApophisTrapped") == 0)
            {

                field2Text.text = "Apophis told me that if we walk out without him you will die";
                field1Text.text = "I'm on it. Talk to you later";
                nrAnswers = 2;

            }

            else
            {
                field1Text.text = "Let's get going";
                nrAnswers = 1;

            }

        }

        else if (incoming_ID == 401)
        {
            // Each of 401, 402 and 403 keeps field1 as an exit to 666 while field2 goes one step
            // deeper; at 403 both lead to 666.
            field2Text.text = "So nothing is going to happen to you?";
            field1Text.text = "Alright, I'll do it then.";
            nrAnswers = 2;
        }
        else if (incoming_ID == 402)
        {
            field2Text.text = "ALMOST certain? What are you talking about!? So there is a chance that you die as soon as you step outside?";
            field1Text.text = "You are right, I'll get started then";
            nrAnswers = 2;
        }
        else if (incoming_ID == 403)
        {
            field2Text.text = "I'm not sure brother, I'll have to think about this";
            field1Text.text = "Okay I'll do it";
            nrAnswers = 2;
        }
        else if (incoming_ID == 404)
        {
            field2Text.text = "I can't take the risk of losing you brother, I'm opening the door for him. ";
            field1Text.text = "You are right, I'll do it first";
            nrAnswers = 2;
        }

        else if (incoming_ID == 1000)
        {
            // The only answer to Apophis's parting line; updateButtonsID points it at 667, which
            // has no line or labels of its own.
            field1Text.text = "This is where your story ends Apophis, goodbye.";
            
            nrAnswers = 1;
        }

        else if (incoming_ID == 1100)
        {
            field1Text.text = "You're a monster, you promised!";
            nrAnswers = 1;

        }

        else if (incoming_ID == 1101)
        {
            field1Text.text = "I've made a huge mistake";
            nrAnswers = 1;

        }


        else if (incoming_ID == 1200)
        {
            field1Text.text = "You go ahead, I'll come after you.";
            nrAnswers = 1;

        }

        else if (incoming_ID == 665)
        {

            // Labels the goodbye for whichever speaker is active; updateButtonsID then sets field1
            // to 666, so the next press closes the dialog.
            if (apophisTalking)
            {
                field1Text.text = "Bye";
            }

            else
            {
                field1Text.text = "Thank you";
            }
            nrAnswers = 1;

        }

        else if (incoming_ID == 666)
        {
            // How 666 closes the dialog depends on the scene. In Room_17 the canvas switches at
            // once and activateAndShowNote runs one second later through Invoke, which finds the
            // method by its name string, so renaming that method breaks this without a compile
            // error. In Room_11 activateAgain does both at once. Anywhere else, including Room_19
            // and Room_24, only the canvas switches.
            if (SceneManager.GetActiveScene().name == "Room_17")
            {
                Invoke("activateAndShowNote", 1);
                canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
            }
            else if (SceneManager.GetActiveScene().name == "Room_11")
            {
                activateAgain();

            }

            else
            {
                canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
            }


        }

        else if (incoming_ID == 1666)
        {
            // Records the choice to open the door for Apophis before leaving the dialog; this
            // class never reads the flag back.
            PlayerPrefs.SetInt("ChooseBadEnding", 1);
            
            canvasControllerObject.GetComponent<CanvasController>().switchCanvas();

        }

        else if (incoming_ID == 1667)
        {
            // The other answer at 404 leaves without writing any flag.
            canvasControllerObject.GetComponent<CanvasController>().switchCanvas();

        }

        // Targets are assigned after the labels and before the layout, and the layout step reads
        // the field nrAnswers set earlier in this call, so labels, targets and visible buttons all
        // come from the same ID.
        updateButtonsID(incoming_ID);
        updateQuestionsLayout(nrAnswers);
    }

    /// <summary>
    /// Stores, for each button that this ID labels, the ID its press will load, so this method
    /// holds the whole graph of the conversation. Buttons that are not labelled keep their old
    /// target and are hidden. IDs 667, 1201 and 2666 are reached only as targets: they have no line
    /// or labels and perform an action instead, such as starting the final lightning or moving an
    /// orb and shutting the canvas down.
    /// </summary>
    public void updateButtonsID(int incoming_answerID)
    {
        // HARLEY 1 SECTION BELOW
        if (incoming_answerID == 1)
        {
            // Example: entry ID 1 shows one answer leading to 2. At 2, field2 leads to 3 and
            // field1 to 665, and the single answer at 665 leads to 666, which closes the dialog.
            field1_script.myQuestionsID = 2;
        }

        else if (incoming_answerID == 2)
        {
            field2_script.myQuestionsID = 3;
            field1_script.myQuestionsID = 665;
        }
        else if (incoming_answerID == 3)
        {
            // field3 ("What happened to you?") opens the long or short story choice at 35, field2
            // goes on to 5, and field1, the refusal, ends the talk through 665.
            field3_script.myQuestionsID = 35;
            field2_script.myQuestionsID = 5;
            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 4)
        {
            field3_script.myQuestionsID = 6;
            field2_script.myQuestionsID = 7;
            field1_script.myQuestionsID = 8;
        }

        else if (incoming_answerID == 5)
        {
            field3_script.myQuestionsID = 35;
            field2_script.myQuestionsID = 33;
            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 6)
        {
            field3_script.myQuestionsID = 9;
            field2_script.myQuestionsID = 10;
            field1_script.myQuestionsID = 11;
        }

        //HARLEY 1 SECTION ABOVE
        // HARLEY 2 SECTION BELOW

        else if (incoming_answerID == 11)
        {
            // 11 is a question hub: the "ask something else" answers of 16, 25, 35, 36, 45 and the
            // long story's exits all route back here.
            field3_script.myQuestionsID = 13;
            field2_script.myQuestionsID = 15;
            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 13)
        {
            field3_script.myQuestionsID = 16;
            field2_script.myQuestionsID = 15;
            field1_script.myQuestionsID = 14;
        }

        else if (incoming_answerID == 15)
        {
            // A story step: field2 continues to 18, while the refusal returns to hub 17.
            field2_script.myQuestionsID = 18;

            field1_script.myQuestionsID = 17;
        }

        else if (incoming_answerID == 16)
        {
            field3_script.myQuestionsID = 15;
            field2_script.myQuestionsID = 11;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 17)
        {
            // 17 is the second hub, used by the exits of story steps 15 and 18 to 22 and by the
            // answers of 27, 31, 32 and 34.
            field3_script.myQuestionsID = 29;
            field2_script.myQuestionsID = 35;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 18)
        {
            field2_script.myQuestionsID = 19;
            field1_script.myQuestionsID = 17;
            
        }

        else if (incoming_answerID == 19)
        {
            field3_script.myQuestionsID = 21;
            field2_script.myQuestionsID = 20;
            field1_script.myQuestionsID = 17;
            
        }

        else if (incoming_answerID == 20)
        {
            field2_script.myQuestionsID = 21;
            field1_script.myQuestionsID = 17;
            
        }

        else if (incoming_answerID == 21)
        {
            field2_script.myQuestionsID = 22;
            field1_script.myQuestionsID = 17;
            
        }

        else if (incoming_answerID == 22)
        {
            field2_script.myQuestionsID = 23;
            field1_script.myQuestionsID = 17;
        }

        else if (incoming_answerID == 23)
        {
            // The heart story splits here: field2 asks whether Apophis is still there (25), and
            // field1 asks who took the heart (24).
            field2_script.myQuestionsID = 25;
            field1_script.myQuestionsID = 24;
            
        }

        else if (incoming_answerID == 24)
        {
            field3_script.myQuestionsID = 27;
            field2_script.myQuestionsID = 29;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 25)
        {
            field3_script.myQuestionsID = 29;
            field2_script.myQuestionsID = 11;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 27)
        {
            field3_script.myQuestionsID = 29;
            field2_script.myQuestionsID = 17;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 29)
        {
            field3_script.myQuestionsID = 31;
            field2_script.myQuestionsID = 32;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 31)
        {
            field3_script.myQuestionsID = 32;
            field2_script.myQuestionsID = 17;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 32)
        {
            // From 32, the "The Heart?" answer goes to 45, whose summary answer ends the talk
            // through 665.
            field3_script.myQuestionsID = 45;
            field2_script.myQuestionsID = 17;
            field1_script.myQuestionsID = 665;
            
        }

        else if (incoming_answerID == 33)
        {
            field3_script.myQuestionsID = 35;
            field2_script.myQuestionsID = 34;
            field1_script.myQuestionsID = 29;
            
        }

        else if (incoming_answerID == 34)
        {
            field2_script.myQuestionsID = 29;
            field1_script.myQuestionsID = 17;
            
        }
        // END OF HARLEY 2 SECTION ABOVE
        // BEGINNING OF SECTION LONG/SHORT BELOW
        else if (incoming_answerID == 35)
        {
            // field3 carries "Long story" and goes to 37; field2 carries "Short story" and goes to
            // 36.
            field3_script.myQuestionsID = 37;
            field2_script.myQuestionsID = 36;
            field1_script.myQuestionsID = 11;
        }

        else if (incoming_answerID == 36)
        {
            field3_script.myQuestionsID = 41;
            field2_script.myQuestionsID = 29;
            field1_script.myQuestionsID = 11;
        }

        else if (incoming_answerID == 37)
        {
            field2_script.myQuestionsID = 40;

            field1_script.myQuestionsID = 11;
        }

        else if (incoming_answerID == 40)
        {
            field2_script.myQuestionsID = 41;

            field1_script.myQuestionsID = 11;
        }

        else if (incoming_answerID == 41)
        {
            field2_script.myQuestionsID = 42;

            field1_script.myQuestionsID = 11;
        }

        else if (incoming_answerID == 42)
        {
            field2_script.myQuestionsID = 43;
            field1_script.myQuestionsID = 11;

        }

        else if (incoming_answerID == 43)
        {
            // The long story's last two steps each have one answer: 43 goes to 44, and 44 goes to
            // 31, Harley's offer to help find the chest.
            field1_script.myQuestionsID = 44;
        }

        else if (incoming_answerID == 44)
        {

            field1_script.myQuestionsID = 31; 
        }

        else if (incoming_answerID == 45)
        {
            field2_script.myQuestionsID = 11;
            field1_script.myQuestionsID = 665;
        }

        //BEGINNING OF APOPHIS'ALL INGOING QUESTION CHECKMARKS

        else if (incoming_answerID == 100)
        {
            // Mirrors the label choice for ID 100 in updateQuestions: the plan-aware answer goes
            // to 104 and the question about the heart to 103, and the accusing answer goes to 102
            // and "Who are you?" to 101.
            if (PlayerPrefs.GetInt("KnowsAboutPlan") == 1)
            {
                field3_script.myQuestionsID = 104;
            }
            else
            {
                field3_script.myQuestionsID = 103;
            }

            if (PlayerPrefs.GetInt("KnowsAboutApophis") == 1)
            {
                field2_script.myQuestionsID = 102;
            }
            else
            {
                field2_script.myQuestionsID = 101;
            }

            field1_script.myQuestionsID = 665;

        }

        else if (incoming_answerID == 101)
        {
            field3_script.myQuestionsID = 106;
            field2_script.myQuestionsID = 107;
            field1_script.myQuestionsID = 665;

        }

        else if (incoming_answerID == 102)
        {
            field2_script.myQuestionsID = 106;
            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 103)
        {

            // Only field2's target depends on the flag; field1 ends the talk either way.
            if (PlayerPrefs.GetInt("KnowsAboutApophis") == 1)
            {
                field2_script.myQuestionsID = 110;
                field1_script.myQuestionsID = 665;
            }
            else
            {
                field2_script.myQuestionsID = 101;
                field1_script.myQuestionsID = 665;
            }
        }

        else if (incoming_answerID == 104)
        {
            field2_script.myQuestionsID = 114;

            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 106)
        {
            field3_script.myQuestionsID = 108;
            field2_script.myQuestionsID = 107;

            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 107)
        {
            field3_script.myQuestionsID = 110;
            field2_script.myQuestionsID = 113;
            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 108)
        {

            field2_script.myQuestionsID = 109;

            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 110)
        {
            if (PlayerPrefs.GetInt("KnowsAboutApophis") == 1)
            {
                field3_script.myQuestionsID = 114;
                field2_script.myQuestionsID = 114;
                field1_script.myQuestionsID = 665;
            }
            else
            {
                field3_script.myQuestionsID = 108;
                field2_script.myQuestionsID = 113;
                field1_script.myQuestionsID = 665;
            }
        }

        else if (incoming_answerID == 113)
        {

            field2_script.myQuestionsID = 108;

            field1_script.myQuestionsID = 665;
        }

        else if (incoming_answerID == 1000)
        {
            // Placed among Apophis's IDs, but 1000 is set only by resetForFinalApophisCommet.
            field1_script.myQuestionsID = 667;
        }

        else if (incoming_answerID == 114)
        {
            field1_script.myQuestionsID = 665;
        }

        //FINAL PART BELOW

        else if (incoming_answerID == 300)
        {
            field2_script.myQuestionsID = 666;
            field1_script.myQuestionsID = 666;
        }

        else if (incoming_answerID == 400)
        {
            // When ApophisTrapped is set only field1 is shown, so field2 keeps whatever target it
            // had before, but stays hidden.
            if (PlayerPrefs.GetInt("ApophisTrapped") == 0)
            {
                field2_script.myQuestionsID = 401;

                field1_script.myQuestionsID = 666;
            }

            else
            {
                field1_script.myQuestionsID = 666;

            }
        }

        else if (incoming_answerID == 401)
        {
            field2_script.myQuestionsID = 402;
            field1_script.myQuestionsID = 666;
        }
        else if (incoming_answerID == 402)
        {
            field2_script.myQuestionsID = 403;
            field1_script.myQuestionsID = 666;
        }
        else if (incoming_answerID == 403)
        {
            field2_script.myQuestionsID = 666;
            field1_script.myQuestionsID = 666;
        }
        else if (incoming_answerID == 404)
        {
            // 404's two answers split the ending: field2 goes to 1666, which writes
            // ChooseBadEnding, and field1 goes to 1667. Neither ID has a line of its own, so
            // Harley's last line stays until the canvas switches.
            field2_script.myQuestionsID = 1666;
            field1_script.myQuestionsID = 1667;
        }

        else if (incoming_answerID == 1100)
        {
            // Apophis's exit runs 1100 to 1101 to 2666, one answer at each step.
            field1_script.myQuestionsID = 1101;
        }

        else if (incoming_answerID == 1101)
        {
            field1_script.myQuestionsID = 2666;
        }

        else if (incoming_answerID == 1200)
        {
            field1_script.myQuestionsID = 1201;
        }

        else if (incoming_answerID == 1201)
        {
            // 1201 and 2666 are never displayed, because updateTextsAndQuestions and
            // updateQuestions have no branch for them; the press goes straight to the orb's
            // moveToExitApophis and to shutdowncanvas. The orb is found by name, so the scene
            // needs an object named exactly HarleyOrb with a FloatingOrbScript.
            UnityEngine.GameObject.Find("HarleyOrb").GetComponent<FloatingOrbScript>().moveToExitApophis();
            canvasControllerObject.GetComponent<CanvasController>().shutdowncanvas();
        }

        else if (incoming_answerID == 2666)
        {
            // Same exit for Apophis, which needs an object named exactly ApophisOrbPrefab.
            UnityEngine.GameObject.Find("ApophisOrbPrefab").GetComponent<FloatingOrbScript>().moveToExitApophis();
            canvasControllerObject.GetComponent<CanvasController>().shutdowncanvas();
        }

        else if (incoming_answerID == 665)
        {
            // The single answer at 665 always closes the dialog through 666.
            field1_script.myQuestionsID = 666;
        }

        else if (incoming_answerID == 667)
        {
            // The lightning object is found by the FinalLight tag. field1 is set to 666
            // afterwards, so a further press of field1 leads to 666 instead of starting this
            // sequence again.
            UnityEngine.GameObject.FindGameObjectWithTag("FinalLight").GetComponent<StartFinalLightning>().startBringinApophisIn();
            canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
            field1_script.myQuestionsID = 666;
        }
    }

    /// <summary>
    /// Shows the first nrAnswers buttons and moves chooseAnswerObject up by 0.15 of its parent's
    /// height for each extra answer. One answer puts its anchors at 0.175 to 0.225, two at 0.325 to
    /// 0.375 and three at 0.475 to 0.525, always 0.3 to 0.7 across. Zeroing offsetMin and offsetMax
    /// makes the rect fill exactly that anchor band. The tests use the field nrAnswers, not
    /// incoming_nrAnswers, and any value other than 1, 2 or 3, such as the initial 0, leaves
    /// buttons and rect as they were.
    /// </summary>
    public void updateQuestionsLayout(int incoming_nrAnswers)
    {
        if (nrAnswers == 1)
        {
            field1.gameObject.SetActive(true);
            field2.gameObject.SetActive(false);
            field3.gameObject.SetActive(false);
            chooseAnswerRect.offsetMin = new Vector2(0, 0);
            chooseAnswerRect.offsetMax = new Vector2(0, 0);
            chooseAnswerRect.anchorMin = new Vector2(0.3f, 0.175f);
            chooseAnswerRect.anchorMax = new Vector2(0.7f, 0.225f);
        }
        else if (nrAnswers == 2)
        {
            field1.gameObject.SetActive(true);
            field2.gameObject.SetActive(true);
            field3.gameObject.SetActive(false);
            chooseAnswerRect.offsetMin = new Vector2(0, 0);
            chooseAnswerRect.offsetMax = new Vector2(0, 0);
            chooseAnswerRect.anchorMin = new Vector2(0.3f, 0.325f);
            chooseAnswerRect.anchorMax = new Vector2(0.7f, 0.375f);
        }
        else if (nrAnswers == 3)
        {
            field1.gameObject.SetActive(true);
            field2.gameObject.SetActive(true);
            field3.gameObject.SetActive(true);
            chooseAnswerRect.offsetMin = new Vector2(0, 0);
            chooseAnswerRect.offsetMax = new Vector2(0, 0);
            chooseAnswerRect.anchorMin = new Vector2(0.3f, 0.475f);
            chooseAnswerRect.anchorMax = new Vector2(0.7f, 0.525f);
        }
    }

    /// <summary>
    /// Called by name through Invoke one second after a 666 in Room_17. It calls showNitroNote on
    /// the main camera's CameraScript and activateEverythingAgain on the FloatingOrbScript of the
    /// object tagged DialogForcer.
    /// </summary>
    public void activateAndShowNote()
    {
        UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().showNitroNote();
        UnityEngine.GameObject.FindGameObjectWithTag("DialogForcer").GetComponent<FloatingOrbScript>().activateEverythingAgain();
    }

    /// <summary>
    /// Close path used for a 666 in Room_11: switches the canvas and calls activateEverythingAgain
    /// at once, without the delay used in Room_17.
    /// </summary>
    public void activateAgain()
    {
        canvasControllerObject.GetComponent<CanvasController>().switchCanvas();
        UnityEngine.GameObject.FindGameObjectWithTag("DialogForcer").GetComponent<FloatingOrbScript>().activateEverythingAgain();
    }
}
