/*
 * Settings panel with music and sound toggles. On enable, it reloads the saved settings and shows
 * the on or off sprite for each. Each button flips the stored flag and swaps its sprite. The music
 * button also pauses or plays the background audio through audioSc, while the sound button only
 * stores its flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class selectSet : MonoBehaviour {
	public GameObject musicObj;
	public GameObject soundObj;
	public Sprite musicSpr;
	public Sprite musicSpr_off;
	public Sprite soundSpr;
	public Sprite soundSpr_off;
	public audioManager_select audioSc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable(){
		//读取设置
		Data.readSetting ();
		//设置初始状态背景图
		bool bMusic=Data.getMusic();
		bool bSound = Data.getSound ();
		Image musicImg = this.musicObj.GetComponent<Image> ();
		Image soundImg = this.soundObj.GetComponent<Image> ();
		if (bMusic) {
			musicImg.sprite=this.musicSpr;
		} else {
			musicImg.sprite=this.musicSpr_off;
		}
		if (bSound) {
			soundImg.sprite=this.soundSpr;
		} else {
			soundImg.sprite=this.soundSpr_off;
		}
	}
	public void Btn_music(){
		//点击music
		Image musicImg = this.musicObj.GetComponent<Image> ();
		// The current state is read from Data, not from the sprite, so the toggle follows the
		// stored setting.
		bool bMusic = Data.getMusic ();
		if (bMusic) {
			bMusic=false;
			musicImg.sprite=this.musicSpr_off;
			Data.setMusic(bMusic);
			this.audioSc.pauseGB();
		} else {
			bMusic=true;
			musicImg.sprite=this.musicSpr;
			Data.setMusic(bMusic);
			this.audioSc.playGB();
		}
	}
	public void Btn_sound(){
		//点击音效
		Image soundImg = this.soundObj.GetComponent<Image> ();
		bool bSound = Data.getSound ();
		if (bSound) {
			bSound=false;
			soundImg.sprite=this.soundSpr_off;
		} else {
			bSound=true;
			soundImg.sprite=this.soundSpr;
		}
		Data.setSound (bSound);
	}
}
