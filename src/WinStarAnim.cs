/*
 * Drops a star in along local z. Animate shows it at z -12, and DoAnim raises z toward 0 each
 * frame with growing speed. At 0 it pins z, sets animateDone for WinPanel and plays its sound
 * once, because Update stops calling DoAnim afterwards.
 */
using UnityEngine;

public class WinStarAnim : MonoBehaviour {
    private bool animate;
    public bool animateDone;
    private Vector3 currentPos;
    private float speed = 40f;
    public GameObject soundToPlay;

	// Use this for initialization
	void Start () {

	}

    public void Animate()
    {
        animate = true;
        this.gameObject.SetActive(true);
        currentPos = transform.localPosition;
        currentPos.z = -12f;
        transform.localPosition = currentPos;
    }
	
	// Update is called once per frame
	void Update () {
		if(animate && !animateDone)
        {
            DoAnim();
        }
	}

    void DoAnim()
    {
        currentPos = transform.localPosition;

        if(currentPos.z < 0f)
        {
            currentPos.z = currentPos.z + (Time.deltaTime * speed);
            // Speed starts at 40 and grows by 0.1 per frame: with 0.016 s frames the first step is
            // 0.64 units, so z reaches 0 in roughly 18 frames.
            speed += .1f;
        }
        else
        {
            currentPos.z = 0;
            animateDone = true;
            GameObject playSound = Instantiate(soundToPlay);
            playSound.transform.position = Camera.main.transform.position;
            playSound.GetComponent<SoundPlayer>().PlaySound();
        }

        transform.localPosition = currentPos;
    }
}
