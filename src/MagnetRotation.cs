using UnityEngine;

public class MagnetRotation : MonoBehaviour {

	private Vector3 currentRot;

	public side sign;

	public enum side
    {
        negative,
        positive,
    };

    private Vector3 initAngles;

	public bool canRotate = true;
	public float speed = 20;
	public float range = 20;

	// Use this for initialization
	void Start () {
		// Speed is negated once here for either sign, as Rotate's range checks expect its negative
		// case to turn z up and its positive case to turn it down; the sign picks the first swing.
		speed = -speed;

		initAngles = this.transform.localEulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		if(canRotate)
		{
			Rotate();
		}

	}

	void Rotate()
	{
		currentRot = this.transform.localEulerAngles;

		switch (sign)
        {
            case side.negative:

                currentRot.z -= Time.deltaTime * speed;
			
				// Euler z wraps to 0..360, so "past range but below 180" means the swing has gone
				// more than range degrees one way; with range 20, z of 21 reverses it.
				if(currentRot.z > range && currentRot.z < 180)
				{
					 sign = side.positive;
				}

				break;

            case side.positive:

				currentRot.z += Time.deltaTime * speed;
			
				if(currentRot.z < (360 - range) && currentRot.z > 180)
				{
					 sign = side.negative;
				}

				break;
		}

		this.transform.localEulerAngles = currentRot;
	}
}
