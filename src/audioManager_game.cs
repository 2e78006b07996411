/*
 * Plays the background music and the game's sound effects through several AudioSources. Music
 * starts in Start only when Data.getMusic() is true. Each effect method checks Data.getSound() at
 * the moment it is called, so a change to that setting applies from the next call. Jelly clips go
 * to two dedicated sources, button, prop and result clips go to as_game, and element clips go to
 * the first idle source in the as_eles pool so that several element sounds can overlap.
 */
using UnityEngine;

public class audioManager_game: MonoBehaviour {
	//音乐播放器
	public AudioSource as_BGM;
	/// <summary>
	/// Elimination and combine clips share as_jellyElim, while slide, effect and falling clips
	/// share as_jellyEffect, so the two groups can sound at once.
	/// </summary>
	public AudioSource as_jellyElim;
	public AudioSource as_jellyEffect;
	/// <summary>
	/// Pool of sources for element sounds. The playele_ methods pick the first one that is not
	/// playing.
	/// </summary>
	public AudioSource[] as_eles;
	/// <summary>
	/// Source for button, prop, award and win or lose clips.
	/// </summary>
	public AudioSource as_game;
	//	Jelly 果冻  elim消除sound声音   combine 组合     bomb炸弹    effect效果
	//果冻滑回，停止，消除，消除组合(line + line；bomb + line爆炸，cross + line)
	public AudioClip ac_jelly_slideback;
	public AudioClip ac_jelly_slidestop;
	public AudioClip ac_jelly_elim;
	public AudioClip ac_jelly_combine_line;
	public AudioClip ac_jelly_combine_bomb;
	public AudioClip ac_jelly_combine_cross;
	public AudioClip ac_jelly_effect_line;
	public AudioClip ac_jelly_effect_bomb;
	public AudioClip ac_jelly_effect_cross;
	public AudioClip ac_jelly_falling;
	//特殊元素亮点点击
	public AudioClip[] ac_ele_base;
	public AudioClip[] ac_ele_ice;
	public AudioClip[] ac_ele_locker;
	public AudioClip[] ac_ele_flower;
	public AudioClip[] ac_ele_sweetstick;
	public AudioClip ac_ele_piece;
	public AudioClip ac_ele_can;

	//闯关界面普通按钮点击
	public AudioClip ac_clickpause;
	//闯关界面普通按钮点击
	public AudioClip ac_click;
	//闯关界面拖拽道具回弹
	public AudioClip ac_btnout;
	//道具点击（拖拽道具触碰）
	public AudioClip ac_prop_touch;
	//道具使用
	public AudioClip ac_prop_use;
	//道具取消
	public AudioClip ac_prop_quit;
	//闯关界面两种特殊组合
	public AudioClip ac_game_great;
	public AudioClip ac_game_awardEffect;
	//闯关界面胜利
	public AudioClip ac_game_win;
	//闯关界面失败
	public AudioClip ac_game_lose;

	void Start () {
		startBGM();
	}

	void Update () {
	}

	public void startBGM(){
		if (Data.getMusic ()) {
			as_BGM.Play ();
		}
	}

	/// <summary>
	/// Pause and stop skip the music setting, so they act even when music is turned off.
	/// </summary>
	public void pauseBGM(){
		as_BGM.Pause ();
	}

	public void stopBGM(){
		as_BGM.Stop ();
	}

	//果冻碰壁
	public void playJelly_slideBack(){
		if (Data.getSound ()) {
			as_jellyEffect.PlayOneShot (ac_jelly_slideback);
		}
	}
	//果冻停止
	public void playJelly_slideStop(){
		if (Data.getSound ()) {
			as_jellyEffect.PlayOneShot (ac_jelly_slidestop);
		}
	}
	//果冻消除
	public void playJelly_elim(){
		if (Data.getSound ()) {
			as_jellyElim.PlayOneShot (ac_jelly_elim);
		}
	}
	//特殊组合消除 列列
	public void playJelly_elimCombine_line(){
		if (Data.getSound ()) {
			as_jellyElim.PlayOneShot (ac_jelly_combine_line);
		}
	}

	//果冻消除 炸弹炸弹
	public void playJelly_elimCombine_bomb(){
		if (Data.getSound ()) {
			as_jellyElim.PlayOneShot (ac_jelly_combine_bomb);
		}
	}

