using UnityEngine;

public class ChangeAnimSpeedTo : MonoBehaviour {

    public float newspeed;

	// Use this for initialization
	void Start () {
        // Applied once at start; later changes to newspeed have no effect. Requires an Animator on
        // this object.
        GetComponent<Animator>().speed = newspeed;
	}
}
