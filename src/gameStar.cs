/*
 * Shows three star icons that track the score live. All start off, and on each elimination event
 * each star is lit or unlit by whether the score reaches its threshold.
 */
using UnityEngine;

public class gameStar : MonoBehaviour
{
    level levelSc;

    public UnityEngine.UI.Image[] starsImg;
    public Sprite starSpr;
    public Sprite starSprOff;


    void Start()
    {
        levelSc = Camera.main.GetComponent<level>();
        levelSc.elimEvent += updataStar;

        for (int i = 0; i < 3; i++)
        {
            starsImg[i].sprite = starSprOff;
        }
    }

    void updataStar()
    {
        // With fewer than three images, the refresh does nothing.
        if (starsImg.Length < 3)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            if (levelSc.score >= levelSc.starScore[i])
            {
                starsImg[i].sprite = starSpr;
            }
            else
            {
                starsImg[i].sprite = starSprOff;
            }

        }
    }
}
