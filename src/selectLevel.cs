/*
 * Draws one level button on the selection map. Its star images show the stars earned, and its
 * sprite is swapped for the locked and current-level states.
 */
using UnityEngine;
using UnityEngine.UI;
public class selectLevel : MonoBehaviour {
	public Sprite graySpr;
	public Sprite highlightSpr;
	public GameObject[] stars;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Stars below number turn white, and the rest turn dark at 40% alpha. For example, 2 of 3
	/// stars lights stars 0 and 1 and dims star 2. A number above stars.Length throws.
	/// </summary>
	public void setStar(int number){
		//设置用户得到星级
		for (int i = 0; i < number; i++) {
			this.stars[i].GetComponent<Image>().color=Color.white;
		}
		for (int i = number; i < this.stars.Length; i++) {
			this.stars[i].GetComponent<Image>().color=new Color(0,0,0,0.4f);
		}
	}
	public void setGray(){
		//设置灰色状态，代表尚未开启的关卡
		for (int i = 0; i < this.stars.Length; i++) {
			this.stars[i].SetActive(false);
		}
		this.GetComponent<Image> ().sprite = this.graySpr;
	}
	public void sethighlight(){
		this.GetComponent<Image> ().sprite = this.highlightSpr;
	}
}
