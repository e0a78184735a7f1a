/*
 * Rotates a level lid toward the opened or closed reference rotation and plays the sound prefabs
 * set in the inspector at the camera. A timer runs after Open, and once it expires the candy
 * object's CandyLevel slides in. SetOpened and SetClosed snap the rotation with no sound or timer.
 */
using UnityEngine;

public class CapacLevel : MonoBehaviour
{
	
	private bool canOpen = false;
	private bool canClose = false;
	public GameObject closed;
	public GameObject opened;
	private bool opening = false;
	private bool closing = false;
	private float lidTimer =0;
	private float lidTimerMax = 0.3f;
	public GameObject candy;
	public GameObject openSound;
	public GameObject closeSound;
	public float speed = 0.01f;
	
	// Use this for initialization
	void Start ()
    {

	}
	
	public void SetOpened()
    {
		transform.rotation = opened.transform.rotation;
	}
	
	public void Open()
    {
		canOpen = true;
		canClose = false;
		lidTimer = 0;
		opening = true;
		GameObject snd = Instantiate(openSound);
		snd.transform.position = Camera.main.transform.position;
		snd.GetComponent<SoundPlayer>().PlaySound();
	}
	
	public void SetClosed()
    {
		transform.rotation = closed.transform.rotation;
	}
	
	public void Close()
    {
		canOpen = false;
		canClose = true;
		lidTimer = 0;
		// Open does not restore the 0.3 s limit, so an Open that follows any Close also waits 0.8
		// s.
		lidTimerMax = 0.8f;
		closing = true;
		GameObject snd = Instantiate(closeSound);
		snd.transform.position = Camera.main.transform.position;
		snd.GetComponent<SoundPlayer>().PlaySound();
	}
	
	void Update ()
    {
		if(canOpen)
			OpenLid();
		
		if(canClose)
			CloseLid();
		
		// While opening is pending, the closing timer is not checked, because closing sits in the
		// else branch.
		if(opening)
        {
			if(TimerDone())
            {
				opening = false;
				candy.GetComponent<CandyLevel>().SetMoveIn();
			}
		}
		else if(closing)
        {
			if(TimerDone())
            {
				closing = false;
				
			}
		}
	}
	
	/// <summary>
	/// The timer adds Time.deltaTime until the next step would reach lidTimerMax, then resets to 0
	/// and reports done. With a limit of 0.3 and steps of 0.125, the totals go 0.125, 0.25, and the
	/// third call returns true.
	/// </summary>
	bool TimerDone()
    {
		if(lidTimer + Time.deltaTime < lidTimerMax)
        {
			lidTimer += Time.deltaTime;
			return false;
		}
		lidTimer = 0;
		return true;
	}

	void OpenLid()
    {
		// The factor Time.time times speed grows with game time and is clamped at 1, so late in a
		// session the lid snaps.
		transform.rotation = Quaternion.Lerp(transform.rotation, opened.transform.rotation, Time.time * speed);
	}
	
	void CloseLid()
    {
		transform.rotation = Quaternion.Lerp(transform.rotation, closed.transform.rotation, Time.time * speed);
	}
}
