/*
 * Animates a two-stage sequence that startVatten begins. vattenNiva first moves toward vattenPos
 * at 0.05 units per second. On arrival its goal switches to vattenPipeNiva at 0.01 units per
 * second, vattenStrale is shown, and hink, itemBotten and havstang begin moving. vattenStrale
 * hides when the second goal is reached, and largeContainer's collider is disabled once hink is in
 * place. Start jumps to the end state when the 810 done flag is set.
 */
using UnityEngine;

public class VattenGameParent : MonoBehaviour {

    public GameObject vattenNiva, vattenPos, hink, havstang, itemBotten, vattenPipeNiva, vattenStrale, vattenHinkFinalPos, havstangFinalPosition, itemBottenFinalPosition;
    Vector3 startPositionVattenNiva;
    Vector3 goalVattenNiva;
    bool moveVattenNiva;
    bool moveHinkAndHavstang;
    float vattenSpeed;
    public GameObject largeContainer;

    // Use this for initialization
    void Start () {
        startPositionVattenNiva = vattenNiva.transform.position;
        goalVattenNiva = vattenPos.transform.position;
        vattenSpeed = 0.5f;

        if (PlayerPrefs.GetInt("ThisGameIsDone_ID_810") == 1) {
            hink.transform.position = vattenHinkFinalPos.transform.position;
            itemBotten.transform.position = itemBottenFinalPosition.transform.position;
            // A single fixed rotation stands in for the gradual rotation that Update applies.
            havstang.transform.Rotate(new Vector3(-29.7561f, 0f,0f));
            largeContainer.GetComponent<Collider>().enabled = false;
        }
    }

    public void startVatten() {
        moveVattenNiva = true;
    }

    // Update is called once per frame
    void Update () {
        if (moveVattenNiva) {
            // The step is 0.1 times vattenSpeed, so 0.05 units per second at first and 0.01 after
            // the switch.
            vattenNiva.transform.position = Vector3.MoveTowards(vattenNiva.transform.position, goalVattenNiva, 0.1f * Time.deltaTime * vattenSpeed);
            // This branch is tested first, so the goal switches on the first frame vattenNiva
            // reaches vattenPos. The next step moves it away, so the branch does not repeat.
            if (vattenNiva.transform.position == vattenPos.transform.position) {
                // sänk ner hinken och lyft havstången av den.
                goalVattenNiva = vattenPipeNiva.transform.position;
                vattenSpeed = 0.1f;
                moveHinkAndHavstang = true;
                vattenStrale.SetActive(true);
            } else if (vattenNiva.transform.position == goalVattenNiva && vattenNiva.transform.position == vattenPipeNiva.transform.position) {
                // Deactivate vattenström
                moveVattenNiva = false;
                vattenStrale.SetActive(false);
            }
        }

        if (moveHinkAndHavstang) {
            hink.transform.position = Vector3.MoveTowards(hink.transform.position, vattenHinkFinalPos.transform.position, 0.025f * Time.deltaTime);
            itemBotten.transform.position = Vector3.MoveTowards(itemBotten.transform.position, itemBottenFinalPosition.transform.position, 0.025f * Time.deltaTime);
            // havstang turns 3.1 degrees per second about x for as long as hink travels, so its
            // final angle depends on that travel time.
            havstang.transform.Rotate(new Vector3(-3.1f, 0f, 0f) * Time.deltaTime);

            // Only hink's arrival ends the motion of all three objects.
            if (hink.transform.position == vattenHinkFinalPos.transform.position) {
                moveHinkAndHavstang = false;
                largeContainer.GetComponent<Collider>().enabled = false;
            }
        }
    }
}
