using UnityEngine;
using UnityEngine.UI;
public class select_power : MonoBehaviour {
    public GameObject textObj;

    private Text powerText;
    // Use this for initialization
    void Start () {
        powerText = textObj.GetComponent<Text>();
        Camera.main.GetComponent<select>().setPrefEvent += setPower;
        setPower();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Public, so other scripts can refresh the energy display directly.
    /// </summary>
    public void setPower()
    {
        int power = Data.getPower();
        // For example, energy 12 shows as "12/30"; the 30 is fixed text.
        powerText.text = power.ToString() + "/30";
    }
}
