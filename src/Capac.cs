/*
 * Rotates a lid toward the rotation of the opened or closed reference object. Open and Close each
 * clear the opposite flag, so only one direction is driven at a time. Each call spawns its sound
 * prefab from Resources at the camera and plays it. Close can chain to opening another lid.
 */
using UnityEngine;

public class Capac : MonoBehaviour
{
	private bool canOpen=false;
	private bool canClose=false;
	public GameObject closed;
	public GameObject opened;
	public bool hasOtherToOpen = false;
	public GameObject other;
	public float speed = 0.01f;
	
	// Use this for initialization
	void Start ()
    {

	}
	
	public void Open()
    {
		canOpen = true;
		canClose = false;
		GameObject snd = Instantiate(Resources.Load("Prefabs/Sounds/LidOpen")) as GameObject;
		snd.transform.position = Camera.main.transform.position;
		snd.GetComponent<SoundPlayer>().PlaySound();
	}
	
	public void Close()
    {
		canOpen = false;
		canClose = true;
		GameObject snd = Instantiate(Resources.Load("Prefabs/Sounds/LidClose")) as GameObject;
		snd.transform.position = Camera.main.transform.position;
		snd.GetComponent<SoundPlayer>().PlaySound();
		// Closing this lid opens the lid set in other, which must also have a Capac component.
		if(hasOtherToOpen)
			other.GetComponent<Capac>().Open();
	}
	
	void Update ()
    {
		if(canOpen)
			OpenLid();
		
		if(canClose)
			CloseLid();
	}

	void OpenLid()
    {
		// The Lerp factor is Time.time times speed, counted from game start, and Quaternion.Lerp
		// clamps it at 1. With speed 0.01, the lid snaps fully once the game has run 100 seconds.
		transform.rotation = Quaternion.Lerp(transform.rotation, opened.transform.rotation, Time.time * speed);
	}
	
	void CloseLid()
    {
		transform.rotation = Quaternion.Lerp(transform.rotation, closed.transform.rotation, Time.time * speed);
	}
}
