/*
 * Slides a tile along one local axis at constant speed while canAnimate is true. It moves between
 * initPos - moveRange and initPos + moveRange. GetEndPos derives the target from the start
 * position and the moveLeft flag. Move walks toward that target with MoveTowards, and on arrival
 * it flips the flag and recomputes the target.
 */
using UnityEngine;

public class TileScript : MonoBehaviour {
    private UnityEngine.Vector3 currentPos;
    private UnityEngine.Vector3 initPos;
    private UnityEngine.Vector3 endPos;

    public enum moveAxe
    {
        axeX,
        axeY
    }
    public moveAxe axe;

    private GameObject gameManager;
    private bool gameStarted;
    private bool gamePaused;
    private bool gameDone;

    public float speed = 4f;
    public float moveRange = 1f;
    public bool canAnimate = true;
    private bool moveLeft = true;

	// Use this for initialization
	void Start () {
        // Local position, so the tile moves with its parent.
        initPos = transform.localPosition;
        GetEndPos();

        // Update calls GetGameState every frame, so an object named GameManager with that
        // component must exist.
        gameManager = GameObject.Find("GameManager");

	}

    void GetGameState()
    {
        gameStarted = gameManager.GetComponent<GameManager>().gameStarted;
        gamePaused = gameManager.GetComponent<GameManager>().gamePaused;
        gameDone = gameManager.GetComponent<GameManager>().gameDone;
    }

    /// <summary>
    /// The target is always measured from initPos, not from the current position: moveRange 1 gives
    /// x - 1 when moveLeft and x + 1 otherwise.
    /// </summary>
    void GetEndPos()
    {
        endPos = initPos;

        switch(axe)
        {
            case (moveAxe.axeX):
                {
                    if (moveLeft)
                    {
                        endPos.x = endPos.x - moveRange;
                    }
                    else
                    {
                        endPos.x = endPos.x + moveRange;
                    }
                    break;
                }

            case (moveAxe.axeY):
                {
                    if (moveLeft)
                    {
                        endPos.y = endPos.y - moveRange;
                    }
                    else
                    {
                        endPos.y = endPos.y + moveRange;
                    }
                    break;
                }
        }
    }
	
	// Update is called once per frame
	void Update () {

        GetGameState();
        if (canAnimate)
        Move();
	}

    void Move()
    {
        currentPos = transform.localPosition;

        if(Vector3.Distance(currentPos, endPos) > .01f)
        {
            // Constant speed: at speed 4, the first 1-unit leg takes 0.25 s, and each later 2-unit
            // swing takes 0.5 s.
            currentPos = Vector3.MoveTowards(currentPos, endPos, Time.deltaTime * speed);
        }
        else
        {
            //get new position
            moveLeft = !moveLeft;
            // On arrival the tile does not move this frame; the next frame heads to the opposite
            // end.
            GetEndPos();
        }

        transform.localPosition = currentPos;
    }
}
