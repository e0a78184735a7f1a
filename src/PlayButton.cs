/*
 * Animates a button between its starting local position and scale and endPos and endScale.
 * SetMoveIn or SetMoveOut picks a direction, and each frame Update eases position and scale
 * together toward that target. Finishing a move out can close the lid on the TitleScreen object
 * found by name.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	public Vector3 endPos;
	private Vector3 currentPos;
	public Vector3 initPos;
	private Vector3 initScale;
	private Vector3 currentScale;
	public float speed = 10;
	public Vector3 endScale = new Vector3(1,1,1);

	private bool moveIn;
	private bool moveOut;

	public bool canCloseLid = true;

	// Use this for initialization
	void Start () {
		// The public initPos is overwritten with the starting local position, so the move-out
		// target is always where the button began.
		initPos = this.transform.localPosition;
		initScale = this.transform.localScale;
	}

	public void SetMoveIn()
	{
		moveIn = true;
		moveOut = false;
	}

	public void SetMoveOut()
	{
		moveIn = false;
		moveOut = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(moveIn)
		{
			MoveIn();
		}
		else if(moveOut)
		{
			MoveOut();
		}
	}

	void MoveIn()
	{
		currentPos = this.transform.localPosition;
		currentScale = this.transform.localScale;

		if(Vector3.Distance(currentPos, endPos) > 0.05f)
		{
			// At speed 10 and a 0.016 s frame, each step covers about 16% of the remaining gap;
			// scale is not checked and snaps along with position.
			currentPos = Vector3.Lerp(currentPos, endPos, Time.deltaTime * speed);
			currentScale = Vector3.Lerp(currentScale, endScale, Time.deltaTime * speed);
		}
		else
		{
			currentPos = endPos;
			currentScale = endScale;
			moveIn = false;
		}

		this.transform.localPosition = currentPos;
		this.transform.localScale = currentScale;
	}

	void MoveOut()
	{
		currentPos = this.transform.localPosition;
		currentScale = this.transform.localScale;

		if(Vector3.Distance(currentPos, initPos) > 0.05f)
		{
			currentPos = Vector3.Lerp(currentPos, initPos, Time.deltaTime * speed);
			currentScale = Vector3.Lerp(currentScale, initScale, Time.deltaTime * speed);
		}
		else
		{
			currentPos = initPos;
			currentScale = initScale;
			moveOut = false;

			if(canCloseLid)
			{
				GameObject.Find("TitleScreen").GetComponent<TitleScreen>().CloseLid();
			}
		}

		this.transform.localPosition = currentPos;
		this.transform.localScale = currentScale;
	}

}
