using UnityEngine;

public class gameStageNumber : MonoBehaviour {

    // Use this for initialization
    void Start () {
        UnityEngine.UI.Text text = GetComponentInChildren<UnityEngine.UI.Text>();
        // Shown one-based with three digits, e.g. stage 4 displays "005".
        text.text = string.Format("{0:000}",MagicElim.curStageNumber + 1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
