/*
 * Spins a 2D physics body by adding a constant torque every frame while canRotate is set, with
 * sign choosing the direction; when hasEffector is set, a positive sign also reverses the attached
 * AreaEffector2D's force. Each frame it also copies the started, paused and done flags from the
 * GameManager object found in Start.
 */
using UnityEngine;

public class Morisca : MonoBehaviour {

	private Vector3 currentRot;

	public side sign;

	public enum side
    {
        negative,
        positive,
    };

	public bool hasEffector;
	private AreaEffector2D effector;

	private GameObject gameManager;
	private bool gameStarted;
	private bool gamePaused;
	private bool gameDone;

	public bool canRotate = true;
	public float speed = 20;

	// Use this for initialization
	void Start () {

		if(hasEffector)
		{
			effector = GetComponent<AreaEffector2D>();
			if(sign == side.positive)
			{
				// Done once in Start, so a magnitude of 5 stays -5 for the whole run.
				effector.forceMagnitude = (-1) * effector.forceMagnitude;
			}
		}

		// A negative sign turns speed 20 into -20, which reverses the torque direction.
		if(sign == side.negative)
		{
			speed = -speed;
		}

		gameManager = GameObject.Find("GameManager");
	}

	void GetGameState()
	{
		gameStarted = gameManager.GetComponent<GameManager>().gameStarted;
        gamePaused = gameManager.GetComponent<GameManager>().gamePaused;
        gameDone = gameManager.GetComponent<GameManager>().gameDone;
	}
	
	// Update is called once per frame
	void Update () {

		GetGameState();

		if(canRotate)
		{
			Rotate();
		}
	}

	void Rotate()
	{
		this.GetComponent<Rigidbody2D>().AddTorque(speed);
	}
}
