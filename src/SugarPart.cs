/*
 * Drives one sugar particle: it sets its sprite, plays a capped number of collision sounds and
 * removes itself when it enters a collecting trigger. isOnTitle, set by the spawner, selects
 * between two paths. On the title screen the part also drifts sideways with device tilt and counts
 * its sounds on TitleScreen; otherwise it counts them on GameManager.
 */
using System;
using UnityEngine;

public class SugarPart : MonoBehaviour
{
    private bool collected;
    private Vector3 currentPos;
    public Sprite[] sprites;
    public int currentSprite;
    private float initScale;
    public bool isOnTitle;
    public GameObject[] sounds;

    // Use this for initialization
    void Start ()
    {
        initScale = transform.localScale.x;
    }

    /// <summary>
    /// The index must be within sprites; the spawners pass 0 to 5, so the array needs at least six
    /// entries.
    /// </summary>
    public void SetSprite(int x)
    {
        currentSprite = x;
        GetComponent<SpriteRenderer>().sprite = sprites[currentSprite];
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(isOnTitle)
        CheckInput();
    }

    void CheckInput()
    {
        // Tilt is scaled by 5, so an accelerometer x of 0.2 pushes with (1, 0); readings within
        // ±0.015 add no force.
        float aceleroX = Input.acceleration.x;
        Vector2 force = new Vector2(aceleroX * 5, 0);

        if (Mathf.Abs(aceleroX) > 0.015f)
        {
            GetComponent<Rigidbody2D>().AddForce(force);     
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Touching other candy makes no sound. Any other contact plays one random sound, but only
        // while the shared counter is below 10. This code only ever raises that counter.
        if(other.gameObject.tag != "candy")
        {
            if(!isOnTitle)
            {
                if(GameObject.Find("GameManager").GetComponent<GameManager>().partCollisionSounds < 10)
                {
                    int playThis = UnityEngine.Random.Range(0, sounds.Length);
                    GameObject soundSpawned = Instantiate(sounds[playThis]);
                    soundSpawned.GetComponent<SoundPlayer>().PlaySound();
                    GameObject.Find("GameManager").GetComponent<GameManager>().partCollisionSounds++;
                }
            }
            else
            {
                if(GameObject.Find("TitleScreen").GetComponent<TitleScreen>().partCollisionSounds < 10)
                {
                    int playThis = UnityEngine.Random.Range(0, sounds.Length);
                    GameObject soundSpawned = Instantiate(sounds[playThis]);
                    // Marked before PlaySound so the sound player is told it runs on the title
                    // screen.
                    soundSpawned.GetComponent<SoundPlayer>().isOnTitle = true;
                    soundSpawned.GetComponent<SoundPlayer>().PlaySound();
                    GameObject.Find("TitleScreen").GetComponent<TitleScreen>().partCollisionSounds++;
                }
            }

        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The collected flag stops a second Collect call from another trigger in the same frame,
        // since Destroy only takes effect at the end of the frame.
        if(other.gameObject.tag == "collect" && !collected)
        {
            other.transform.GetComponent<Collecter>().Collect(1);
            collected = true;
            Destroy(gameObject);
        }
        if(other.gameObject.tag == "magnet")
        {
            Destroy(gameObject);
        }

        if (other.gameObject.tag == "collecter")
        {
            if (!isOnTitle)
            {
                // The ping pitch is set before it plays; this step is skipped on the title screen.
                GameObject.Find("PingSound").GetComponent<PitchPing>().SetPitch();
                GameObject.Find("PingSound").GetComponent<SoundPlayer>().PlaySound();
            }

            Destroy(gameObject);
        }
    }
}
