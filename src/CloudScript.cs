/*
 * Drifts a cloud right at a random 0.5 to 1 units per second and wraps it from x 15 back to -15.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour
{
	private Vector3 currentPos;
	private float speed = 2;

	// Use this for initialization
	void Start ()
    {
		speed = Random.Range(0.5f,1);
	}

	void Update ()
    {
		currentPos = transform.localPosition;
		currentPos.x += Time.deltaTime * speed;
			
		if(currentPos.x > 15)
			currentPos.x = -15;
			
		transform.localPosition = currentPos;
	}
}
