/*
 * Removes the line effect object 0.5 seconds after it starts.
 */
using UnityEngine;

public class lineEffectHor : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        Invoke("removeSelf", 0.5f);
    }

    private void removeSelf()
    {
        Destroy(gameObject);
    }
}
