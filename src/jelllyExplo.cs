/*
 * Removes the explosion effect object half a second after it starts.
 */
using UnityEngine;

public class jelllyExplo : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        Invoke("removeSelf", 0.5f);
    }

    void removeSelf()
    {
        Destroy(gameObject);
    }
}
