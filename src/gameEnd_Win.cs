/*
 * When the win panel is enabled, it shows the score, lights one star for each threshold reached,
 * saves the result and unlocks a later stage.
 */
using UnityEngine;

public class gameEnd_Win : MonoBehaviour {
    public GameObject scoreObj;
    public GameObject[] stars;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnEnable()
    {
        level levelSc = Camera.main.GetComponent<level>();
        scoreObj.GetComponent<UnityEngine.UI.Text>().text = levelSc.score.ToString();

        int lightCount = 0;
        // Counts thresholds reached up to the first one missed. With starScore 100, 200, 300 and a
        // score of 250, the loop stops at 2.
        for ( lightCount = 0; lightCount < 3; lightCount++ )
        {
            if( levelSc.score < levelSc.starScore[lightCount] )
            {
                break;
            }
        }

        for(int i=0; i<lightCount; i++)
        {
            stars[i].SetActive(true);
        }

        Data.writeLevelPref(MagicElim.curStageNumber, lightCount, levelSc.score);
        Data.unlockLevelPref(MagicElim.curStageNumber + 2);
    }
}
