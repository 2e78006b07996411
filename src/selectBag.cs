/*
 * Shows the player's gem count and the stock of each prop in their Text fields. The values are
 * read from Data whenever the object is enabled, so reopening the panel shows current counts.
 */
using UnityEngine;
using UnityEngine.UI;
public class selectBag : MonoBehaviour {
	public Text GemText;
	public Text addstepText;
	public Text bombText;
	public Text singleText;
	public Text colorText;
	public Text crossText;
	public Text swapText;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnEnable(){
		this.GemText.text = Data.getGem ().ToString ();
		this.addstepText.text = Data.getProp_addstep ().ToString();
		this.bombText.text = Data.getProp_bomb ().ToString();
		this.singleText.text = Data.getProp_single ().ToString();
		this.colorText.text = Data.getProp_color ().ToString();
		this.crossText.text = Data.getProp_cross ().ToString();
		this.swapText.text = Data.getProp_swap ().ToString();
	}
}
