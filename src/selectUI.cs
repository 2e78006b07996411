/*
 * Slides a set of UI panels into place. Start saves each RectTransform's anchored position as its
 * target, moves the panel to the matching movePoss entry, and queues it in UIPoss. It starts the
 * slide at once unless select.bStart is set; otherwise delayShowUI or showUI start it later.
 * movePoss needs at least as many entries as transforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class selectUI : MonoBehaviour {
	public class CUIPos{
		public Vector2 oriPos;
		public Vector2 movePos;
		public float delta;
		public RectTransform transform;
	}
	public	RectTransform[] transforms;
	public Vector2[] movePoss;
	public List<CUIPos> UIPoss=new List<CUIPos> ();
	// Use this for initialization
	void Start () {
		for (int i = 0; i < this.transforms.Length; i++) {
			CUIPos cuipos = new CUIPos ();
			cuipos.transform = this.transforms [i];
			cuipos.oriPos = this.transforms [i].anchoredPosition;
			cuipos.movePos = this.movePoss[i];
			cuipos.delta = 50f;
			this.transforms[i].anchoredPosition=this.movePoss[i];
			this.UIPoss.Add(cuipos);
		}
		if (!select.bStart) {
			this.showUI();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void delayShowUI(){
		Invoke ("showUI", 0.5f);
	}
	public void showUI(){
		StartCoroutine(this.showUIcoroutine());
	}
	/// <summary>
	/// Each frame, every queued panel moves 50 units toward its target on each axis. Once both gaps
	/// are within 50, the panel snaps into place and leaves the queue. For example, from y = -220
	/// toward 0 it passes -170, -120, -70 and -20, then snaps to 0. Finished entries are removed,
	/// so a second run has no panels to move.
	/// </summary>
	private IEnumerator  showUIcoroutine(){
		while (this.UIPoss.Count >0) {
			for (int i = 0; i < this.UIPoss.Count; i++) {
				CUIPos cuipos=this.UIPoss[i];
				float deltax=Mathf.Abs(cuipos.oriPos.x-cuipos.transform.anchoredPosition.x);
				float deltay=Mathf.Abs(cuipos.oriPos.y-cuipos.transform.anchoredPosition.y);
				if(deltax<=cuipos.delta && deltay<=cuipos.delta){
					cuipos.transform.anchoredPosition=cuipos.oriPos;
					this.UIPoss.RemoveAt(i);
					// Steps back one index so the entry shifted into slot i by RemoveAt is not
					// skipped.
					i--;
				}else{
					Vector2 vec=cuipos.transform.anchoredPosition;

					if(deltax>cuipos.delta){
						if(cuipos.transform.anchoredPosition.x>cuipos.oriPos.x){
							vec.x-=cuipos.delta;
						}else{
							vec.x+=cuipos.delta;
						}
					}else{
						vec.x=cuipos.oriPos.x;
					}

					if(deltay>cuipos.delta){
						if(cuipos.transform.anchoredPosition.y>cuipos.oriPos.y){
							vec.y-=cuipos.delta;
						}else{
							vec.y+=cuipos.delta;
						}
					}else{
						vec.y=cuipos.oriPos.y;
					}

					cuipos.transform.anchoredPosition=vec;
				}
			}
			yield return 0;
		}
	}

}
