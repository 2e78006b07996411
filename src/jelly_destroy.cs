using UnityEngine;

public class jelly_destroy : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Public so an animation event or other script can remove the object.
    /// </summary>
    public void destroySelf()
    {
        Destroy(gameObject);
    }
}
