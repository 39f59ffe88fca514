using UnityEngine;

public class Screenshot : MonoBehaviour {
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// The name comes from the frame time, so two shots with equal delta overwrite each
			// other; factor 4 scales the resolution.
			ScreenCapture.CaptureScreenshot("" + Time.deltaTime + ".png", 4);
		}
	}
}
