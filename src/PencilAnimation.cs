/*
 * Animates a UI pencil by moving its anchors. It bobs between 0.15 and 0.7 of the parent's height
 * while drifting right, and it fades the drawing in as it goes. When its left anchor passes 0.7 it
 * deactivates itself, which ends the animation. The vertical flag is the only gate on Update, and
 * the horizontal flag isn't read.
 */
using UnityEngine;
using UnityEngine.UI;

public class PencilAnimation : MonoBehaviour {

	// Use this for initialization
    RectTransform rect;
    bool verticalAnim, horisontalAnim;
    float directionVertical, directionHorisontal;
    public Image drawing;
    float alpha;
    Mask mask;
	void Start () {
        this.rect = GetComponent<RectTransform>();
        this.verticalAnim = true;
        this.horisontalAnim = true;
        this.directionVertical = 100;
        this.directionHorisontal = 10;
        this.alpha = 0;
        this.drawing.color = new Color(drawing.color.r, drawing.color.g, drawing.color.b, alpha);
        this.mask = drawing.GetComponent<Mask>();
    }
	
	// Update is called once per frame
	void Update () {
        if (this.verticalAnim) {
            // Anchors move at 100 × 0.01 = 1 parent height per second; min and max move together,
            // so the size stays the same.
            rect.anchorMax = new Vector2(rect.anchorMax.x, rect.anchorMax.y + this.directionVertical * 0.01f * Time.deltaTime);
            rect.anchorMin = new Vector2(rect.anchorMin.x, rect.anchorMin.y + this.directionVertical * 0.01f * Time.deltaTime);
            // With offsets zeroed, the rect fills exactly its anchor box after every anchor move.
            rect.offsetMax = new Vector2(0, 0);
            rect.offsetMin = new Vector2(0, 0);
            if (rect.anchorMax.y > 0.7f) {
                this.directionVertical = -100;
            } else if (rect.anchorMin.y < 0.15f) {
                this.directionVertical = 100;
            }
            // The horizontal drift is 0.1 parent widths per second, so crossing from 0.25 to 0.7
            // takes about 4.5 seconds.
            rect.anchorMax += new Vector2(this.directionHorisontal * 0.01f * Time.deltaTime, 0);
            rect.anchorMin += new Vector2(this.directionHorisontal * 0.01f * Time.deltaTime, 0);
            rect.offsetMax = new Vector2(0, 0);
            rect.offsetMin = new Vector2(0, 0);
            // Alpha follows the left anchor: x = 0.2 gives 0, x = 0.45 gives 0.5 and x = 0.7 gives
            // 1. Below 0.2 the value is negative.
            this.alpha = (rect.anchorMin.x - 0.2f)/0.5f;
            this.drawing.color = new Color(drawing.color.r, drawing.color.g, drawing.color.b, this.alpha);
            if (rect.anchorMin.x > 0.7f) {
                this.directionHorisontal = -10;
                this.verticalAnim = false;
                this.gameObject.SetActive(false);
            } else if (rect.anchorMin.x < 0.25f) {
                this.directionHorisontal = 10;
            }
            // The mask moves one world unit per frame, so its speed depends on frame rate.
            this.mask.transform.position += new Vector3(1, 0, 0);
        }
	}
}
