/*
 * Keeps a jelly rocking side to side by a fixed step on every rendered frame, with a matching
 * squash that makes it narrower and taller as it moves away from the center.
 */
using UnityEngine;

public class jellyLineHor : MonoBehaviour
{
    float movelength = 0.15f;
    bool bMoveLeft = true;
    float movedeltaX = 1.0f;

    void Start()
    {
        // The step is 0.15 / 42 to 0.15 / 48, about 0.0031 to 0.0036 per frame, so each jelly's
        // period differs slightly.
        movedeltaX = movelength / Random.Range(42.0f, 48.0f);
    }
	
	void Update ()
    {
        moveDelta();

        scaleDelta();
	}

    private void moveDelta()
    {
        if (bMoveLeft)
        {
            Vector3 pos0 = transform.localPosition;
            pos0.x -= movedeltaX;
            transform.localPosition = pos0;

            if (pos0.x < -movelength)
            {
                bMoveLeft = false;
            }
        }
        else
        {
            Vector3 pos0 = transform.localPosition;
            pos0.x += movedeltaX;
            transform.localPosition = pos0;

            if (pos0.x > movelength)
            {
                bMoveLeft = true;
            }
        }
    }

    private void scaleDelta()
    {
        // At x = ±0.15, d = 0.117 gives a scale of (0.883, 0.994); at the center the scale is (1,
        // 0.9).
        float deltaScale = transform.localPosition.x * 2 / 2.56f;
        if(deltaScale < 0)
        {
            deltaScale = -deltaScale;
        }
        deltaScale = 1 - deltaScale * 1.0f;
        float scaley = 1.8f / 2;
        scaley += (1 - deltaScale) * 0.8f;

        transform.localScale = new Vector2(deltaScale, scaley);
    }
}
