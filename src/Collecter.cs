using UnityEngine;

public class Collecter : MonoBehaviour
{

	public GameObject bar;
	public int partsToColl = 50;
	public int currectColl = 0;
	public bool goalDone = false;
	public GameObject capac;
	private GameObject gameManager;

	// Use this for initialization
	void Start ()
    {
	    currectColl = 0;
		gameManager = GameObject.Find("GameManager");
		SetBar();
	}
	
	void SetBar()
    {
		// The cast comes first so integer division doesn't floor to 0; 25 of 50 gives an x-scale
		// of 0.5.
		float barSc =  (float) currectColl / partsToColl;
		Vector3 temp = bar.transform.localScale;
		temp.x = barSc;
		bar.transform.localScale = temp;
	}
	
	public void Collect(int value)
    {
		// Once the goal is done the count stays at it, so the bars never pass full.
		currectColl += goalDone ? 0 : value;
		// The goalDone guard keeps the count clamped to partsToColl and closes the lid only once.
		if(currectColl >= partsToColl && !goalDone)
        {
			currectColl = partsToColl;
			goalDone = true;
			capac.GetComponent<Capac>().Close();
		}
		gameManager.GetComponent<GameManager>().SetProgressBar();
		SetBar();
	}
}
