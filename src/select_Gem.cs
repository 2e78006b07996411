using UnityEngine;
using UnityEngine.UI;
public class select_Gem : MonoBehaviour {

    public GameObject textObj;

    private Text GemText;
    // Use this for initialization
    void Start()
    {
        GemText = textObj.GetComponent<Text>();
        // Needs the select component on the main camera to be present when Start runs.
        Camera.main.GetComponent<select>().setPrefEvent += setGem;
        setGem();
        
   }
	
	// Update is called once per frame
	void Update () {
		
	}
    private void setGem()
    {
        int gem=Data.getGem();
        GemText.text=gem.ToString();
    }
}
