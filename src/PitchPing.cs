using UnityEngine;

public class PitchPing : MonoBehaviour {

	private AudioSource myAudio;

	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource>();
	}
	
	public void SetPitch()
	{
		// Each ping raises pitch by 0.1, never reaching 2; from 1.95 a ping is ignored.
		if(myAudio.pitch + 0.1f < 2)
		{
			myAudio.pitch += 0.1f;
		}
	}

	// Update is called once per frame
	void Update () {
		if(myAudio.pitch > 1)
		{
			// Falls back toward 1 by 0.2 per second, so 0.5 of extra pitch fades in about 2.5
			// seconds.
			myAudio.pitch -= Time.deltaTime/5;
		}
		else
		{
			myAudio.pitch = 1;
		}
	}
}
