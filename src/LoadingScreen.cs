/*
 * Keeps the loading screen object alive across scene loads.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad (this.gameObject);
	}

	void Start () {
	
	}

	void Update () {
	
	}
}
