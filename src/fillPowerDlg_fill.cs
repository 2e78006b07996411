/*
 * Lets the player refill power by watching a rewarded ad. fillBtn registers fillBtnImp as the ad's
 * reward callback before showing the ad. The reward sets power to 30 and, if the select component
 * is present, refreshes it.
 */
using UnityEngine;

public class fillPowerDlg_fill : MonoBehaviour
{
    public AdsManager ads;
    
    public powerCountdown countdown;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void fillBtn()
    {
        select selectSc= Camera.main.GetComponent<select>();
        selectSc.removeFillPower();
        ads.awardDele = fillBtnImp;
        ads.ShowRewardedAd_Unity();
    }
    public void fillBtnImp()
    {
        Data.setPower(30);
        select selectSc = Camera.main.GetComponent<select>();
        if (selectSc != null)
        {
            selectSc.event_setPref();
        }
    }
}
