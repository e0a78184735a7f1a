/*
 * Pins the object every frame to a screen edge, corner or centre chosen by the two orientation
 * enums, by converting a viewport point (0 to 1 on each axis) to world space through the main
 * camera.
 */
using UnityEngine;

public class PlaceButtonOnScreen : MonoBehaviour {

	public enum OrientationX
    {
        Left,
        Right,
        Center,
    };

	public OrientationX positioningX;

	public enum OrientationY
    {
        Top,
        Bottom,
        Center,
    };

	public OrientationY positioningY;

	/// <summary>
	/// Z is the distance in front of the camera where ViewportToWorldPoint places the point; only x
	/// and y are rewritten. Right and Top give (1,1,9), the top-right corner 9 units out.
	/// </summary>
	private Vector3 pos = new Vector3(0,0,9);//camera's minimum Z distance to origin

	// Use this for initialization
	void Start () {
		
		SetPositionOnScreen();
	}
	
	// Update is called once per frame
	void Update () {

		SetPositionOnScreen();
	}

	void SetPositionOnScreen()
	{
		switch (positioningX)
        {
            case OrientationX.Left:	pos.x = 0;	break;
            case OrientationX.Right: pos.x = 1;	break;
            case OrientationX.Center: pos.x = 0.5f; break;

        }

		switch (positioningY)
        {
            case OrientationY.Top:	pos.y = 1;	break;
            case OrientationY.Bottom: pos.y = 0;	break;
            case OrientationY.Center: pos.y = 0.5f; break;

        }

		this.transform.position = Camera.main.ViewportToWorldPoint(pos);
	}
}
