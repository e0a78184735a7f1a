/*
 * Show turns on the filled star at double size; Update then shrinks it by three per second back to
 * the scale read in Start.
 */
using UnityEngine;

public class Star : MonoBehaviour {

	public GameObject star;
	public bool shown;
	private bool animateDone;

	private Vector3 currentScale;
	private Vector3 initScale;
	private float speed = 3f;

	// Use this for initialization
	void Start () {
		initScale = star.transform.localScale;
	}
	
	public void Show(){
		shown = true;

		star.SetActive(true);
		star.transform.localScale = initScale*2f;
	}
	
	// Update is called once per frame
	void Update () {
		if(shown && !animateDone){
			Animate();	
		}
	}
	
	private void Animate(){
		currentScale = star.transform.localScale;
		
		float scale = currentScale.x;
		
		if(scale > initScale.x){
			scale -= Time.deltaTime*speed;
		}else{
			// Snaps to the start size, undoing any step that went below it, and stops the
			// animation.
			scale = initScale.x;
			animateDone = true;
		}
		
		star.transform.localScale = new Vector3(scale, scale, scale);
	}
}
