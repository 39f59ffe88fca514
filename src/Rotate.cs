using UnityEngine;

public class Rotate : MonoBehaviour {

	public float rotationSpeed = 1;			//stores the rotation speed of the object

	/// <summary>
	/// Not used by the code shown.
	/// </summary>
	private float speedReqToGo = 0.1f;		//aka swipedelta requierment to go to modes
	private float swipe_StartX;				//aka starting point of swipe (x axis)
	private float swipe_EndX;				//aka end point of swipe (x axis)
	private float swipeSpeed;				//rate of change in screen

	private bool swiping;					//has the user swiped screen

	public float speedMod;
	public float snapSpeed;
	

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Any touch on screen stops the automatic spin.
		swiping = (Input.touchCount > 0);

		if(!swiping)
		{
			// rotationSpeed is in degrees per second around the world up axis.
			transform.RotateAround(transform.position, Vector3.up, rotationSpeed * Time.deltaTime);
		}
	}

}
