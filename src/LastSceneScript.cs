/*
 * Fills in the ending screen. Start swaps the headline, body and sub texts for the bad-ending set
 * when the BadEnd preference is 1, and it formats the stored play time. The buttons open the store
 * page, quit the app, or replay the last room. Replaying first clears the ending flags and fades
 * the screen out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LastSceneScript : MonoBehaviour
{
    public Text totalTimeText;
    public Text mainTitle;
    public Text mainText1;
    public Text mainText2;
    public FadeInVignette fader;

    public Text sub1;
    public Text sub2;
    public Text sub3;
    public Text sub4;
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so the default texts stay unless BadEnd was saved as
        // 1.
        int badEnd = PlayerPrefs.GetInt("BadEnd");

        if (badEnd == 1)
        {
            mainTitle.text = "SISTER AND BROTHER STILL MISSING";
            mainText1.text = "A couple of weeks ago Harley Scartaris disappeared in the desert while leaving nothing but a note behind saying he had found an artifact. His sister Mira went after him only to disappear as well.";
            mainText2.text = "The siblings did most likely enter the lost pyramid recently discovered by Harley. A search party entered the pyramid last week but came back empty handed. What happened to them is something we might never know.";

            sub1.text = "Corruption in the parliament";
            sub2.text = "Wave of violence in Europe";
            sub3.text = "''We've never seen this amount of crime before''";
            sub4.text = "12 reasons why you should stay at home";
        }
        //END BAD END


        float time = PlayerPrefs.GetFloat("TimePlayed");

        // For example, 3725.9 becomes 3725 and 3725 / 3600 = 1 hour; 3725.9 % 3600 = 125.9, which
        // becomes 125, then 125 / 60 = 2 minutes and 125 % 60 = 5 seconds.
        int houres = (int)time / 3600;
        int minutes = (int)(time % 3600f) / 60;
        int seconds = (int)(time % 3600f) % 60;


        totalTimeText.text = "Total time played: " + houres.ToString() + " hours " + minutes.ToString() + " minutes " + seconds.ToString() + " seconds";

    }


    public void reviewTheGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.calledor.legacytwo");
    }

    public void quitTheGame()
    {
        Application.Quit();
    }

    public void playLastRoom()
    {
        // All three ending flags return to 0, so the replayed room starts from the non-bad state
        // and this screen later shows the default texts.
        PlayerPrefs.SetInt("ApophisTrapped", 0);
        PlayerPrefs.SetInt("ChooseBadEnding", 0);
        PlayerPrefs.SetInt("BadEnd", 0);
        fader.fadeInImage();
        // The 1.5 s delay lets the fade play before the scene changes; Invoke finds loadScene by
        // name.
        Invoke("loadScene", 1.5f);
    }

    public void loadScene()
    {
        SceneManager.LoadScene("Room_24");
    }
}
