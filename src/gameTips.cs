using UnityEngine;
using System.Collections.Generic;

public class gameTips : MonoBehaviour {
	public GameObject[] tipObjs;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public	void show(){
		// Keys are looked up as curStageNumber + 1, values index tipObjs. For example,
		// curStageNumber 20 → key 21 → tipObjs[2], so tipObjs needs 13 entries.
		Dictionary <int, int> tipOfLevel = new Dictionary<int, int>(){
			// BANNER界面1，2
			{1,0},
			{2,1},
			// INTER界面 21，27
			{21,2},
			{27,3},
			// VIDEO界面 32，37
			{32,4},
			{37,5},
			// PROP界面 9，14
			{9,6},
			{14,7},
			// TILE界面 41，56
			{41,8},
			{56,9},
			// BOMB界面 75，93
			{75,10},
			{93,11},
			// HEART界面 107
			{107,12}
		};
		if (tipOfLevel.ContainsKey (MagicElim.curStageNumber + 1)) {
			gameObject.SetActive (true);
			int tipNumber = tipOfLevel [MagicElim.curStageNumber + 1];
			tipObjs [tipNumber].SetActive (true);
		} else {
			// Levels without a tip destroy this object.
			Destroy (this.gameObject);
		}
	}

	public	void removeSelf(){
		Destroy (this.gameObject);
	}
}
