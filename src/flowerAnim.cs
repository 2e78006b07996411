using UnityEngine;

public class flowerAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Meant to be called from an animation event when the flower animation ends.
    /// </summary>
    public void removeAnim()
    {
        Destroy(this.gameObject);
    }
}
