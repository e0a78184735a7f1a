/*
 * Forwards a level entry's open, closed, lid-opening and star-count requests to the CandyLevel on
 * candy and the CapacLevel on capac.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public GameObject candy;
	public GameObject capac;

	void Start () {
	
	}

	public void SetOpened(){
		candy.GetComponent<CandyLevel> ().SetIn ();
		capac.GetComponent<CapacLevel> ().SetOpened ();
	}

	public void SetClosed(){
		candy.GetComponent<CandyLevel> ().SetOut ();
		capac.GetComponent<CapacLevel> ().SetClosed ();
	}

	public void OpenLid(){
		capac.GetComponent<CapacLevel> ().Open();
	}

	public void SetStars(int value){
		candy.GetComponent<CandyLevel> ().SetStars (value);
	}

	void Update () {
	
	}
}
