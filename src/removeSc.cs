using UnityEngine;

/// <summary>
/// Destroys its GameObject; meant to be called from an animation event.
/// </summary>
public class removeSc : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    public void removeSelf()
    {
        Destroy(this.gameObject);
    }
}
