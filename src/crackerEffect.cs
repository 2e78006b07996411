/*
 * Destroys its own game object half a second after it starts.
 */
using UnityEngine;

public class crackerEffect : MonoBehaviour
{
    void Start()
    {
        Invoke("removeSelf", 0.5f);
    }
    private void removeSelf()
    {
        Destroy(this.gameObject);
    }
}
