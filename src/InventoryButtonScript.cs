/*
 * Backs one inventory slot. Starting a drag hands the item's ID and image to CameraScript so it
 * can be placed, and a tap shows the item's name and toggles its large picture. Items 0 and 99
 * cannot be dragged, and items 0, 1, 2 and 99 have no large picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryButtonScript : MonoBehaviour
{
    public Image itemImage;
    public int ID;

    public GameObject cam;

    public CameraScript camScript;

    public string nameToShow;

    bool dontShowName;

    public Sprite mySpriteLarge;
    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        camScript = cam.GetComponent<CameraScript>();
        

    }

    public void resetThis(){
        // Zero offsets and a zero anchored position make the image rect match its anchors again,
        // undoing any move or resize.
        itemImage.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
        itemImage.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
        itemImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
    }

    public void begandraggin(){
        if(ID != 0 && ID != 99){
            camScript.itemIDToInstantiate = ID;
            camScript.ImageToInstantiate = itemImage;
            camScript.instantiateItemFromInventory = true;
            // Makes the next showMyName call skip the name and the picture; that call clears the
            // flag again, whether it skipped or not.
            dontShowName = true;
        }
        camScript.hideLareImage();
    }

    public void showMyName()
    {
        if (!dontShowName)
        {   
            cam.GetComponent<MonologScript>().incomingTextTop(ID);
            if (!camScript.largeImageInventory.activeSelf)
            {
                // ID 17 leaves the top ingredients shown; every other item with a picture hides
                // them.
                if (ID != 1 && ID != 2 && ID != 0 && ID != 99)
                {
                    camScript.imageSpriteLarge.GetComponent<Image>().sprite = mySpriteLarge;
                    camScript.showLargeImage();
                    if(ID != 17){
                        cam.GetComponent<MonologScript>().deactivateTopIngredients();
                    }
                }

            }
            else if (camScript.imageSpriteLarge.GetComponent<Image>().sprite == mySpriteLarge)
            {
                // Tapping the slot whose picture is already shown closes it.
                camScript.hideLareImage();
            }else if(ID != 1 && ID != 2 && ID != 0 && ID != 99)
            {
                camScript.imageSpriteLarge.GetComponent<Image>().sprite = mySpriteLarge;
                if (ID != 17)
                {
                    cam.GetComponent<MonologScript>().deactivateTopIngredients();
                }
            }
            else
            {
                camScript.hideLareImage();
            }
        }

        dontShowName = false;
    }
}
