using UnityEngine;

public class snapshot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each release of P overwrites the same 1.png.
		if (Input.GetKeyUp (KeyCode.P)) {
			ScreenCapture.CaptureScreenshot("1.png");
		}
	}
}
