/*
 * Links a child object to this one in one of three modes chosen by flags. By default the child
 * keeps a fixed position offset. With laserStart, the child keeps a fixed Euler-angle offset. With
 * laserController, this object's z between laserMax and laserMin sets the child's yaw in steps,
 * and a sound plays when the step changes. stopThis freezes every mode.
 */
using UnityEngine;

public class SecondLevel_Laser_FollowMe : MonoBehaviour {
    public GameObject child;
    public Vector3 offset;

    public bool laserStart;

    public bool laserController;
    public GameObject laserMax, laserMin;
    public float maxAngle;
    public float oldInterpol;
    Vector3 offsetAngle;
    Vector3 startAngleController;
    public bool mirror;
    public bool stopThis;
    public GameObject myMirrorParent;

    // Use this for initialization
    void Start() {
        // Offsets are captured from the starting layout, so each mode keeps the relation the scene
        // begins with.
        if (!this.laserStart && !this.laserStart && !laserController) {
            this.offset = transform.position - this.child.transform.position;
        } else if (this.laserStart) {
            this.offsetAngle = transform.eulerAngles - child.transform.eulerAngles;
        }  else if (this.laserController) {
            this.startAngleController = this.child.transform.eulerAngles;
        }
    }

    // Update is called once per frame
    void Update() {
        if (!this.stopThis) {
            if (!this.laserStart && !this.laserController) {
                this.child.transform.position = transform.position - offset;
            } else if (this.laserController) {
                // The value is 0 at laserMax's z and 1 at laserMin's z, shifted to -0.5..0.5,
                // which gives a yaw range of ±maxAngle around the starting yaw.
                float interpol = ((laserMax.transform.position.z - this.transform.position.z) / (laserMax.transform.position.z - laserMin.transform.position.z)) - 0.5f;

                interpol *= 100f;
                // Snaps to steps of 0.06. For example, 0.23 becomes 23, then 6·round(3.83) = 24,
                // then 0.24; with maxAngle 45 that gives a yaw of +21.6 degrees.
                interpol = 6 * Mathf.Round(interpol / 6f);
                interpol = interpol / 100f;
                this.child.transform.eulerAngles = new Vector3(this.startAngleController.x, (interpol) * 2 * this.maxAngle + this.startAngleController.y, this.startAngleController.z);

                // The sound plays only when the snapped step changes, so moving within one step is
                // silent.
                if (this.oldInterpol != interpol) {
                    GetComponent<PlayThisSound>().playThisSound();
                }
                this.oldInterpol = interpol;
            } else {
                this.child.transform.eulerAngles = transform.eulerAngles - offsetAngle;
            }
        }
    }
}
