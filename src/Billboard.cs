/*
 * Turns the object to face the main camera's position on Awake, on each enable and every frame,
 * with world up kept as up.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {

	void Awake ()
	{
		transform.LookAt (Camera.main.transform.position, Vector3.up);
	}

    void OnEnable()
    {
        transform.LookAt(Camera.main.transform.position, Vector3.up);
    }

	void Update() {	
		transform.LookAt(Camera.main.transform.position, Vector3.up);	
	}
}
