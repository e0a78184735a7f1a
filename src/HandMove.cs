/*
 * Slides the object from its start toward endPos at 3 units a second, dropping a HitZone prefab at
 * spawnPoint every 0.08 seconds into a pathDraw container. On arrival it jumps back and replaces
 * the container, erasing the trail, so the motion loops while canMove is true.
 */
using UnityEngine;

public class HandMove : MonoBehaviour {

	private Vector3 currentPos;
	private Vector3 initPos;
	public Vector3 endPos;
	public GameObject spawnPoint;
	public GameObject path;
	private GameObject pathDraw;
	public bool canMove = true;

	private GameObject part;

	private float drawTimer = 0f;
	private float drawTimerMax = 0.08f;

	void Start () {
		initPos = transform.localPosition;
		pathDraw = new GameObject ();
		pathDraw.transform.position = path.transform.position;
		pathDraw.transform.parent = transform.parent.transform;
	}

	private float speed = 3f;

	void Update () {
		if (canMove) {
			Move();
		}
	}

	public void Hide(){
		Destroy (pathDraw.gameObject);
	}
	
	private void Move(){
		currentPos = transform.localPosition;
		
		if (Vector3.Distance (currentPos, endPos) > 0.01f) {
			currentPos = Vector3.MoveTowards(currentPos, endPos, Time.deltaTime*speed);
			
			// A part is dropped only on the frame whose delta would carry the timer past 0.08
			// seconds.
			if (drawTimer + Time.deltaTime < drawTimerMax) {
				drawTimer += Time.deltaTime;
			}
			else{
				part = Instantiate(Resources.Load("Prefabs/HitZone")) as GameObject;
				part.transform.position = spawnPoint.transform.position;
				part.transform.parent = pathDraw.transform;

				drawTimer = 0f;
			}
		}
		else {
			currentPos = initPos;
			// Destroying the container removes every trail part parented to it in one call.
			Destroy (pathDraw.gameObject);
			pathDraw = new GameObject ();
			pathDraw.transform.position = path.transform.position;
			pathDraw.transform.parent = transform.parent.transform;
		}
		
		transform.localPosition = currentPos;
	}
}
