/*
 * Runs the timed level intro. Start turns on the main camera's Blur effect if there is one. After
 * time seconds, removeSelf turns the blur off, clears cube.bStarting (which gameSet checks before
 * opening), shows the tips and destroys this object.
 */
using UnityEngine;

public class gameStart : MonoBehaviour {

    public float time;
    cube cubeSc;
    public gameTips tipSc;

    // Use this for initialization
    void Start ()
    {
        GameObject cubeObj = GameObject.Find("cube");
        cubeSc = cubeObj.GetComponent<cube>();

        UnityStandardAssets.ImageEffects.Blur blur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
        if (null != blur)
        {
            blur.enabled = true;
        }

        Invoke("removeSelf", time);
    }

    private void removeSelf()
    {
        UnityStandardAssets.ImageEffects.Blur blur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
        if (null != blur)
        {
            blur.enabled = false;
        }

        cubeSc.bStarting = false;
        tipSc.show();

        Destroy(gameObject);
    }
}
