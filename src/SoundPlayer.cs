/*
 * Plays the AudioSource on PlaySound when the saved SoundOn value is 1, and if canDestroy, removes
 * its object destroyTimerMax seconds after that call, first lowering a particle sound count on
 * GameManager or TitleScreen.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	private AudioSource myAudio;
	public bool canReplay;
	
	public bool canDestroy;
	public float destroyTimerMax = 3f;
	private float destroyTimer = 0f;
	
	private int soundOn = 1;
	
	private bool played;
	
	public bool isParticle;
	public bool isOnTitle;

	// Use this for initialization
	void Awake () {
		myAudio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(canDestroy && played){
			
			if(destroyTimer + Time.deltaTime < destroyTimerMax){
				destroyTimer += Time.deltaTime;
			}else{
				if(isParticle){
					if(!isOnTitle) GameObject.Find("GameManager").GetComponent<GameManager>().partCollisionSounds -= 1;
					else GameObject.Find("TitleScreen").GetComponent<TitleScreen>().partCollisionSounds -= 1;
				}
				Destroy(gameObject);
			}
		}
	
	}
	
	void CheckSoundState(){
		if(PlayerPrefs.HasKey("SoundOn")){
			soundOn = PlayerPrefs.GetInt("SoundOn");
		}else{
			PlayerPrefs.SetInt("SoundOn", soundOn);
		}
	}
	
	public void PlaySound(){
		//Play the sound
		CheckSoundState();
		if(soundOn == 1){
			// Without canReplay, a call during playback is ignored instead of restarting the clip.
			if(!canReplay){
				if(!myAudio.isPlaying){
					myAudio.Play();
				}
			}else{
				myAudio.Play();
			}
		}
		
		// Set even when sound is off, so the removal timer still starts.
		played = true;
	}
	
}
