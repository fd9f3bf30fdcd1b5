/*
 * Drives a staged lightning effect around the apophis object. startSmall starts a loop in Update
 * that fires a random small bolt and a sound at ever shorter gaps. Once the gap reaches its floor
 * and startBringinApophisIn has set dialogOver, the five big bolts switch on. After a three-second
 * pause their end markers slide to apophis, and each bolt then anchors to it. When all five have
 * arrived, moveApophisIntoAsk is called; apophisInBox later hides the big bolts and, via
 * deactivesmall, ends the small loop.
 */
using UnityEngine;
using DigitalRuby.LightningBolt;

public class StartFinalLightning : MonoBehaviour {

    public GameObject[] smalls;
    public GameObject big1;
    public GameObject big2;
    public GameObject big3;
    public GameObject big4;
    public GameObject big5;

    public GameObject apophis;
    public GameObject asken;
    public GameObject finalPandora;

    /// <summary>
    /// timer holds Time.time of the last small bolt; timeToMoveTowardsApophis is the time after
    /// which the big end markers may start moving.
    /// </summary>
    private float timer;
    private float timeToMoveTowardsApophis;
    private bool showSmall;
    private bool startBig;

    public GameObject big1end;
    public GameObject big2end;
    public GameObject big3end;
    public GameObject big4end;
    public GameObject big5end;

    /// <summary>
    /// One flag per big bolt, true while its end marker is still travelling toward apophis.
    /// </summary>
    private bool b1;
    private bool b2;
    private bool b3;
    private bool b4;
    private bool b5;

    private bool dialogOver;

    public GameObject particels;

    public GameObject sounds;

    public GameObject electricityAmbient;

    /// <summary>
    /// Current gap in seconds between small bolts; it starts at 1 and is multiplied by 0.95 after
    /// each bolt.
    /// </summary>
    private float dt = 1.0f;

    /// <summary>
    /// Big bolts and the ambient sound start hidden, so nothing shows until startSmall.
    /// </summary>
    void Start() {
        deactivateBig();
        electricityAmbient.SetActive(false);
    }

    public void startSmall() {
        showSmall = true;
        timer = Time.time;
        electricityAmbient.SetActive(true);
        apophis.GetComponent<FloatingOrbScript>().moveToPlayer();
    }

    public void deactivateBig() {
        big1.SetActive(false);
        big2.SetActive(false);
        big3.SetActive(false);
        big4.SetActive(false);
        big5.SetActive(false);
    }
    void activateBig() {
        big1.SetActive(true);
        big2.SetActive(true);
        big3.SetActive(true);
        big4.SetActive(true);
        big5.SetActive(true);
    }

    public void apophisInBox() {
        deactivateBig();
        // The small loop keeps running for 0.3 s after the big bolts vanish; Invoke finds
        // deactivesmall by its name string, so renaming that method breaks this call without a
        // compile error.
        Invoke("deactivesmall", .3f);
        particels.SetActive(true);
        apophis.SetActive(false);
        // PlayerPrefs keeps this flag across sessions, so other code can see that apophis has been
        // trapped.
        PlayerPrefs.SetInt("ApophisTrapped", 1);
    }

    public void deactivesmall() {
        showSmall = false;
        asken.SetActive(false);
        finalPandora.GetComponent<FinalPandoras>().resetFinalLaser();
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.GetComponent<CameraScript>().fadeVigniette.GetComponent<FadeInVignette>().fadeInImage();
        gameObject.GetComponent<PlayThisSound>().playThisOne(0);
        electricityAmbient.SetActive(false);
    }

    public void startBringinApophisIn() {
        dialogOver = true;
        gameObject.GetComponent<PlayThisSound>().playThisOne(1);
        // 0.04 is already below the 0.05 floor, so the next small bolt comes after 0.04 s and its
        // shrink step clamps to 0.05, which starts the big phase on that bolt if showSmall is set.
        dt = 0.04f;
    }

    void Update() {
        if(showSmall && Time.time > timer + dt) {
            // Integer Random.Range excludes its upper bound, so only indices 0 to 3 are picked;
            // smalls needs at least four entries.
            int gameobjektrand = Random.Range(0, 4);
            smalls[gameobjektrand].GetComponent<LightningBoltScript>().Trigger();
            sounds.GetComponent<PlayThisSound>().playOneOfMySounds();
            timer = Time.time;
            dt = dt * 0.95f;
            // From 1.0 the gap takes 59 bolts to drop below 0.05 (0.95^59 is about 0.048), roughly
            // 19 seconds of bolts; after that it stays at 0.05 s.
            if(dt < 0.05f) {
                dt = 0.05f;
                // startBig stops the big bolts from being activated twice; without dialogOver the
                // small bolts keep firing at the floor rate until startBringinApophisIn is called.
                if(!startBig && dialogOver) {
                    startBig = true;
                    activateBig();
                    timeToMoveTowardsApophis = Time.time + 3f;
                    b1 = true;
                    b2 = true;
                    b3 = true;
                    b4 = true;
                    b5 = true;
                }
            }
        }

        // Each flagged end marker moves toward apophis at 4.1 units per second, independent of
        // frame rate.
        if(startBig && Time.time > timeToMoveTowardsApophis) {
            if(b1) {
                big1end.transform.position = Vector3.MoveTowards(big1end.transform.position, apophis.transform.position, 4.1f * Time.deltaTime);
                // MoveTowards lands exactly on the target once it is within one step, so this
                // exact equality is reached; the bolt then ends on apophis itself.
                if(big1end.transform.position == apophis.transform.position) {
                    big1.GetComponent<LightningBoltScript>().EndObject = apophis;
                    b1 = false;
                }
            }
            if(b2) {
                big2end.transform.position = Vector3.MoveTowards(big2end.transform.position, apophis.transform.position, 4.1f * Time.deltaTime);
                if(big2end.transform.position == apophis.transform.position) {
                    big2.GetComponent<LightningBoltScript>().EndObject = apophis;
                    b2 = false;
                }
            }
            if(b3) {
                big3end.transform.position = Vector3.MoveTowards(big3end.transform.position, apophis.transform.position, 4.1f * Time.deltaTime);
                if(big3end.transform.position == apophis.transform.position) {
                    big3.GetComponent<LightningBoltScript>().EndObject = apophis;
                    b3 = false;
                }
            }
            if(b4) {
                big4end.transform.position = Vector3.MoveTowards(big4end.transform.position, apophis.transform.position, 4.1f * Time.deltaTime);
                if(big4end.transform.position == apophis.transform.position) {
                    big4.GetComponent<LightningBoltScript>().EndObject = apophis;
                    b4 = false;
                }
            }
            if(b5) {
                big5end.transform.position = Vector3.MoveTowards(big5end.transform.position, apophis.transform.position, 4.1f * Time.deltaTime);
                if(big5end.transform.position == apophis.transform.position) {
                    big5.GetComponent<LightningBoltScript>().EndObject = apophis;
                    b5 = false;
                }
            }
            // Clearing startBig and dialogOver makes this block finish once; the big phase can
            // only start again after dialogOver is set again while the small loop runs.
            if(!b1 && !b2 && !b3 && !b4 && !b5) {
                apophis.GetComponent<FloatingOrbScript>().moveApophisIntoAsk();
                startBig = false;
                dialogOver = false;
            }
        }
    }
}
