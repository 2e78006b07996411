using UnityEngine;

public class ele_lightning_stop : MonoBehaviour {

	public int countdown;
	public int count=1;
	// Use this for initialization
	void Start () {
		// Overwrites any Inspector value of countdown, once, at Start.
		countdown = count;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
