/*
 * Keeps its music object alive across scene loads and, every frame after Start, sets the volume
 * from the SoundOn player preference: 1 gives setVolume, and any other value mutes it.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {

	private AudioSource myAudio;
	private bool started;
	private int soundOn = 1;
	public float setVolume = 1;

	void Awake ()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource>();
		started = true;

		PlaySound();
	}
	
	// Update is called once per frame
	void Update () {
		if(started)
		{
			CheckSoundState();
		}
	}

	void CheckSoundState()
	{
		//player preference
        if (PlayerPrefs.HasKey("SoundOn"))
        {
            soundOn = PlayerPrefs.GetInt("SoundOn");
        }
        else
        {
            // With no saved key, the default 1 is stored, so sound begins on.
            PlayerPrefs.SetInt("SoundOn", soundOn);
        }

        if (soundOn == 1)
        {
            myAudio.volume = setVolume;
        }
        else
        {
            myAudio.volume = 0;
        }
	}

	public void PlaySound()
	{
		CheckSoundState();

		// Playback starts only when sound is on and not already playing; turning sound off later
		// only mutes it.
		if (soundOn == 1 && !myAudio.isPlaying)
        {
            myAudio.Play();
        }
	}
}
