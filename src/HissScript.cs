/*
 * Drives a lift. Outside room 18, once the machine has started, the lift rises toward hissUpObject
 * at 1 unit per second while up is true and calls KuggGame.hissdone on arrival; otherwise it sinks
 * at 1 unit per second. In room 18 only hissLevel18 moves it, and from then on it climbs at 1 unit
 * per second.
 */
using UnityEngine;

public class HissScript : MonoBehaviour
{
    public bool hissActive;
    public GameObject hissUpObject;
    public GameObject kuggar;
    public bool up;
    public bool maskinStarted;
    bool moveHissLevel18;
    public bool room18;
    void Start()
    {
        if(!room18){
            if(PlayerPrefs.GetInt("Reset") == 1){
                PlayerPrefs.SetInt("HissMachineStarted", 0);
            }

            // A machine saved as started restores up and maskinStarted. If puzzle 301 is also
            // done, the lift is placed at the top at once and KuggGame is told.
            if (PlayerPrefs.GetInt("HissMachineStarted") == 1)
            {
                up = true;
                maskinStarted = true;

                if(PlayerPrefs.GetInt("ThisGameIsDone_ID_301") == 1){
                    kuggar.GetComponent<KuggGame>().hissdone();
                    transform.position = hissUpObject.transform.position;
                }
            }
        }
    }

    public void hissLevel18(){

        moveHissLevel18 = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(hissActive && maskinStarted && !room18){
            if(up == true){
            if(transform.position != hissUpObject.transform.position){
            transform.position = Vector3.MoveTowards(transform.position, hissUpObject.transform.position, 1f * Time.deltaTime);
            if(transform.position == hissUpObject.transform.position){
                kuggar.GetComponent<KuggGame>().hissdone();
            }
            }

        } else {
            transform.position -= new Vector3(0f, 1f, 0f) * Time.deltaTime;
        }
        }

        if (moveHissLevel18)
        {
            transform.position += new Vector3(0f, 1f, 0f) * Time.deltaTime;

        }
        
    }
}
