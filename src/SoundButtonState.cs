using UnityEngine;

public class SoundButtonState : MonoBehaviour {

	public Sprite soundOn;
	public Sprite soundOff;
	
	/// <summary>
	/// 1 means on and any other value shows the off sprite. A saved value replaces this in
	/// CheckState.
	/// </summary>
	public int state = 1;
	
	// Use this for initialization
	void Start () {
		CheckState();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ChangeState(){
		if(state == 1){
			state = 0;
			
			//save it
			PlayerPrefs.SetInt("SoundOn", state);
			
			//change sprite
			GetComponent<SpriteRenderer>().sprite = soundOff;
			
		}else{
			state = 1;
			
			//save it
			PlayerPrefs.SetInt("SoundOn", state);
			
			//change sprite
			GetComponent<SpriteRenderer>().sprite = soundOn;
		}
	}
	
	public void CheckState(){
		
		if(PlayerPrefs.HasKey("SoundOn")){
			state = PlayerPrefs.GetInt("SoundOn");
		}else{
			// On first run the default is stored, so later reads find the key.
			PlayerPrefs.SetInt("SoundOn", state);
		}
		
		if(state == 1){
			GetComponent<SpriteRenderer>().sprite = soundOn;
		}else{
			GetComponent<SpriteRenderer>().sprite = soundOff;
		}
		
	}
	
	
}
