/*
 * Pulse pops a button to 1.3 times its starting scale and plays the click sound. Update then eases
 * the scale back each frame and invokes the first callback of the ButtonAction on the same object
 * once the scale has settled.
 */
using UnityEngine;
public class ButtonPulse : MonoBehaviour
{
    private Vector3 currentScale;
    private Vector3 initScale;
    private Vector3 wantedScale;
    public bool doEffect = false;
    public bool isTimeScaleIndependent = false;
    private float speed = 10;

    // Use this for initialization
    void Start ()
    {
        initScale = transform.localScale;
        // The target scale is taken from the scale at Start; for example, a scale of 1 gives 1.3.
        wantedScale = initScale * 1.3f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (doEffect) DoEffect();
    }

    public void Pulse()
    {
        transform.localScale = wantedScale;
        doEffect = true;
		GameObject.Find("ButtonClick").GetComponent<SoundPlayer>().PlaySound();
    }   

    void DoEffect()
    {
        currentScale = transform.localScale;

        // Time.deltaTime is 0 when Time.timeScale is 0, so the independent branch uses a fixed 10%
        // per frame to keep the pulse moving while the game is paused.
        if(!isTimeScaleIndependent)
            currentScale = Vector3.Lerp(currentScale, initScale, Time.deltaTime * speed);
        else
            currentScale = Vector3.Lerp(currentScale, initScale, (speed) /100);
		
        if(Vector3.Distance(currentScale,initScale) < 0.05f)
        {
            currentScale = initScale;
            // The callback runs only after the pulse ends, so the button's action waits until the
            // animation is finished.
            GetComponent<ButtonAction>().callback.Invoke();
            doEffect = false;
        }
        transform.localScale = currentScale;
    }
}