	//果冻消除 炸弹列
	public void playJelly_elimCombine_cross(){
		if (Data.getSound ()) {
			as_jellyElim.PlayOneShot (ac_jelly_combine_cross);
		}
	}

	/// <summary>
	/// The line, bomb and cross effect clips play on the same source as the slide sounds, not on
	/// the elimination source.
	/// </summary>
	public void playJelly_elimEffect_line(){
		if(Data.getSound()){
		as_jellyEffect.PlayOneShot(ac_jelly_effect_line);
		}
	}

	public void playJelly_elimEffect_bomb(){
		if(Data.getSound()){
		as_jellyEffect.PlayOneShot(ac_jelly_effect_bomb);}
	}

	public void playJelly_elimEffect_cross(){
		if(Data.getSound()){
		 as_jellyEffect.PlayOneShot(ac_jelly_effect_cross);}
	}

	/// <summary>
	/// Starts the falling clip only when as_jellyEffect reports it is not playing. Calls made while
	/// it is busy are dropped rather than stacked.
	/// </summary>
	public void playJelly_falling(){
		if(Data.getSound()){
		if(!as_jellyEffect.isPlaying)as_jellyEffect.PlayOneShot (ac_jelly_falling);}
	}

	/// <summary>
	/// type indexes ac_ele_base and must be within that array. If every pooled source is busy, no
	/// sound plays. For example, with three sources where the first is playing, the clip goes to
	/// the second.
	/// </summary>
	public void playele_base(int type = 0){
		if(Data.getSound()){
			for(int i = 0;i < as_eles.Length;i++){
				if(as_eles[i].isPlaying == false){
					as_eles[i].PlayOneShot (ac_ele_base [type]);
					break;
				}
			}
		}
	}

	public void playele_ice(int type = 0){
		if(Data.getSound()){
			for(int i = 0;i < as_eles.Length;i++){
				if(as_eles[i].isPlaying == false){
					as_eles[i].PlayOneShot (ac_ele_ice [type]);
					break;
				}
			}
		}
	}

	public void playele_locker(int type = 0){
		if(Data.getSound()){
			for(int i = 0;i < as_eles.Length;i++){
				if(as_eles[i].isPlaying == false){
					as_eles[i].PlayOneShot (ac_ele_locker[type]);
					break;
				}
			}
		}
	}

	public void playele_flower(int type = 0){
		if(Data.getSound()){
			for(int i = 0;i < as_eles.Length;i++){
				if(as_eles[i].isPlaying == false){
					as_eles[i].PlayOneShot (ac_ele_flower[type]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Unlike the other element methods, type has no default here and must always be passed.
	/// </summary>
	public void playele_sweetstick(int type){
		if (Data.getSound ()) {
			for (int i = 0; i < as_eles.Length; i++) {
				if (as_eles[i].isPlaying == false) {
					as_eles[i].PlayOneShot (ac_ele_sweetstick[type]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same pool search as the other element methods, but with a single fixed clip.
	/// </summary>
	public void playele_piece(){
		if (Data.getSound ()) {
			for (int i = 0; i < as_eles.Length; i++) {
				if (as_eles[i].isPlaying == false) {
					as_eles[i].PlayOneShot (ac_ele_piece);
					break;
				}
			}
		}
	}

	public void playele_can(){
		if (Data.getSound ()) {
			for (int i = 0; i < as_eles.Length; i++) {
				if (as_eles[i].isPlaying == false) {
					as_eles[i].PlayOneShot (ac_ele_can);
					break;
				}
			}
		}
	}

	public void playbtn_pause(){
		if(Data.getSound()){
			as_game.PlayOneShot (ac_clickpause);
		}
	}

	public void playbtn_click(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_click);
		}
	}

	public void playbtn_out(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_btnout);
		}
	}

	public void playprop_touch(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_prop_touch);
		}
	}

	public void playprop_use(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_prop_use);
		}
	}

	public void playprop_quit(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_prop_quit);
		}
	}

	public void playgame_great(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_game_great);
		}
	}

	public void playgame_awardEffect(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_game_awardEffect);
		}
	}

	public void playgame_win(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_game_win);
		}
	}

	public void playgame_lose(){
		if (Data.getSound ()) {
			as_game.PlayOneShot (ac_game_lose);
		}
	}
}
