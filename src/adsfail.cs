using UnityEngine;

public class adsfail : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show() {
		gameObject.SetActive (true);
		// Invoke finds hide by name after two seconds, so renaming hide breaks this.
		Invoke ("hide", 2);
	}
	
	void hide () {
		gameObject.SetActive (false);
	}
}
