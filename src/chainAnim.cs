/*
 * Flings every chain piece with a random impulse at start, then destroys the whole object 3.5
 * seconds later.
 */
using UnityEngine;

public class chainAnim : MonoBehaviour
{
    public Rigidbody2D[] rigid_pieces;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < rigid_pieces.Length; i++)
        {
            // The horizontal impulse falls between -1.5 and 1.5 and the vertical between -0.5 and
            // 2.5, so pieces mostly fly upward.
            rigid_pieces[i].AddForce(new Vector2(Random.Range(-1.5f, 1.5f),
                        Random.Range(-1.5f, 1.5f) + 1.0f),
                        ForceMode2D.Impulse);
        }
        Invoke("removeSelf", 3.5f);
    }
    private void removeSelf()
    {
        Destroy(this.gameObject);
    }
}
