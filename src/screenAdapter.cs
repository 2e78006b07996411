/*
 * Fits the cameras and canvases to the screen shape at start, using 9:16 as the reference. On
 * screens narrower than that, orthographic size grows by 0.5625 / aspect so the visible width
 * matches 9:16, and the canvases match width; at aspect 0.5 the size becomes 10.8. Wider screens
 * keep size 9.6 and match height.
 */
using UnityEngine;
using UnityEngine.UI;

public class screenAdapter : MonoBehaviour {

    public Camera[] cameras;
    public CanvasScaler[] canvasScalers;

	// Use this for initialization
	void Start () {
        float delta = (9.0f / 16.0f);
        if(Camera.main.aspect <= delta)
        {
            for(int i = 0; i < cameras.Length; i ++)
            {
                cameras[i].orthographicSize = (delta / Camera.main.aspect) * 9.6f;
            }

            for(int j = 0; j < canvasScalers.Length; j ++)
            {
                canvasScalers[j].matchWidthOrHeight = 0;
            }

        }
        else
        {
            for (int i = 0; i < cameras.Length; i++)
            {
                cameras[i].orthographicSize = 9.6f;
            }

            for (int j = 0; j < canvasScalers.Length; j++)
            {
                canvasScalers[j].matchWidthOrHeight = 1;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
