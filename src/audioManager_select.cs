/*
 * Plays the level-select screen's two background tracks and its click and slide effects, checking
 * Data's music and sound switches on every call so a changed setting applies to the next sound.
 * Starting one background track stops the other first, even when music is off, so the two never
 * play together.
 */
using UnityEngine;

public class audioManager_select : MonoBehaviour {

    public AudioSource BGMSc;
    public AudioSource BGMStartSc;
    public AudioSource effectSc;

    public AudioClip select_click1;
    public AudioClip select_click2;
    public AudioClip select_clickLevel;
    public AudioClip select_slideLevel;
    public AudioClip select_clickStart;
    public AudioClip select_closeDlg;

    // Use this for initialization
    void Start()
    {

        // The intro track starts first; unless select.bStart is set, playGB stops it at once and
        // starts the main loop instead.
        playGB_start();
        if (!select.bStart) playGB();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void playGB_start()
    {
        BGMSc.Stop();
        if (!Data.getMusic())
            return;

        BGMStartSc.Play();
    }

    public void playGB()
    {
        BGMStartSc.Stop();
        if (!Data.getMusic())
            return;

        BGMSc.Play();
    }

    /// <summary>
    /// Only the main loop is paused; the intro source keeps playing.
    /// </summary>
    public void pauseGB()
    {
        if (BGMSc.isPlaying)
            BGMSc.Pause();
    }

    public void playSelect_click1()
    {
        if (!Data.getSound())
        {
            return;
        }
        // PlayOneShot lets effects overlap on the single effect source instead of cutting each
        // other off.
        effectSc.PlayOneShot(select_click1);
    }

    public void playSelect_click2()
    {
        if (!Data.getSound())
        {
            return;
        }
        effectSc.PlayOneShot(select_click2);
    }
    public void playSelect_clickLevel()
    {
        if (!Data.getSound())
        {
            return;
        }
        effectSc.PlayOneShot(select_clickLevel);
    }

    public void playSelect_slideLevel()
    {
        if (!Data.getSound())
        {
            return;
        }
        effectSc.PlayOneShot(select_slideLevel);
    }


    public void playSelect_clickStart()
    {
        if (!Data.getSound())
        {
            return;
        }
        effectSc.PlayOneShot(select_clickStart);
    }
    public void playSelect_closeDlg()
    {
        if (!Data.getSound())
        {
            return;
        }
        effectSc.PlayOneShot(select_closeDlg);
    }

}
