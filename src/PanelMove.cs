/*
 * Slides a panel between outPos and inPos, easing it each frame and snapping it into place once
 * within 0.01 units. SetMoveIn and SetMoveOut set the direction and start the panelBack
 * RotateScreen's matching animation; moving in also resets the panel's buttons and may spawn a
 * sound at the camera. Arriving in can trigger WinPanel.Animate and the buttons' move-in. IsMoving
 * reports whether a slide is still running.
 */
using UnityEngine;

public class PanelMove : MonoBehaviour {

	public Vector3 inPos;
	public Vector3 outPos;
	private Vector3 currentPos;

	public float speed = 4;
	public bool moveLocal = true;

	private bool moveIn;
	private bool moveOut;

	public GameObject panelBack;

	public bool isTimeScaleIndependent;
	public bool hasEndAnimation;

	public bool hasButtonsAnim;

	public bool hasSound;
	public GameObject inSound;

	// Use this for initialization
	void Start () {
		// This sets the world position even when moveLocal is set.
		this.transform.position = outPos; 
	}
	
	// Update is called once per frame
	void Update () {
		if(moveIn || moveOut)
		{
			Move();
		}
	}

	public bool IsMoving()
	{
		if(moveIn || moveOut)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	void Move()
	{
		if(moveLocal)
		{
			currentPos = this.transform.localPosition;
		}
		else
		{
			currentPos = this.transform.position;
		}

		Vector3 finalPos = new Vector3(0,0,0);

		if(moveIn)
		{
			finalPos = inPos;
		}
		else
		{
			finalPos = outPos;
		}

		// Slerp covers only a fraction of the remaining gap, so it never lands exactly; this
		// threshold ends the move.
		if(Vector3.Distance(currentPos, finalPos) < 0.01f)
		{
			currentPos = finalPos;
			if(moveIn)
			{
				moveIn = false;

				if(hasEndAnimation)
				{
					GetComponent<WinPanel>().Animate();
				}

				if(hasButtonsAnim)
				{
					GetComponent<PanelButtons>().SetMoveIn();
				}
			}
			if(moveOut)
			{
				moveOut = false;
			}
		}
		else
		{
			if(!isTimeScaleIndependent)
			{
				currentPos = Vector3.Slerp(currentPos, finalPos, Time.deltaTime * speed);
			}
			else
			{
				// With no Time.deltaTime the step is a fixed fraction per frame, speed 4 giving
				// 0.04, so the slide still advances when the time scale is zero.
				currentPos = Vector3.Slerp(currentPos, finalPos, speed/100);
			}
		}

		if(moveLocal)
		{
			this.transform.localPosition = currentPos;
		}
		else
		{
			this.transform.position = currentPos;
		}
	}

	public void SetMoveIn()
	{
		moveIn = true;
		moveOut = false;

		panelBack.GetComponent<RotateScreen>().MoveIn();

		// Buttons reset before the panel moves in so they can animate in on arrival; a panel may
		// have no PanelButtons.
		if(GetComponent<PanelButtons>() != null)
		{
			GetComponent<PanelButtons>().SetInitButtonsState();
		}

		if(hasSound)
		{
			GameObject soundObj = Instantiate(inSound);
			soundObj.transform.position = Camera.main.transform.position;
			soundObj.GetComponent<SoundPlayer>().PlaySound();
		}
	}

	public void SetMoveOut()
	{
		moveIn = false;
		moveOut = true;

		panelBack.GetComponent<RotateScreen>().MoveOut();

		if(hasButtonsAnim)
		{
			GetComponent<PanelButtons>().SetMoveOut();
		}
	}
}
