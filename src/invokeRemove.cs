/*
 * Destroys its GameObject time seconds after it starts, calling removeSelf through Invoke by name.
 */
using UnityEngine;

public class invokeRemove : MonoBehaviour {


    public float time;
	// Use this for initialization
	void Start () {
        Invoke("removeSelf", time);
	}

    public void removeSelf()
    {
        Destroy(this.gameObject);
    }


}
