/*
 * Scatters the ice pieces with random impulses, with y lifted by 2 into the range -0.5 to 4.5 so
 * most pieces fly upward. The effect is removed after 3.5 seconds.
 */
using UnityEngine;

public class iceAnim : MonoBehaviour {
    public Rigidbody2D[] rigid_pieces;

    void Start()
    {
        for (int i = 0; i < rigid_pieces.Length; i++)
        {
            rigid_pieces[i].AddForce(new Vector2(Random.Range(-2.5f, 2.5f), Random.Range(-2.5f, 2.5f) + 2.0f), ForceMode2D.Impulse);
        }
        Invoke("removeSelf", 3.5f);
    }

    private void removeSelf()
    {
        Destroy(gameObject);
    }
}
