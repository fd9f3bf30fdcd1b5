/*
 * Runs the in-game letter reader: it keeps a '0'/'1' flag string in PlayerPrefs recording which of
 * nine letters the player has collected, and shows one letter at a time in a UI panel. A pickup
 * goes through justPickedUpLetterID, which marks and saves the flag and, half a second later,
 * opens the panel on that letter through activateLetter. nextLetter and previousLetter step to the
 * nearest collected letter. Every display path swaps the text layout so that letter 3 can show the
 * gem sprite under its text. While the panel is open the camera script on cam is disabled, and
 * backButtonPressed hides the panel and turns the script back on.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LetterScript : MonoBehaviour
{
    public Text letterText;

    public GameObject letter;

    public GameObject knapp1, knapp2, knapp3, inventoryButton;

    private string l1, l2, l3, l4, l5, l6, l7, l8, l9;

    /// <summary>
    /// 1-based id of the letter on screen; its text is allLetters[letterShowing-1] and its flag is
    /// the character at collectedLetters[letterShowing].
    /// </summary>
    private int letterShowing;
    
    public bool letterActive;

    public GameObject cam;

    /// <summary>
    /// One character per letter id: index 0 is a placeholder that is never matched as a letter, and
    /// index n is '1' once letter n is collected. Example: after picking up letter 3, the reset
    /// value X1000000000 becomes X1010000000.
    /// </summary>
    private string collectedLetters;
    private string[] allLetters;

    public Image imageInLetter;
    public Sprite gemImage;

    /// <summary>
    /// Id kept by justPickedUpLetterID for the delayed showLetterInOneSecond call, because Invoke
    /// passes no arguments.
    /// </summary>
    private int letterJustPicked;

    /// <summary>
    /// The standard pair lets the text fill 10% to 90% of the panel height. The image pair raises
    /// the bottom to 42%, leaving the lower part of the panel to imageInLetter.
    /// </summary>
    private Vector2 anchorMinStandardText, anchorMaxStandardText, anchorMinWithImageText, anchorMaxWithImageText;

    // Start is called before the first frame update
    void Start()
    {
        // A reset starts a record in which only letter 1 counts as collected. Start does not write
        // it to PlayerPrefs; it is saved only on the next pickup.
        if(PlayerPrefs.GetInt("Reset") == 1){
            collectedLetters = "X1000000000";
        }
        else{
            collectedLetters = PlayerPrefs.GetString("collectedLetters");
        }
        
        l1 = "Dear Professor Scartaris \n\n Last week we dug up an artifact that we date back to the Ancient Egyptian era. Our expert, your brother Harley, was certain that it was a key to a temple. \n \n A week ago he went missing, leaving nothing but the artifact behind him. Harley was acting strange the day before he went missing, mumbling about the moonlight. He did mention your name in the process, and that's why I am writing to you. Maybe you could understand what he meant, and help us find him? \n \n Please come quickly! \n \n Best Regards, Leopold";

        l2 = "My journey continues. The portal brought me here, wherever this is. I don't understand the meaning of the portal, or why they tried to hide it as they did. Whatever the reason was I guess it must be answered in here somewhere. I'll keep looking a bit more and then I'll go back and tell the others to join me. ";

        l3 = "Again all these puzzles! I understand they built them in the previous pyramid to hide the portal, but why here as well? For some reason they felt like they had to hide something even more by adding these riddles. It doesn't look like there are that many though, so I should be able to solve them fairly quickly. \n \n I found a gem yesterday. It looked just like the two other I found earlier but this one is yellow and didn't start to shine until... \n Well let's just say it was a quite shocking experience...";

        l4 = "There is something here, I can't really put my finger on it but I feel like someone is watching me. And I can swear that last night I heard someone behind me, but when I looked around there was nothing. \n Am I going crazy? \n It must be the walls doing it, the claustrophobia of being in here for too long. \n I probably should head back before I lose it completely, that is, if the portal works both ways. Maybe I need to find another way out.";

        l5 = "I saw it! A red orb just floated through the wall right in front of me! The weirdest thing is it stopped and I am certain that it noticed me somehow. I am absolutely going crazy in here, or there are some strange powers in this place. \n \n I am close to finding what I believe is the center of the pyramid. I wonder what it holds? If the legends are correct, there should be a gemstone in the shape of a heart. If I only found it, I could retire early and live in luxury.";

        l6 = "I don't even know where to begin! \n \n I found an artifact today, in the shape of an eye. As soon as I picked it up, the red orb approached me. And it talked. I could hear it speak to me! \n It told me a story about how it got here; turns out 'he' was serving a Pharaoh by the name Apophis... 3,000 years ago. During the mummification of Apophis something went horribly wrong and he rose from the dead, but he was not the same. He started to kill and hunt the servants who had mummified him, it was as if he was possessed by something. \n The portal was not to hide anything, it was to save them from him. \n It didn't stop him however. They were smart and managed to trap him in the heart of the pyramid. My floating red friend didn't want to say more tonight, maybe I'll talk to him tomorrow again... \n \n This is unbelievable";

        l7 = "I found a way out! Or, my red friend told me about the exit. It's located one level down, I just have to find a way there. The door is sealed with an ancient enchantment, so it can only be opened from the inside and by a human hand. I can finally go home and also set 'Red' free. Apparently as long as he is in this pyramid he will not be able to rest. \n \n";

        l8 = "There is something strange about 'Red' now. The more we talk about the exit and leaving the pyramid the more he feels... dark. It affects me as well, when I'm near him I feel this strange sensation of anger and the frustration of being here. I mean, I've actually started to like staying in this pyramid, but when I'm close to him I just want to leave. \n \n Maybe I'm just imagining things. I probably just need to go home";

        l9 = "I was wrong. \n \n \n I must stop him.";

        // Each slot index is the letter id minus one, so ids 1 to 9 map to slots 0 to 8.
        allLetters = new string[9];

        allLetters[0] = l1;
        allLetters[1] = l2;
        allLetters[2] = l3;
        allLetters[3] = l4;
        allLetters[4] = l5;
        allLetters[5] = l6;
        allLetters[6] = l7;
        allLetters[7] = l8;
        allLetters[8] = l9;

        
        anchorMinStandardText = new Vector2(0.12f, 0.1f);
        anchorMaxStandardText = new Vector2(0.925f, 0.9f);

        anchorMinWithImageText = new Vector2(0.12f, 0.42f);
        anchorMaxWithImageText = new Vector2(0.925f, 0.9f);


        imageInLetter.gameObject.SetActive(false);

        letterText.GetComponent<RectTransform>().anchorMin = anchorMinStandardText;
        letterText.GetComponent<RectTransform>().anchorMax = anchorMaxStandardText;
        // Zero offsets put the rect edges exactly on the anchors, so the anchor pair alone decides
        // the text area. Every display path repeats this after it changes the anchors.
        letterText.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        letterText.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        letterText.text = l1;

        letterShowing = 1;

        knapp1.SetActive(true);
        knapp2.SetActive(true);
        knapp3.SetActive(true);
        letter.SetActive(true);
        // Start deactivates its own object last, so the reader begins hidden. Letter 1, with the
        // standard layout, is left as the page shown when the panel first opens with id 0.
        gameObject.SetActive(false);
    }

    public void justPickedUpLetterID(int letterIDPicked){
        // Overwrites the character at the letter's index with '1' and saves the string, so picking
        // up the same letter twice changes nothing. The id must be less than the string length, or
        // Remove throws.
        collectedLetters = collectedLetters.Remove(letterIDPicked, 1);
        collectedLetters = collectedLetters.Insert(letterIDPicked, "1");
        PlayerPrefs.SetString("collectedLetters", collectedLetters);

        letterJustPicked = letterIDPicked;

        // Opens the reader 0.5 s later through showLetterInOneSecond, using the stored id.
        Invoke("showLetterInOneSecond", 0.5f);
    }

    public void showLetterInOneSecond(){

        activateLetter(letterJustPicked);

    }

    public void nextLetter(){
        // The scan starts at letterShowing+1 and stops at the first '1'. If none is found,
        // letterShowing is unchanged and the current letter is drawn again. Example: showing 1
        // with X1010000000, i=2 is '0' and i=3 is '1', so letter 3 is shown with the gem image.
        if(letterShowing < 11){
            for(int i = letterShowing + 1; i < collectedLetters.Length; i++){
                if(collectedLetters.Substring(i, 1) == "1"){
                    letterShowing = i;
                    break;
                }
                else if (i == collectedLetters.Length-1){ //if we have not found a new letter before finished the string
                    break;
                }
                
            }
            // Letter 3 is the only one given the gem sprite and the raised text bottom; every
            // other letter hides the image and uses the full-height layout.
            if(letterShowing == 3){ //Just this hard coding here to add the gemimage
                imageInLetter.sprite = gemImage;
                imageInLetter.gameObject.SetActive(true);

                letterText.GetComponent<RectTransform>().anchorMin = anchorMinWithImageText;
                letterText.GetComponent<RectTransform>().anchorMax = anchorMaxWithImageText;
            }
            else{
                imageInLetter.gameObject.SetActive(false);
                
                letterText.GetComponent<RectTransform>().anchorMin = anchorMinStandardText;
                letterText.GetComponent<RectTransform>().anchorMax = anchorMaxStandardText;
            }
            letterText.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            letterText.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            letterText.text = allLetters[letterShowing-1];
            
        }
    }

    public void previousLetter(){
        // The scan runs down only to index 1, so the placeholder at index 0 is never matched, and
        // if no earlier letter is collected the current one is drawn again. Example: showing 5
        // with X1010100000, i=4 is '0' and i=3 is '1', so letter 3 is shown.
        if(letterShowing > 1){
            for(int i = letterShowing-1; i > 0; i--){
                if(collectedLetters.Substring(i, 1) == "1"){
                    letterShowing = i;
                    break;
                }
                else if (i == collectedLetters.Length-1){
                    break;
                }
                
            }
            if(letterShowing == 3){ //Just this hard coding here to add the gemimage
                imageInLetter.gameObject.SetActive(true);
                imageInLetter.sprite = gemImage;

                letterText.GetComponent<RectTransform>().anchorMin = anchorMinWithImageText;
                letterText.GetComponent<RectTransform>().anchorMax = anchorMaxWithImageText;
            }
            else{
                imageInLetter.gameObject.SetActive(false);
                
                letterText.GetComponent<RectTransform>().anchorMin = anchorMinStandardText;
                letterText.GetComponent<RectTransform>().anchorMax = anchorMaxStandardText;
            }
            letterText.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            letterText.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            letterText.text = allLetters[letterShowing-1];
        }
    }

    public void activateLetter(int id){
        // Clears inventoryIsActive on the main camera's CameraScript and hides the inventory
        // button, which backButtonPressed shows again.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().inventoryIsActive = false;
        inventoryButton.SetActive(false);
        letter.SetActive(true);
        gameObject.SetActive(true);

        // An id of 0 only reopens the panel on the letter shown last, without touching its text or
        // layout.
        if(id != 0){
            letterShowing = id;

            if(letterShowing == 3){ //Just this hard coding here to add the gemImage
                imageInLetter.sprite = gemImage;
                imageInLetter.gameObject.SetActive(true);

                letterText.GetComponent<RectTransform>().anchorMin = anchorMinWithImageText;
                letterText.GetComponent<RectTransform>().anchorMax = anchorMaxWithImageText;
            }
            else{
                imageInLetter.gameObject.SetActive(false);
                
                letterText.GetComponent<RectTransform>().anchorMin = anchorMinStandardText;
                letterText.GetComponent<RectTransform>().anchorMax = anchorMaxStandardText;
            }
            letterText.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            letterText.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            letterText.text = allLetters[letterShowing-1];
        }

        

        // The camera script stays disabled while the reader is open, and backButtonPressed is the
        // call here that enables it again.
        cam.GetComponent<CameraScript>().enabled = false;
    }

    /// <summary>
    /// Undoes activateLetter by bringing the inventory button back and re-enabling the camera
    /// script on cam. The inventoryIsActive flag cleared on opening is not set back here.
    /// </summary>
    public void backButtonPressed(){
        inventoryButton.SetActive(true);
        gameObject.SetActive(false);
        cam.GetComponent<CameraScript>().enabled = true;
    }
}
