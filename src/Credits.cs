/*
 * Scrolls a credits panel upward by shifting its anchors 0.002 each frame. When the scroll
 * finishes, the panel hides itself and calls the main menu's activateAfterCredits. Start sets
 * start to true, so the first startCredits call hides the panel, and a later call resets the
 * anchors and scrolls again.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    public bool start;

    RectTransform rect;

    float  cum;


    public GameObject main;
    // Start is called before the first frame update
    void Start()
    {
        start = true;
        rect = GetComponent<RectTransform>();
       
    }

    public void startCredits()
    {
        if(start)
        {
            start = false;
           
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            rect = GetComponent<RectTransform>();
            // Zeroing the offsets makes the anchors alone set the panel rectangle, which begins
            // 1.5 screen heights below the view.
            rect.offsetMax = new Vector2(0,0);
            rect.offsetMin = new Vector2(0, 0);
            rect.anchorMin = new Vector2(0.3f, -1.5f);
            rect.anchorMax = new Vector2(0.7f, 0);
            start = true;
            cum = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (start == true)
        {
            if (start == true)
            {
                rect.offsetMax = new Vector2(0, 0);
                rect.offsetMin = new Vector2(0, 0);
                rect.anchorMin += new Vector2(0, 0.002f);
                rect.anchorMax += new Vector2(0, 0.002f);
                cum = cum + 0.002f;


                // Ends after about 1275 frames. By then anchorMin.y has moved from -1.5 to about
                // 1.05, so the panel sits fully above the screen. The speed depends on frame rate.
                if (cum > 2.55)
                {
                    this.gameObject.SetActive(false);
                    start = false;
                    cum = 0;
                    main.GetComponent<MainMenuScript>().activateAfterCredits();
                }

            }
        }
    }
}
