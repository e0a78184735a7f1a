/*
 * At start, moves each star marker along the bar to the x of the GameManager's percentage for that
 * index, and hides its filled image.
 */
using UnityEngine;

public class ProgressBarStars : MonoBehaviour {

	public GameObject[] stars;
	private GameObject gameManager;

	public float maxX = 4f;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager");

		for(int i = 0; i<stars.Length; i++)
		{
			float percent = (gameManager.GetComponent<GameManager>().progressStarProcents[i]/100f);
			
			// For example, 50 percent with maxX 4 gives x = 2.
			float starposX = percent*maxX;
			
			Vector3 pos = stars[i].transform.localPosition;
			pos.x = starposX;
			
			stars[i].transform.localPosition = pos;
			
			stars[i].GetComponent<Star>().star.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
