/*
 * Pulses the object's scale forever between its starting size and multiplier times that size. Each
 * frame, Lerp covers speed × deltaTime of the remaining gap, so the change slows near each target.
 * The direction flips once the scale is within 0.05 of the target.
 */
using UnityEngine;

public class TeleScript : MonoBehaviour {
    private Vector3 currentScale;
    private Vector3 initScale;
    private Vector3 wantedScale;
    public float speed = 5f;
    private bool moveUp = true;
    public float multiplier = 1.2f;

	// Use this for initialization
	void Start () {
        initScale = transform.localScale;
        // With multiplier 1.2, a unit scale grows to 1.2 on every axis.
        wantedScale = initScale * multiplier;
        Debug.Log(wantedScale);
	}
	
	// Update is called once per frame
	void Update () {
        currentScale = transform.localScale;

        if(moveUp)
        {
            if(Vector3.Distance(currentScale, wantedScale) > .05f)
            {
                // Speed 5 with 0.02 s frames closes 10% of the remaining gap per frame.
                currentScale = Vector3.Lerp(currentScale, wantedScale, Time.deltaTime * speed);
            }
            else
            {
                moveUp = false;
            }
        }
        else
        {
            if (Vector3.Distance(currentScale, initScale) > .05f)
            {
                currentScale = Vector3.Lerp(currentScale, initScale, Time.deltaTime * speed);
            }
            else
            {
                moveUp = true;
            }
        }

        transform.localScale = currentScale;


	}
}
