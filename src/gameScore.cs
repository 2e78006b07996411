/*
 * Shows the level's score in a text label, set once in Start and refreshed on every elimination
 * event.
 */
using UnityEngine;

public class gameScore : MonoBehaviour
{
    level levelSc;
    public UnityEngine.UI.Text scoreText;


    void Start()
    {
        levelSc = Camera.main.GetComponent<level>();
        levelSc.elimEvent += updataScore;
        scoreText.text = levelSc.score.ToString();
    }

    void updataScore()
    {
        scoreText.text = levelSc.score.ToString();
    }
}
