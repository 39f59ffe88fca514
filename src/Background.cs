/*
 * Every frame, measures how far this object's local rotation moved since the last frame and turns
 * every descendant by that angle about its own forward axis. The descendant list and the baseline
 * rotation are rebuilt on each enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class Background : MonoBehaviour
{

	List<Transform> bgElements;


	void OnEnable ()
	{
		bgElements = new List<Transform> ();
		Transform[] all = GetComponentsInChildren<Transform> ();
		foreach (Transform t in all) {
			if (t != transform)
				bgElements.Add (t);
		}
		lastRot = transform.localRotation;
	}

	Quaternion lastRot;
	float deltaRot;

	void Update ()
	{
		// Quaternion.Angle is never negative, so the children turn the same way whichever
		// direction this object rotated.
		deltaRot = Quaternion.Angle (transform.localRotation, lastRot);

		foreach (Transform t in bgElements) {
			t.rotation *= Quaternion.AngleAxis (deltaRot, Vector3.forward);
		}

		lastRot = transform.localRotation;
	}
}
