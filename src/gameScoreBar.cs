/*
 * Drives the in-game score bar. Start places the star markers along a bar 1080 wide according to
 * the level's star thresholds. Each elimination event then updates the score text, swaps the lit
 * sprite onto reached stars and sets the fill amount.
 */
using UnityEngine;

public class gameScoreBar : MonoBehaviour
{
    level levelSc;

    public GameObject[] stars;
    public Sprite starSpr;
    public GameObject fillbar;
    public GameObject Score;
    UnityEngine.UI.Text scoreText;

    int fullScore;

    void Start()
    {
        levelSc = Camera.main.GetComponent<level>();

        scoreText = Score.GetComponent<UnityEngine.UI.Text>();

        if (levelSc.starScore.Count >= 3)
        {
            // Integer math puts the third threshold at 90% of the bar: a starScore[2] of 900 gives
            // a fullScore of 1000. With fewer than three thresholds, fullScore stays 0.
            fullScore = levelSc.starScore[2] * 10 / 9;
        }

        float delta0 = (float)levelSc.starScore[0] / (float)fullScore;
        float x0 = 1080.0f * delta0;
        stars[0].transform.localPosition = new Vector2(x0, 0f);
        float delta1 = (float)levelSc.starScore[1] / (float)fullScore;
        float x1 = 1080.0f * delta1;
        // With thresholds 300, 600, 900 and a fullScore of 1000, the first marker goes to x 324
        // and the second pair straddles x 648, at 638 and 658.
        stars[1].transform.localPosition = new Vector2(x1 - 10.0f, 0f);
        stars[2].transform.localPosition = new Vector2(x1 + 10.0f, 0f);

        levelSc.elimEvent += updateBar;
    }

    // Update is called once per frame
    void Update () {

    }

    void updateBar()
    {
        scoreText.text = levelSc.score.ToString();

        // A score equal to a threshold lights it, as on the win panel.
        if (levelSc.score >= levelSc.starScore[0])
        {
            stars[0].GetComponent<UnityEngine.UI.Image>().sprite = starSpr;
        }
        if (levelSc.score >= levelSc.starScore[1])
        {
            stars[1].GetComponent<UnityEngine.UI.Image>().sprite = starSpr;
            stars[2].GetComponent<UnityEngine.UI.Image>().sprite = starSpr;
        }
        if (levelSc.score >= levelSc.starScore[2])
        {
            stars[3].GetComponent<UnityEngine.UI.Image>().sprite = starSpr;
            stars[4].GetComponent<UnityEngine.UI.Image>().sprite = starSpr;
            stars[5].GetComponent<UnityEngine.UI.Image>().sprite = starSpr;
        }

        // Clamping the ratio to 1 keeps the bar full for scores above fullScore.
        float deltaValue = (float)levelSc.score / (float)fullScore;
        if (deltaValue > 1.0f)
        {
            deltaValue = 1.0f;
        }
        fillbar.GetComponent<UnityEngine.UI.Image>().fillAmount = deltaValue;

    }
}
