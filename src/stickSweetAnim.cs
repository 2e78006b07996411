using UnityEngine;

public class stickSweetAnim : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Public so it can be called from outside, e.g. an animation event, to remove the object.
    /// </summary>
    public void removeAnim()
    {
        Destroy(gameObject);
    }
}
