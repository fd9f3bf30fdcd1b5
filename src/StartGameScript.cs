using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// No behavior. aa does nothing.
/// </summary>
public class StartGameScript : MonoBehaviour {




    // Use this for initialization
    void Start()
    {

    }

    public void aa()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
