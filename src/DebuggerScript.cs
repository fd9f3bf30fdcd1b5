/*
 * Provides a debug panel for jumping between scenes. Start hides all 23 button objects, debugPress
 * flips each one's active state, and each buttonNPress method loads one scene by name through
 * SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebuggerScript : MonoBehaviour
{
    /// <summary>
    /// Each field is used in both Start and debugPress, so all 23 must be assigned in the scene for
    /// either method to finish.
    /// </summary>
    public GameObject button2, button3,button4,button5,button8,button9,button10
        ,button12,button13,button11,button15,button7,button16,button6,button17,button18
        ,button19, button20, button21, button22, button23, button24,button25;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden at scene start, so the panel stays out of view until debugPress is called.
        button2.SetActive(false);
        button3.SetActive(false);
        button4.SetActive(false);
        button5.SetActive(false);
        button8.SetActive(false);
        button9.SetActive(false);
        button10.SetActive(false);
        button12.SetActive(false);
        button13.SetActive(false);
        button11.SetActive(false);
        button15.SetActive(false);
        button7.SetActive(false);
        button16.SetActive(false);
        button6.SetActive(false);
        button17.SetActive(false);
        button18.SetActive(false);
        button19.SetActive(false);
        button20.SetActive(false);
        button21.SetActive(false);
        button22.SetActive(false);
        button23.SetActive(false);
        button24.SetActive(false);
        button25.SetActive(false);
    }

    /// <summary>
    /// Flips each button separately instead of setting one shared state, so a button already shown
    /// elsewhere ends up hidden while the others appear.
    /// </summary>
    public void debugPress()
    {
        button2.SetActive(!button2.activeSelf);
        button3.SetActive(!button3.activeSelf);
        button4.SetActive(!button4.activeSelf);
        button5.SetActive(!button5.activeSelf);
        button8.SetActive(!button8.activeSelf);
        button9.SetActive(!button9.activeSelf);
        button10.SetActive(!button10.activeSelf);
        button12.SetActive(!button12.activeSelf);
        button13.SetActive(!button13.activeSelf);
        button11.SetActive(!button11.activeSelf);
        button15.SetActive(!button15.activeSelf);
        button7.SetActive(!button7.activeSelf);
        button16.SetActive(!button16.activeSelf);
        button6.SetActive(!button6.activeSelf);
        button17.SetActive(!button17.activeSelf);
        button18.SetActive(!button18.activeSelf);
        button19.SetActive(!button19.activeSelf);
        button20.SetActive(!button20.activeSelf);
        button21.SetActive(!button21.activeSelf);
        button22.SetActive(!button22.activeSelf);
        button23.SetActive(!button23.activeSelf);
        button24.SetActive(!button24.activeSelf);
        button25.SetActive(!button25.activeSelf);
    }

    /// <summary>
    /// Each press method loads a single scene by its name, and that scene has to be in the build
    /// settings for LoadScene to find it.
    /// </summary>
    public void button2Press()
    {
        SceneManager.LoadScene("Second_MiddleRoom_Scene");
    }
    public void button3Press()
    {
        SceneManager.LoadScene("ThirdRoom");
    }
    public void button4Press()
    {
        SceneManager.LoadScene("FourthScene");
    }
    public void button5Press()
    {
        SceneManager.LoadScene("Room_5");
    }
    public void button8Press()
    {
        SceneManager.LoadScene("Room_8");
    }
    public void button9Press()
    {
        SceneManager.LoadScene("Room_9");
    }
    public void button10Press()
    {
        SceneManager.LoadScene("Room_10");
    }
    public void button12Press()
    {
        SceneManager.LoadScene("Room_12");
    }
    public void button13Press()
    {
        SceneManager.LoadScene("Room_13");
    }
    public void button11Press()
    {
        SceneManager.LoadScene("Room_11");
    }
    public void button15Press()
    {
        SceneManager.LoadScene("Room_15");
    }
    public void button7Press()
    {
        SceneManager.LoadScene("Room_7");
    }
    public void button16Press()
    {
        SceneManager.LoadScene("Room_16");
    }
    public void button6Press()
    {
        SceneManager.LoadScene("Room_6");
    }
    public void button17Press()
    {
        SceneManager.LoadScene("Room_17");
    }
    public void button18Press()
    {
        SceneManager.LoadScene("Room_18");
    }
    public void button19Press()
    {
        SceneManager.LoadScene("Room_19");
    }
    public void button20Press()
    {
        SceneManager.LoadScene("Room_20");
    }
    public void button21Press()
    {
        SceneManager.LoadScene("Room_21");
    }
    public void button22Press()
    {
        SceneManager.LoadScene("Room_22");
    }
    public void button23Press()
    {
        SceneManager.LoadScene("Room_23");
    }
    public void button24Press()
    {
        SceneManager.LoadScene("Room_24");
    }
    /// <summary>
    /// The last button loads Ending_Scene instead of a numbered room.
    /// </summary>
    public void button25Press()
    {
        SceneManager.LoadScene("Ending_Scene");
    }

}
