/*
 * Keeps a jelly bobbing up and down by a fixed step on every rendered frame, with a squash that
 * makes it shorter and wider as it moves away from the center.
 */
using UnityEngine;

public class jellyLineVer : MonoBehaviour {
    float movelength = 0.15f;
    bool bMoveDown = true;
    float movedeltaY = 1.0f;

    // Use this for initialization
    void Start()
    {
        // The step per frame is 0.15 / 42 to 0.15 / 48, chosen at random once, so the jellies
        // drift out of phase with each other.
        movedeltaY = movelength / Random.Range(42.0f, 48.0f);
    }
	
	// Update is called once per frame
	void Update ()
    {
        moveDelta();

        scaleDelta();
    }

    private void moveDelta()
    {
        if (bMoveDown)
        {
            Vector3 pos0 = transform.localPosition;
            pos0.y -= movedeltaY;
            transform.localPosition = pos0;

            if (pos0.y < -movelength)
            {
                bMoveDown = false;
            }
        }
        else
        {
            Vector3 pos0 = transform.localPosition;
            pos0.y += movedeltaY;
            transform.localPosition = pos0;

            if (pos0.y > movelength)
            {
                bMoveDown = true;
            }
        }
    }

    private void scaleDelta()
    {
        // At y = ±0.15, d = 0.117 gives a scale of (0.959, 0.883). At the center the scale is
        // (0.9, 1), so the width never reaches 1.
        float deltaScale = transform.localPosition.y * 2 / 2.56f;
        if (deltaScale < 0)
        {
            deltaScale = -deltaScale;
        }
        deltaScale = 1 - deltaScale * 1.0f;
        float scalex = 1.8f / 2;
        scalex += (1 - deltaScale) * 0.5f;

        transform.localScale = new Vector2(scalex, deltaScale);
    }
}
