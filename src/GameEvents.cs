/*
 * Declares a UnityEvent subclass that passes a string, nested in an otherwise empty component.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour
{
 
	
	public class StringEvent : UnityEngine.Events.UnityEvent<string>
	{ }
}
