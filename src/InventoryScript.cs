/*
 * Runs the slide-up inventory bar. Collected items are kept as a string of '0' and '1' characters
 * saved under the PlayerPrefs key "CollectedItems". The character at index n is the flag for item
 * ID n, and index 0 is skipped. Start loads that string, creates a fixed pool of button objects
 * under underPanel and fills them in ID order. Each later gain or loss of a nonzero item destroys
 * the whole pool and rebuilds it the same way. Pressing the open control flips a direction sign,
 * and Update follows it to slide the panel's anchors up or down.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryScript : MonoBehaviour
{
    private VerticalLayoutGroup verticalGroup;
    private bool openCloseInventory;
    private RectTransform inventoryRectTransform;
    /// <summary>
    /// Sign of the next slide: +1 opens and -1 closes. Start sets -1, so the first
    /// pressedOpenInventory flips it to +1 and opens the bar.
    /// </summary>
    private float direction;
    public GameObject buttonToInventory;
    public GameObject underPanel;
    public GameObject buttonInventory;
    public GameObject gravityButton;
    public int numberOfButtons;
    public Sprite[] itemSprites;
    public Sprite[] largeSprites;
    public Sprite arrowRight;
    public Sprite arrowLeft;
    public Sprite standardButton;
    public Sprite arrowButton;

    /// <summary>
    /// Flag string indexed by item ID. Every character from index 1 on must be a digit, because
    /// updateInventory parses them one at a time.
    /// </summary>
    private string collectedItems;

    /// <summary>
    /// Button objects by slot position. Its length is fixed from numberOfButtons in Start.
    /// </summary>
    private GameObject[] inventButtonList;
    public GameObject letterParent;
    public GameObject noteParent;

    public ScrollRect scrollR;

    public GameObject cam;

    private bool pickedUpGravity;

    public AudioSource myAudioSource;
    public AudioClip openInventoryClip;

    void Start()
    {
        // GetInt returns 0 for a missing key, so sound is also muted when no SFX setting was ever
        // saved.
        if (PlayerPrefs.GetInt("SFX") == 0)
        {
            myAudioSource.volume = 0.0f;
        }

        // The gravity turner has its own key rather than a place in the item string. That key
        // decides whether its button shows.
        if (PlayerPrefs.GetInt("PickedUpGravityTurner") == 1)
        {
            gravityButton.SetActive(true);
            pickedUpGravity = true;
        }
        else
        {
            gravityButton.SetActive(false);
        }

        scrollR = GetComponent<ScrollRect>();

        // Overrides any Inspector value. The button array and the anchor width below both depend
        // on it, so it must be set first.
        numberOfButtons = 30;
        verticalGroup = GetComponent<VerticalLayoutGroup>();
        inventoryRectTransform = GetComponent<RectTransform>();
        direction = -1.0f;
        inventButtonList = new GameObject[numberOfButtons];
        PlayerPrefs.SetInt("Reset", 0);


        if (PlayerPrefs.GetInt("Reset") == 1)
        {
            PlayerPrefs.SetInt("PickedUpGravityTurner", 1);
            CreateInventoryButtons();
            updateAndSaveInventoryCondition(0);
            updateInventory();
        }
        else
        {
            collectedItems = PlayerPrefs.GetString("CollectedItems");
            // Buttons must exist before updateInventory runs, because it reads their ID fields.
            CreateInventoryButtons();
            updateInventory();
        }

        // Width is one sixth of the parent per button, so 30 buttons give anchorMax.x = 5.0. The y
        // value of 0 matches the closed height that Update uses.
        inventoryRectTransform.anchorMax = new Vector2(0.16666667f * numberOfButtons, 0.0f);
    }

    /// <summary>
    /// Acts only while the letter is hidden. It clears the camera's inventoryIsActive itself,
    /// because pressedOpenInventory (which here closes the open bar) does not clear it.
    /// </summary>
    public void pressedLetter()
    {
        if (!letterParent.activeSelf)
        {
            letterParent.SetActive(true);
            letterParent.GetComponent<LetterScript>().activateLetter(0);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().inventoryIsActive = false;
            pressedOpenInventory();
        }
    }

    public void pressedSwipeRight()
    {
        
        // Moves the button strip one fifth of the parent width to the left. pressedSwipeLeft is
        // the exact inverse, and closing the bar resets both anchors.
        underPanel.GetComponent<RectTransform>().anchorMax -= new Vector2(0.2f, 0);
        underPanel.GetComponent<RectTransform>().anchorMin -= new Vector2(0.2f, 0);
    }

    public void pressedSwipeLeft()
    {
        underPanel.GetComponent<RectTransform>().anchorMax += new Vector2(0.2f, 0);
        underPanel.GetComponent<RectTransform>().anchorMin += new Vector2(0.2f, 0);
    }

    public void pressedNote()
    {
        if (!noteParent.activeSelf)
        {
            noteParent.SetActive(true);
            noteParent.GetComponent<NotepadScript>().activateNote(0);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().inventoryIsActive = false;
            pressedOpenInventory();
        }
    }

    /// <summary>
    /// Records a pickup by ID. An ID of 0 resets the string to items 1 and 2 only and skips the
    /// rebuild. An ID of 87 sets the separate gravity flag and leaves the string alone. Any other
    /// ID sets its character to '1', which throws if the ID is not below the string length. For
    /// every nonzero ID the button pool is rebuilt.
    /// </summary>
    public void updateAndSaveInventoryCondition(int newItem)
    {
        if (newItem == 0)
        {
            collectedItems = "X1100000000000000000000000000000000000000000000000";
            PlayerPrefs.SetString("CollectedItems", collectedItems);
        }
        else if(newItem == 87)
        {
            PlayerPrefs.SetInt("PickedUpGravityTurner", 1);
            pickedUpGravity = true;
            gravityButton.SetActive(true);
        }
        else
        {
            // Remove followed by Insert replaces one character and keeps the length, so each index
            // still equals its ID.
            collectedItems = collectedItems.Remove(newItem, 1);
            collectedItems = collectedItems.Insert(newItem, "1");
            PlayerPrefs.SetString("CollectedItems", collectedItems);
        }

        if (newItem != 0)
        {
            foreach (GameObject go in inventButtonList)
            {
                // Destroy takes effect at the end of the frame, so the old buttons stay under
                // underPanel briefly beside the new ones.
                Destroy(go);
            }
            CreateInventoryButtons();
            updateInventory();
        }
    }

    /// <summary>
    /// Puts newID into the first empty slot (ID 0) without saving and without adding arrow buttons.
    /// The loop bound only caps how many slots are searched. Sprites come from index newID - 1.
    /// </summary>
    public void updateOneButton(int newID)
    {
        int inventButtonPlace = 0;
        
        for (int i = 1; i <= collectedItems.Length-1; i++)
        {
            if (inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID == 0)
            {
                inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.sprite = itemSprites[newID-1];
                inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID = newID;
                inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().mySpriteLarge = largeSprites[newID - 1];
                return;
            }
            inventButtonPlace = inventButtonPlace + 1;
            
        }
    }

    /// <summary>
    /// Clears the flag for usedItem to '0', saves the string and rebuilds the pool. usedItem must
    /// be below the string length.
    /// </summary>
    public void removeAndSaveInventoryCondition(int usedItem)
    {
        Debug.Log("Reset");
        collectedItems = collectedItems.Remove(usedItem, 1);
        collectedItems = collectedItems.Insert(usedItem, "0");
        PlayerPrefs.SetString("CollectedItems", collectedItems);

        foreach (GameObject go in inventButtonList)
        {
            Destroy(go);
        }

        CreateInventoryButtons();
        updateInventory();
    }

    /// <summary>
    /// Creates numberOfButtons fresh buttons with hidden images and ID 0, the value that
    /// updateInventory and updateOneButton treat as a free slot. The old pool is destroyed before
    /// each call, so click listeners added later never pile up on one button.
    /// </summary>
    public void CreateInventoryButtons()
    {
        for(int i = 1; i <= numberOfButtons; i++)
        {
            GameObject newItem= Instantiate(buttonInventory, transform.position, Quaternion.identity);
            inventButtonList[i-1] = newItem;
            newItem.transform.SetParent(underPanel.transform);
            // Reparenting can change the scale to fit the new parent, so it is reset to 1.
            newItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            newItem.GetComponent<InventoryButtonScript>().itemImage.sprite = null;
            newItem.GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(false);
            newItem.GetComponent<InventoryButtonScript>().itemImage.preserveAspect = true;
            newItem.GetComponent<InventoryButtonScript>().ID = 0;
        }
        
    }

    public void updateInventory()
    {
        
        // Total of collected items, summed from every flag after index 0. It decides whether
        // paging arrows are needed.
        int tot = 0;
        
        //for loop without the "0"
        for(int j = 1; j < collectedItems.Length; j++)
        {
            tot = tot + int.Parse(collectedItems.Substring(j, 1));
        }

        int inventButtonPlace = 0;

        // Walks the IDs in order and places each collected one in the next slot. Before placing,
        // the slot index is checked against 5, 11, 17 and 23. If the item count is large enough,
        // that slot gets a right arrow and the next slot a left arrow, both with ID 99, and the
        // item moves two slots on.
        for(int i = 1; i <= collectedItems.Length-1; i++)
        {
            if(inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID == 0)
            {
                if(int.Parse(collectedItems.Substring(i, 1)) == 1)
                {
                    // Example: with 7 items, items 1 to 5 fill slots 0 to 4. Item 6 arrives at
                    // slot 5, so slots 5 and 6 become arrows and item 6 lands in slot 7, with item
                    // 7 in slot 8. With only 6 items, all fit in slots 0 to 5 and no arrows
                    // appear.
                    if (inventButtonPlace == 5 && tot >= 7)
                    {

                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowRight;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().onClick.AddListener(pressedSwipeRight);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().image.overrideSprite = arrowButton;

                        inventButtonList[inventButtonPlace+1].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowLeft;
                        inventButtonList[inventButtonPlace+1].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace+1].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace+1].GetComponent<Button>().onClick.AddListener(pressedSwipeLeft);
                        inventButtonList[inventButtonPlace+1].GetComponent<Button>().image.overrideSprite = arrowButton;
                        inventButtonPlace = inventButtonPlace + 2;

                    }
                    // Checked after the first block. That block moves the index from 5 to 7, so at
                    // most one arrow pair is added per item.
                    if(inventButtonPlace == 11 && tot >= 10)
                    {
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowRight;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().onClick.AddListener(pressedSwipeRight);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().image.overrideSprite = arrowButton;

                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowLeft;
                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace + 1].GetComponent<Button>().onClick.AddListener(pressedSwipeLeft);
                        inventButtonList[inventButtonPlace + 1].GetComponent<Button>().image.overrideSprite = arrowButton;
                        inventButtonPlace = inventButtonPlace + 2;
                    }
                    if (inventButtonPlace == 17 && tot >= 13)
                    {
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowRight;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().onClick.AddListener(pressedSwipeRight);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().image.overrideSprite = arrowButton;

                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowLeft;
                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace + 1].GetComponent<Button>().onClick.AddListener(pressedSwipeLeft);
                        inventButtonList[inventButtonPlace + 1].GetComponent<Button>().image.overrideSprite = arrowButton;
                        inventButtonPlace = inventButtonPlace + 2;
                    }
                    if (inventButtonPlace == 23 && tot >= 16)
                    {
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowRight;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().onClick.AddListener(pressedSwipeRight);
                        inventButtonList[inventButtonPlace].GetComponent<Button>().image.overrideSprite = arrowButton;

                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().itemImage.sprite = arrowLeft;
                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().ID = 99;
                        inventButtonList[inventButtonPlace + 1].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                        inventButtonList[inventButtonPlace + 1].GetComponent<Button>().onClick.AddListener(pressedSwipeLeft);
                        inventButtonList[inventButtonPlace + 1].GetComponent<Button>().image.overrideSprite = arrowButton;
                        inventButtonPlace = inventButtonPlace + 2;
                    }

                    // Sprite arrays are indexed by ID - 1, so they need an entry for every
                    // collected ID.
                    inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.sprite = itemSprites[i-1];
                    inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().ID = i;
                    inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().itemImage.gameObject.SetActive(true);
                    inventButtonList[inventButtonPlace].GetComponent<InventoryButtonScript>().mySpriteLarge = largeSprites[i-1];

                    // The letter and the note open their own views on click, and their
                    // EventTrigger is turned off.
                    if (i == 1)
                    {
                        inventButtonList[inventButtonPlace].GetComponent<Button>().onClick.AddListener(pressedLetter);
                        inventButtonList[inventButtonPlace].GetComponent<EventTrigger>().enabled = false;
                    }
                    else if (i == 2)
                    {
                        inventButtonList[inventButtonPlace].GetComponent<Button>().onClick.AddListener(pressedNote);
                        inventButtonList[inventButtonPlace].GetComponent<EventTrigger>().enabled = false;
                    }
                    inventButtonPlace = inventButtonPlace + 1;

                }

            }
            
        }

    }
    // Update is called once per frame
    void Update()
    {
        // Anchors move one parent height per second in the current direction, so the 0.2 travel
        // takes about 0.2 s. Offsets are zeroed each frame so the rect matches its anchors.
        if (openCloseInventory)
        {
            float anchorMax = inventoryRectTransform.anchorMax.y + direction * 1.0f * Time.deltaTime;
            float anchorMin = inventoryRectTransform.anchorMin.y + direction * 1.0f * Time.deltaTime;
            inventoryRectTransform.anchorMin = new Vector2(0.0f, anchorMin);
            inventoryRectTransform.anchorMax = new Vector2(0.16666667f * numberOfButtons, anchorMax);
            inventoryRectTransform.offsetMin = new Vector2(0, 0);
            inventoryRectTransform.offsetMax = new Vector2(0, 0);

            // Opening ends once anchorMin.y passes 0. The anchors then snap to exactly 0 to 0.2,
            // removing any overshoot from the last frame.
            if(anchorMin > 0.0f && direction == 1.0f)
            {
                openCloseInventory = false;
                inventoryRectTransform.anchorMin = new Vector2(0.0f, 0.0f);
                inventoryRectTransform.anchorMax = new Vector2(0.16666667f * numberOfButtons, 0.2f);
                inventoryRectTransform.offsetMin = new Vector2(0, 0);
                inventoryRectTransform.offsetMax = new Vector2(0, 0);
            }
            else if(anchorMin < -0.2f && direction == -1.0f)
            {
                openCloseInventory = false;
                inventoryRectTransform.anchorMin = new Vector2(0.0f, -0.2f);
                inventoryRectTransform.anchorMax = new Vector2(0.16666667f * numberOfButtons, 0.0f);
                inventoryRectTransform.offsetMin = new Vector2(0, 0);
                inventoryRectTransform.offsetMax = new Vector2(0, 0);
                underPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1.0f, underPanel.GetComponent<RectTransform>().anchorMax.y);
                underPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, underPanel.GetComponent<RectTransform>().anchorMin.y);
            }
        }
        
    }

    /// <summary>
    /// Toggles the bar. Either way it hides the monolog text background and plays the open sound.
    /// Opening hides the open button and the gravity button and sets the camera's
    /// inventoryIsActive. Closing shows the open button again, and the gravity button only if it
    /// was picked up.
    /// </summary>
    public void pressedOpenInventory()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MonologScript>().myTextBackground.SetActive(false);
        myAudioSource.PlayOneShot(openInventoryClip);
        openCloseInventory = true;
        direction = direction * -1.0f;
        if (direction == 1.0f)
        {
            buttonToInventory.SetActive(false);
            gravityButton.SetActive(false);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraScript>().inventoryIsActive = true;
        }
        else
        {
            if(pickedUpGravity == true)
            {
                gravityButton.SetActive(true);
            }
           buttonToInventory.SetActive(true);
        }
    }
}
