using UnityEngine;

/// <summary>
/// Runs the pause settings panel. setBtn opens it and takes the level out of OM_GAMING, continueBtn
/// restores that mode and hides the panel, and quitBtn goes to the select scene. The music and
/// sound buttons flip the flags stored in Data and swap their icons.
/// </summary>
public class gameSet : MonoBehaviour {
    level levelsc;
    public cube cubeSc;
    public GameObject propDlg;
    public GameObject musicObj;
    public GameObject soundObj;
    public Sprite musicSpr;
    public Sprite musicSpr_off;
    public Sprite soundSpr;
    public Sprite soundSpr_off;
    public audioManager_game audioSc;

    // Use this for initialization
    void Start () {
        levelsc = Camera.main.GetComponent<level>();

        // Icons start from the flags read through Data rather than from a fixed default.
        UnityEngine.UI.Image musicImage = musicObj.GetComponent<UnityEngine.UI.Image>();
        bool bMusic = Data.getMusic();
        if (!bMusic)
        {
            musicImage.sprite = musicSpr_off;
        }
        else
        {
            musicImage.sprite = musicSpr;
        }

        UnityEngine.UI.Image soundImage = soundObj.GetComponent<UnityEngine.UI.Image>();
        bool bSound = Data.getSound();
        if (!bSound)
        {
            soundImage.sprite = soundSpr_off;
        }
        else
        {
            soundImage.sprite = soundSpr;
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setBtn()
    {
        // Ignored while the intro is running; gameStart clears bStarting when the intro finishes.
        if (cubeSc.bStarting)
        {
            return;
        }

        if (propDlg.activeSelf)
        {
            return;
        }

        // Start runs only once this object is first active, so levelsc can still be null here if
        // the panel has not been shown yet.
        if (levelsc == null)
        {
            levelsc = Camera.main.GetComponent<level>();
        }
        if (levelsc == null)
        {
            return;
        }

        if (levelsc.bGameOver)
        {
            return;
        }

        if (levelsc.curMode != level.eOpMode.OM_GAMING)
        {
            return;
        }

        // Because setBtn returns unless the mode is OM_GAMING, further presses are refused until
        // continueBtn sets that mode back.
        levelsc.curMode = level.eOpMode.OM_NULL;

        gameObject.SetActive(true);
    }

    public void continueBtn()
    {
        levelsc.curMode = level.eOpMode.OM_GAMING;

        gameObject.SetActive(false);
    }

    public void quitBtn()
    {
        levelsc.loadScene_select();
    }


    public void Btn_music()
    {
        UnityEngine.UI.Image musicImage = musicObj.GetComponent<UnityEngine.UI.Image>();
        bool bMusic = Data.getMusic();
        if (bMusic)
        {
            bMusic = false;
            musicImage.sprite = musicSpr_off;
            Data.setMusic(bMusic);

            // Music also stops or restarts at once, whereas the sound toggle below only stores the
            // flag and swaps the icon.
            audioSc.pauseBGM();
        }
        else
        {
            bMusic = true;
            musicImage.sprite = musicSpr;
            Data.setMusic(bMusic);

            audioSc.startBGM();
        }
    }

    public void Btn_sound()
    {
        UnityEngine.UI.Image soundImage = soundObj.GetComponent<UnityEngine.UI.Image>();
        bool bSound = Data.getSound();
        if (bSound)
        {
            bSound = false;
            soundImage.sprite = soundSpr_off;
        }
        else
        {
            bSound = true;
            soundImage.sprite = soundSpr;
        }
        Data.setSound(bSound);
    }
}
