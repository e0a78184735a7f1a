/*
 * Pushes a Rigidbody2D back and forth along X between two limits centred on its starting position.
 * Update adds force toward the current side. Past a limit, velocity is zeroed and the direction
 * reverses; touching an object tagged bom does the same at once. Movement happens only when axe is
 * axeX.
 */
using UnityEngine;

public class TileForce : MonoBehaviour {
    private UnityEngine.Vector3 initPos;
    private UnityEngine.Vector3 currentPos;

    public enum moveAxe
    {
        axeX,
        axeY
    }
    public moveAxe axe;


    private Rigidbody2D rigid;
    /// <summary>
    /// Total travel width; 2 puts the limits one unit on either side of the start.
    /// </summary>
    public float range = 2;
    public float force = 5f;

    public bool moveLeft = true;

	// Use this for initialization
	void Start () {
        // World position captured once; the limits never move afterwards.
        initPos = transform.position;
        rigid = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
        AddForce();
	}

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "bom")
        {
            moveLeft = !moveLeft;
            // Zeroing velocity makes the reversal immediate instead of waiting for the new force
            // to cancel the old momentum.
            rigid.velocity = new Vector2(0, 0);
        }
    }

    void AddForce()
    {
        currentPos = transform.position;
        switch(axe)
        {
            case (moveAxe.axeX):
                {
                    if(moveLeft)
                    {
                        // With start x 0 and range 2, force pushes left while x > -1. At or past
                        // -1 the tile stops and turns right.
                        if(currentPos.x > (initPos.x - (range/2f)))
                        {
                            //move
                            rigid.AddForce(new Vector2(-force, 0));
                        }
                        else
                        {
                            rigid.velocity = new Vector2(0, 0);
                            moveLeft = false;
                        }
                    }
                    else
                    {
                        if (currentPos.x < (initPos.x + (range / 2f)))
                        {
                            //move
                            rigid.AddForce(new Vector2(force, 0));
                        }
                        else
                        {
                            rigid.velocity = new Vector2(0, 0);
                            moveLeft = true;
                        }
                    }

                    break;
                }
        }
    }
}
