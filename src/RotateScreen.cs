/*
 * Spins the object about z each frame in the direction MoveIn (positive) or MoveOut (negative)
 * last set.
 */
using UnityEngine;

public class RotateScreen : MonoBehaviour
{
    private Vector3 currentRot;
    
    public enum side{negative, positive}
    public side sign;
    
    public bool canRotate = true;
    
    public float speed = 20;

    // Use this for initialization
    void Start()
    {
    }
    
    public void MoveIn(){
    	sign = side.positive;
    }
    
    public void MoveOut(){
    	sign = side.negative;
    }
    

    // Update is called once per frame
    void Update()
    {
        Rotate();
    }
    
    private void Rotate(){
    	// Reads the current angles so that only z changes.
    	currentRot = transform.localEulerAngles;
    	
    	switch(sign){
    		// With speed 20 that is 0.2 degrees per frame, unscaled by frame time.
    		case side.negative: currentRot.z -= speed/100f; break;
    		case side.positive: currentRot.z += speed/100f; break;
    	}
    	transform.localEulerAngles = currentRot;
    }
}
