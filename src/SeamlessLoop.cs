/*
 * Each frame turns the camera's grandparent one full circle every loopTime seconds and moves the
 * day clock 24 hours in that time, wrapping past 24.
 */
using UnityEngine;

public class SeamlessLoop : MonoBehaviour {

	public DayManager dayMan;
	public CameraViewSetter cam;
	public float loopTime = 6f;

	void Update()
	{
		cam.transform.parent.parent.Rotate(Vector3.up, Time.deltaTime / loopTime * 360);
		dayMan.timeOfDay += Time.deltaTime / loopTime * 24f;
		if(dayMan.timeOfDay >= 24) dayMan.timeOfDay -= 24f;
	}
}
