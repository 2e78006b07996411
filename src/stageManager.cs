/*
 * Sets up the level-select map from saved progress. Levels reached show their stars, the rest are
 * greyed, and the current level is highlighted. clickStage opens only unlocked levels.
 */
using UnityEngine;

public class stageManager : MonoBehaviour {
	public select selectSc;
	public selectLevel[] selectLevels;
	// Use this for initialization
	void Start () {
		for (int i = 0; i <Data.preference.level; i++) {
			this.selectLevels[i].setStar(Data.preference.levelStars[i]);
		}
		for (int i = Data.preference.level; i < Data.preference.levelScores.Count; i++) {
			this.selectLevels[i].setGray();
		}
		// preference.level counts from 1, so the highlighted button is at index level - 1.
		this.selectLevels [Data.preference.level - 1].sethighlight ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// index is zero-based. With level 3, indexes 0 to 2 open the start dialog, and higher ones are
	/// ignored.
	/// </summary>
	public void clickStage(int index){
		if (Data.preference.level < index + 1) {
			return;
		}
		this.selectSc.showStartGame (index);
	}
}
