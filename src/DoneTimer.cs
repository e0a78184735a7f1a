/*
 * Pulses a sprite's alpha between 0 and 1 in an endless loop. SetSprite swaps the sprite by index
 * and plays the matching sound the first time each index is shown. The sound at index 0 plays at
 * Start.
 */
using UnityEngine;

public class DoneTimer : MonoBehaviour
{

	public Sprite[] sprites;
	private Color c;
	public GameObject[] sounds;
	private bool[] soundsPlayed;
	private bool up=true;
	private float speed = 2;

	// Use this for initialization
	void Start ()
    {
		c = GetComponent<SpriteRenderer>().color;
		c.a = 0;
		GetComponent<SpriteRenderer>().color = c;
		// Sounds and sprites are indexed in parallel, so SetSprite needs an index that is valid in
		// both arrays.
		soundsPlayed = new bool[sounds.Length];
		for(int i = 0; i < soundsPlayed.Length; i++)
        {
			soundsPlayed[i] = false;
		}
		
		GameObject snd = Instantiate(sounds[0]);
		snd.transform.position= Camera.main.transform.position;
		snd.GetComponent<SoundPlayer>().PlaySound();
		// Index 0 is marked as played here, so SetSprite(0) will not play its sound again.
		soundsPlayed[0]=true;

	}
	
	public void SetSprite(int value)
    {
		GetComponent<SpriteRenderer>().sprite = sprites[value];
		if(!soundsPlayed[value])
        {
			GameObject snd = Instantiate(sounds[value]);
			snd.transform.position= Camera.main.transform.position;
			snd.GetComponent<SoundPlayer>().PlaySound();
			soundsPlayed[value]=true;
		}
	}

	void Update ()
    {
        if (up)
        {
            // With speed 2, a fade takes 0.5 s each way. Alpha can step slightly past 1 or 0
            // before the direction flips.
            c.a += Time.deltaTime * speed;
            if (c.a >= 1)
                up = false;
        }
        else
        {
            c.a -= Time.deltaTime * speed;
            if (c.a <= 0)
                up = true;
        }
        GetComponent<SpriteRenderer>().color = c;
	}
}
