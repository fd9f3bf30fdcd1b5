/*
 * One clickable puzzle piece. It remembers its starting sprite and switches between the default
 * (0), hint (1) and wrong (2) sprites on request. Clicks are passed with its ID to the parent's
 * gotClicked.
 */
using UnityEngine;

public class KlickerIndividualGame : MonoBehaviour
{
    public Sprite wrongSprite;
    public Sprite hintSprite;
    Sprite mySprite;
    Sprite defaultSprite;
    SpriteRenderer mySpriteRenderer;
    public GameObject parent;
    public int ID;

	// Start is called before the first frame update
	void Start()
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
        // The sprite shown at Start becomes the default that changeSprite(0) restores.
        defaultSprite = mySpriteRenderer.sprite;
    }

    /// <summary>
    /// Values other than 0, 1 or 2 leave the sprite unchanged.
    /// </summary>
    public void changeSprite(int changeTo) 
    {
        if (changeTo == 0)
        {
            mySpriteRenderer.sprite = defaultSprite;
        }
        else if (changeTo == 1)
        {
            mySpriteRenderer.sprite = hintSprite;
        }
        else if (changeTo == 2) 
        {
            mySpriteRenderer.sprite = wrongSprite;
        }
    }

	public void ClickedOnMe()
	{
        parent.GetComponent<KlickerGameScriptParent>().gotClicked(ID, this);
	}


	// Update is called once per frame
	void Update()
    {
        
    }
}
