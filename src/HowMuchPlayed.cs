using UnityEngine;

/// <summary>
/// Accumulates total play time across sessions and writes it every 30 seconds.
/// </summary>
public class HowMuchPlayed : MonoBehaviour
{
    float startTime;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = PlayerPrefs.GetFloat("TimePlayed");
        startTime = Time.time;
    }
    
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (Time.time > startTime + 30) {
            saveTime();
            startTime = Time.time;
        }
        
    }

    public void saveTime() {
        // Abs keeps the stored total from going negative.
        timer = Mathf.Abs(timer);
        PlayerPrefs.SetFloat("TimePlayed", timer);
    }
}
