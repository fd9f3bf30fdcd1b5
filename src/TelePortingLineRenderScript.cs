/*
 * Keeps line renderers drawn from this object to other button objects. Their endpoints are set in
 * Start and refreshed every frame, so the lines follow when anything moves. Each endpoint is
 * pulled a tiny distance toward directionObject. With specialRoom20 set, a fixed layout is used
 * instead: one line passes through three buttons and a second line reaches a fourth.
 */
using UnityEngine;

public class TelePortingLineRenderScript : MonoBehaviour {

    /// <summary>
    /// Parallel arrays indexed together: entry i of linesToShow decides whether myLines[i] is drawn
    /// to otherButtons[i]; the other two arrays need at least as many entries as linesToShow.
    /// </summary>
    public LineRenderer[] myLines;
    public GameObject[] otherButtons;
    public bool[] linesToShow;

    public bool specialRoom20;

    /// <summary>
    /// Set only in the default branch of Start and reused by Update.
    /// </summary>
    int howmany;

    public Transform directionObject;
    private Vector3 dir;

    void Start() {
        // dir points from directionObject to this object, so subtracting it moves each point
        // slightly toward directionObject.
        dir = (this.transform.position - directionObject.position).normalized;
        if(!specialRoom20) {
            howmany = linesToShow.Length;
            for(int i = 0; i < howmany; i++) {
                if(linesToShow[i]) {
                    myLines[i].SetPosition(0, this.transform.position - (dir * 0.0001f));
                    myLines[i].SetPosition(1, otherButtons[i].transform.position - (dir * 0.0001f));
                }
            }
        } else {//Raum 20
            if(linesToShow[0]) {
                myLines[0].SetPosition(0, this.transform.position - (dir * 0.00012f));
                myLines[0].SetPosition(1, otherButtons[0].transform.position - (dir * 0.00012f));
                myLines[0].SetPosition(2, otherButtons[1].transform.position - (dir * 0.00012f));
                myLines[0].SetPosition(3, otherButtons[2].transform.position - (dir * 0.00012f));
                myLines[1].SetPosition(0, this.transform.position - (dir * 0.00012f));
                myLines[1].SetPosition(1, otherButtons[3].transform.position - (dir * 0.00012f));
            }
        }
    }

    void Update() {
        if(!specialRoom20) {
            for(int i = 0; i < howmany; i++) {
                if(linesToShow[i]) {
                    // The direction is recomputed each frame so the offset stays correct when
                    // either object moves.
                    dir = (this.transform.position - directionObject.position).normalized;
                    myLines[i].SetPosition(0, this.transform.position - (dir * 0.0001f));
                    myLines[i].SetPosition(1, otherButtons[i].transform.position - (dir * 0.0001f));
                }
            }
        } else {//Raum 20
            if(linesToShow[0]) {
                dir = (this.transform.position - directionObject.position).normalized;
                myLines[0].SetPosition(0, this.transform.position - (dir * 0.00012f));
                myLines[0].SetPosition(1, otherButtons[0].transform.position - (dir * 0.00012f));
                myLines[0].SetPosition(2, otherButtons[1].transform.position - (dir * 0.00012f));
                myLines[0].SetPosition(3, otherButtons[2].transform.position - (dir * 0.00012f));
                myLines[1].SetPosition(0, this.transform.position - (dir * 0.00012f));
                myLines[1].SetPosition(1, otherButtons[3].transform.position - (dir * 0.00012f));
            }
        }
    }
}
