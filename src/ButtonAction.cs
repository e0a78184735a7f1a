using UnityEngine;

/// <summary>
/// Exposes three serialized hooks; only callback is invoked, from ButtonPulse.
/// </summary>
public class ButtonAction : MonoBehaviour
{
	public UnityEngine.Events.UnityEvent callback, callback2, callback3;
    
	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

  
}
