/*
 * Fades a UI image's material alpha in or out by a fixed step per frame, and hides the object when
 * a fade-out ends. In the Menu scene the image starts opaque and fades out. fadeInImage picks step
 * sizes by scene, and in Room_24 it follows each fade-in with an automatic fade-out two seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeInVignette : MonoBehaviour {

    float myalpha;
    public Image myrend;
    bool fadeIn;
    bool fadeOut;
    bool fadeOutAuto;
    float speedIn;
    float speedOut;

    // Use this for initialization

    void Start ()
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            myrend.material.color = new Color(myrend.material.color.r, myrend.material.color.g, myrend.material.color.b, 1);
            gameObject.SetActive(true);
            fadeOutImage();
            speedIn = 1 / 60f;
            speedOut = 1 / 90f;
        }
    }

    public void fadeInImage()
    {
        if (SceneManager.GetActiveScene().name == "Room_24")
        {
            myrend = GetComponent<Image>();
            speedIn = .1f;
            // Room_24 steps: at 0.1 per frame the image fills in about 10 frames, and at 0.0025
            // per frame it empties in about 380.
            speedOut = .0025f;
            fadeOutAuto = true;
        }
        else
        {
            speedIn = 1 / 60f;
            speedOut = 1 / 200f;
        }
        myrend.material.color = new Color(myrend.material.color.r, myrend.material.color.g, myrend.material.color.b, 0);
        gameObject.SetActive(true);
        fadeIn = true;
        if (SceneManager.GetActiveScene().name == "Ending_Scene")
        {
            myrend.gameObject.SetActive(true);
        }
    }

    public void fadeOutImage()
    {
        fadeOut = true;
    }

	// Update is called once per frame
	void Update ()
    {
        if(fadeIn == true)
        {
            myalpha = myrend.material.color.a;
            // Steps are applied per frame and are not scaled by Time.deltaTime, so fade duration
            // depends on frame rate.
            myalpha = myalpha + speedIn;
            myrend.material.color = new Color(myrend.material.color.r, myrend.material.color.g, myrend.material.color.b, myalpha);
            if (myalpha > 1)
            {
                fadeIn = false;
                if(fadeOutAuto)
                {
                    Invoke("fadeOutImage", 2f);
                }
            }
        }

        if (fadeOut == true)
        {
            myalpha = myrend.material.color.a;
            myalpha = myalpha - speedOut;
            myrend.material.color = new Color(myrend.material.color.r, myrend.material.color.g, myrend.material.color.b, myalpha);
            // Ending below 0.05 hides the object and restores alpha to 1, so the image is opaque
            // the next time it is shown without a fade-in.
            if (myalpha < .05f)
            {
                fadeOut = false;
                gameObject.SetActive(false);
                myrend.material.color = new Color(myrend.material.color.r, myrend.material.color.g, myrend.material.color.b, 1);
            }
        }
    }
}
