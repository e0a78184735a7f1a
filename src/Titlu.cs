/*
 * Animates the title: it drifts to random heights within radius of its starting position. When
 * canShow is false it flies to y 8 instead. When hasInput is set, it also tilts toward rotL or
 * rotR by the sign of the device's sideways acceleration. Each time Move reaches a target,
 * GetNewPos picks the next target and speed.
 */
using UnityEngine;

public class Titlu : MonoBehaviour {
    private Vector3 endPos;
    private Vector3 currentPos;
    private float speed;
    private Vector3 initPos;
    public bool staticSpeed;
    public bool hasInput;

    public GameObject rotL;
    public GameObject rotR;

    public float radius = 1f;
    public float initSpeed = 3f;
    public bool canShow = true;

	// Use this for initialization
	void Start () {
        initPos = transform.position;
        GetNewPos();
	}

    void GetNewPos()
    {
        // The x offset is 0, so the target keeps the starting x, and its y lies within ±radius of
        // the start.
        endPos = new Vector3(0f, Random.insideUnitSphere.y * radius);
        endPos += initPos;

        if (!staticSpeed)
        {
            // Jitter of ±0.1 on an initSpeed of 3 gives 2.9 to 3.1 units per second.
            speed = initSpeed + UnityEngine.Random.Range(-.1f, .1f);
        }
        else
        {
            speed = initSpeed;
        }
    }
	
	// Update is called once per frame
	void Update () {
        Move();

        if(hasInput)
        {
            CheckInput();
        }
	}

    void CheckInput()
    {
        float acceleroX = Input.acceleration.x;
        if (acceleroX > 0)
        {
            // t is Time.time/100, which grows with time since the game started and is clamped to
            // 1. At 10 s, each frame moves 10% of the way; from 100 s on, the rotation snaps
            // fully.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotL.transform.rotation, Time.time/100);
        }
        else
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, rotR.transform.rotation, Time.time/100);
        }
    }

    void Move()
    {
        currentPos = transform.position;
        if(canShow)
        {
            if (Vector3.Distance(currentPos, endPos) > 0.05f)
            {
                // Above y 3, such as on the way back from the hidden spot at y 8, the title moves
                // 15 times faster.
                if(currentPos.y > 3f)
                {
                    currentPos = Vector3.MoveTowards(currentPos, endPos, Time.deltaTime * speed * 15);
                }
                else
                {
                    currentPos = Vector3.MoveTowards(currentPos, endPos, Time.deltaTime * speed);
                }
            }
            else
            {
                GetNewPos();
            }
        }
        else
        {
            // Hidden spot at y 8. When canShow is set again, the title returns through the fast
            // branch.
            Vector3 screenPos = new Vector3(0, 8, 0);
            currentPos = Vector3.MoveTowards(currentPos, screenPos, Time.deltaTime * speed * 15);
        }
        transform.position = currentPos;
    }
}
