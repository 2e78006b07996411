/*
 * Plays short wobble animations on a jelly's local transform, stepped by InvokeRepeating every
 * 0.01 seconds rather than by Update. stopHor and stopVer swing it side to side or up and down
 * before it settles, and falldown dips it with a squash. Each of these calls startMoving first, so
 * a new animation cancels one still running, and each loop ends by snapping back to the local
 * origin.
 */
using UnityEngine;

public class jellyAnim : MonoBehaviour
{
    bool bMoving = false;
    /// <summary>
    /// Counts turns at the positive edge; the stop animations end only after two of them.
    /// </summary>
    int stopmoveCount = 0;

    float movelength = 0.1f;
    float moveframes = 3.0f;
    float stopDeltaX=1.0f;
    float stopDeltaY=1.0f;
    bool bMoveLeft = true;
    bool bMoveDown = true;

    bool bFalldownDown = true;
    float falllength = 0.2f;
    float fallframes = 8.0f;
    float fallDelta = 1.0f;

    // Use this for initialization
    void Start()
    {
        stopDeltaX = movelength / moveframes;
        stopDeltaY = stopDeltaX;
        fallDelta = falllength / fallframes;

    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void stopHor()
    {
        startMoving();
        stopmoveCount = 0;
        // A divisor of 2.85 to 3.7 gives steps of about 0.027 to 0.035, so jellies wobble at
        // slightly different speeds. The random start delay of up to 0.05 seconds also staggers
        // them.
        stopDeltaX = movelength / Random.Range(2.85f, 3.7f);
        InvokeRepeating("stopHorDelta", Random.Range(0.0f,0.05f), 0.01f);
    }

    private void stopHorDelta()
    {
        if (bMoveLeft)
        {
            Vector3 pos0 = transform.localPosition;
            pos0.x -= stopDeltaX;
            transform.localPosition = pos0;

            if (pos0.x < -movelength)
            {
                bMoveLeft = false;
            }
        }
        else
        {
            Vector3 pos0 = transform.localPosition;
            pos0.x += stopDeltaX;
            transform.localPosition = pos0;

            if (pos0.x > movelength)
            {
                bMoveLeft = true;
                stopmoveCount++;
            }
        }

        // Ends once the piece comes within one step of center after two full swings. For example,
        // with a step of 0.03 the piece turns at about ±0.12, just past ±0.1, before it finally
        // snaps to 0.
        if (Mathf.Abs(transform.localPosition.x) < stopDeltaX && stopmoveCount >= 2)
        {
            transform.localPosition = Vector2.zero;
            bMoving = false;
            CancelInvoke("stopHorDelta");
        }
    }

    public void stopVer()
    {
        startMoving();
        stopmoveCount = 0;
        stopDeltaY = movelength / Random.Range(2.85f, 3.7f);
        InvokeRepeating("stopVerDelta", Random.Range(0.0f, 0.05f), 0.01f);
    }

    private void stopVerDelta()
    {
        if (bMoveDown)
        {
            Vector3 pos0 = transform.localPosition;
            pos0.y -= stopDeltaY;
            transform.localPosition = pos0;

            // Here bMoveDown means the piece currently travels downward first.
            if (pos0.y < -movelength)
            {
                bMoveDown = false;
            }
        }
        else
        {
            Vector3 pos0 = transform.localPosition;
            pos0.y += stopDeltaY;
            transform.localPosition = pos0;

            if (pos0.y > movelength)
            {
                bMoveDown = true;
                stopmoveCount++;
            }
        }

        if (Mathf.Abs(transform.localPosition.y) < stopDeltaY && stopmoveCount >= 2)
        {
            transform.localPosition = Vector2.zero;
            bMoving = false;
            CancelInvoke("stopVerDelta");
        }
    }

    public void falldown()
    {
        startMoving();
        // Steps of 0.2 / 7 to 0.2 / 12 come to about 0.029 down to 0.017. This animation does not
        // use stopmoveCount.
        fallDelta = falllength / Random.Range(7f, 12f);
        InvokeRepeating("falldownDelta", Random.Range(0.0f, 0.05f), 0.01f);
    }

    private void falldownPlay()
    {

    }

    private void falldownDelta()
    {
        if (bFalldownDown)
        {
            Vector3 pos0 = transform.localPosition;
            pos0.y -= fallDelta;
            transform.localPosition = pos0;

            if (pos0.y < -falllength)
            {
                bFalldownDown = false;
            }
        }
        else
        {
            Vector3 pos0 = transform.localPosition;
            pos0.y += fallDelta;
            transform.localPosition = pos0;

            // The return leg ends within one step of 0, then snaps to the origin and resets the
            // scale to 1.
            if (pos0.y > -fallDelta)
            {
                transform.localPosition = Vector2.zero;
                transform.localScale = new Vector2(1, 1);
                bFalldownDown = true;
                bMoving = false;
                CancelInvoke("falldownDelta");
                return;
            }
        }


        // Height follows depth: at y = -0.2 the height is 1 - 0.2 / 1.28 ≈ 0.844 and the width is
        // 0.9 + 0.156 × 0.5 ≈ 0.978. Near the origin the width is 0.9.
        float deltaScale = transform.localPosition.y * 2 / 2.56f;
        deltaScale = 1 + deltaScale * 1.0f;
        float scalex = 1.8f / 2;
        scalex += (1 - deltaScale) * 0.5f;

        transform.localScale = new Vector2(scalex, deltaScale);
    }

    private void startMoving()
    {
        // Cancels any running loop and restores the scale and the fall direction, so a new
        // animation does not run alongside an old one. The position is left as it is.
        if (bMoving)
        {
            CancelInvoke("stopHorDelta");
            CancelInvoke("stopVerDelta");
            CancelInvoke("falldownDelta");
            transform.localScale = new Vector2(1, 1);
            bFalldownDown = true;
        }
        bMoving = true;
    }
}
