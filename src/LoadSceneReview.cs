/*
 * Handles two buttons: one opens the store listing. The other copies the saved start position into
 * WhatPosition and loads the saved room by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneReview : MonoBehaviour
{

    public void pressedReview()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.calledor.legacytwo");
    }

    public void pressedResume()
    {
        int posN = PlayerPrefs.GetInt("SaveInstance_StartPosition");
        int loadLevel = PlayerPrefs.GetInt("SaveInstance_StartRoom");
        PlayerPrefs.SetInt("WhatPosition", posN);
        SceneManager.LoadScene(loadLevel);
    }


}
