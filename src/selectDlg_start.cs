/*
 * Runs the start-level dialog. When enabled, it titles the chosen level, lays out one icon per
 * target of that level, and shows the state of three start props, which are held in static
 * MagicElim flags. startGame checks and spends power, stores the level in MagicElim, and loads the
 * level's scene. OnEnable adds items without clearing the old ones, so removeTargets has to run
 * before the dialog is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class selectDlg_start : MonoBehaviour {
	/// <summary>
	/// A target index with no key here makes the lookup in OnEnable throw KeyNotFoundException.
	/// </summary>
	private Dictionary <int,int> targetSprsIndexes=new Dictionary<int,int>{//数据表中的关卡目标index与sprites数组中index的对应关系
		{0,0},
		{1,1},
		{2,2},
		{3,3},
		{4,4},
		{5,5},
		{6,6},
		{7,7},
		{8,8},
		{-4,9},
		{-21,10},
		{-33,11},
		{-51,12},
	};
	public GameObject prefab_targetItemObj;
	public Sprite[] targetSprs;
	public GameObject levelNumberObj;
	public int curLevel;
	public select_stage.CStageTarget curtarget;
	private select_stage stageSc;
	private select selectSc;
	public Image propBG_Add5,propBG_Color,propBG_Cross;
	public GameObject propTextObj_Add5,propTextObj_Color,propTextObj_Cross;
	public powerAnim powerSc;
	private List<GameObject> targetObjs=new List<GameObject>();
	private const float targetspace=150f;
	// Use this for initialization
	void Start () {
		// The prop images come from the static flags, so they keep the choices made the last time
		// the dialog was open.
		setPropImg (MagicElim.bStartProp_Add5,propBG_Add5,propTextObj_Add5);
		setPropImg (MagicElim.bStartProp_Color,propBG_Color,propTextObj_Color);
		setPropImg (MagicElim.bStartProp_Cross,propBG_Cross,propTextObj_Cross);
		this.selectSc = Camera.main.GetComponent<select> ();
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnEnable(){
		// curLevel is zero-based, but the title counts from 1: level 0 shows as "level1", or as
		// the Chinese label followed by 1.
		string levelStr = (curLevel + 1).ToString ();
		if (MagicElim.language == MagicElim.eLanguage.CN) {
			levelStr="关卡"+levelStr;
		} else {
			levelStr="level"+levelStr;
		}
		this.levelNumberObj.GetComponent<Text> ().text =levelStr;
		stageSc = Camera.main.GetComponent<select_stage> ();
		curtarget = select_stage.targets [curLevel];
		for (int i = 0; i < curtarget.targetlist.Count; i++) {
			GameObject ins = GameObject.Instantiate (this.prefab_targetItemObj);
			int sprIndex=targetSprsIndexes[curtarget.targetlist[i].index];
			ins.GetComponent<Image> ().sprite = this.targetSprs [sprIndex];
			ins.GetComponentInChildren<Text> ().text = curtarget.targetlist [i].number.ToString();
			ins.transform.SetParent (this.transform);
			Vector3 pos;
			// Icons are 150 apart and centred on x = 0. With 3 targets, i - 1 gives -150, 0 and
			// 150. With 2 targets, the half-space shift gives -75 and 75.
			if (curtarget.targetlist.Count % 2 == 0) {
				pos = new Vector3 ((i - curtarget.targetlist.Count / 2) * targetspace + targetspace / 2, 45f, 0);
			} else {
				pos = new Vector3 ((i - curtarget.targetlist.Count / 2) * targetspace , 45f, 0);
			}
			ins.transform.localPosition = pos;
			ins.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			this.targetObjs.Add (ins);
		}
	}
	public void removeTargets(){
		for (int i = 0; i < this.targetObjs.Count; i++) {
			Destroy (this.targetObjs [i]);
		}
		this.targetObjs.Clear ();
	}
	/// <summary>
	/// Invoke finds startGame by its name string, so renaming that method stops the delayed start
	/// without any compile error.
	/// </summary>
	public void delayStartGame(){
		Invoke ("startGame", 0.5f);
	}
	public void startGame(){

		// With less than 5 power, the failure dialog is shown, the power animation is hidden, and
		// no power or level state changes.
		if (Data.getPower () < 5) {
			//体力不足
			if (this.selectSc != null) {
				this.selectSc.showStartGameFail ();
			}
			this.powerSc.hide ();
			return;
		}
		Data.setPower (-5);
		MagicElim.curLevelDir = this.curtarget.dataDir;
		MagicElim.curStageNumber = curLevel;
		if (this.selectSc != null) {
			this.selectSc.event_setPref ();

		}
		// Clearing select.bStart makes selectUI.Start play its slide-in at once when the select
		// scene loads again.
		select.bStart = false;
		SceneManager.LoadScene (curtarget.levelName);

	}
	public void touchStartProp_Add5(){
		if (MagicElim.bStartProp_Add5) {
			MagicElim.bStartProp_Add5=false;
		} else {
			MagicElim.bStartProp_Add5=true;
		}
		setPropImg (MagicElim.bStartProp_Add5,propBG_Add5,propTextObj_Add5);
	}
	public void touchStartProp_Color(){
		if (MagicElim.bStartProp_Color) {
			MagicElim.bStartProp_Color=false;
		} else {
			MagicElim.bStartProp_Color=true;
		}
		setPropImg (MagicElim.bStartProp_Color,propBG_Color,propTextObj_Color);
	}
	public void touchStartProp_Cross(){
		if (MagicElim.bStartProp_Cross) {
			MagicElim.bStartProp_Cross=false;
		} else {
			MagicElim.bStartProp_Cross=true;
		}
		setPropImg (MagicElim.bStartProp_Cross,propBG_Cross,propTextObj_Cross);
	}
	private void setPropImg(bool bset,Image bgImg,GameObject textObj){
		// A selected prop is drawn at full colour with its label shown. An unselected one is
		// dimmed to half grey with its label hidden.
		bgImg.color = bset ? Color.white : new Color(0.5f,0.5f,0.5f,1f);
		textObj.SetActive (bset);
	}
}
