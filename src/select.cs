/*
 * Runs the dialogs of the level-select screen: each show method activates one dialog object and
 * usually enables the camera blur, and each remove method hides it and disables the blur. The
 * bDlgShow flag acts as a lock, so most show methods return early while another dialog is open.
 * Remove methods release the lock through resetShowDlg after a 0.1 second delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
public class select : MonoBehaviour
{
    public delegate void setPrefDele();
    /// <summary>
    /// Subscribers refresh their displayed values when event_setPref raises this event.
    /// </summary>
    public event setPrefDele setPrefEvent;
    public GameObject dlg_fillPower, dlg_startGame, dlg_NoEnoughGem, dlg_purchaseGem, dlg_purchaseProp, dlg_purchaseDetailProp, dlg_bag, dlg_set;
    public GameObject btn_set;
    /// <summary>
    /// Being static, this value survives scene reloads; Start reads it to decide whether the title
    /// is kept.
    /// </summary>
    public static bool bStart = true;
    public GameObject title,titleUI;
    bool _bShowTitle=true;
    Blur blur;
    public audioManager_select audioSc;
    public bool bDlgShow;

    public bool bShowTitle
    {
        get { return _bShowTitle; }
        set { _bShowTitle = value; }
    }
    void Start()
    {
        // Every method except the settings pair uses this, so the main camera must carry a Blur
        // component.
        blur = Camera.main.GetComponent<Blur>();
        if (!bStart)//如果不是第一次进入select场景，则隐藏title和menu
        {
            Destroy(title);
            Destroy(titleUI);
            _bShowTitle=false;
        }
        else 
        {
            _bShowTitle = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void event_setPref()
    {
        // The event is null when nothing has subscribed, so raising it is skipped.
        if (setPrefEvent != null) setPrefEvent();
    }
    public void showFillPower()
    {
        if (bDlgShow)
            return;
        else
            bDlgShow = true;

        blur.enabled=true;
        dlg_fillPower.SetActive(true);
    }
    public void removeFillPower()
    {
        // Invoke calls resetShowDlg by name 0.1 seconds later, so a show call made within that
        // window still returns early.
        Invoke("resetShowDlg", 0.1f);
        blur.enabled=false;
        dlg_fillPower.SetActive(false);
    }
    public void showNoEnoughGem()
    {
        // No lock check here, so this dialog opens even while another one is showing.
        bDlgShow = true;
        blur.enabled=true;
        dlg_NoEnoughGem.SetActive(true);
    }
    public void removeNoEnoughGem()
    {
        Invoke("resetShowDlg", 0.1f);
        blur.enabled=false;
        dlg_NoEnoughGem.SetActive(false);
    }
    public void showStartGame(int level)
    {
        if (bDlgShow)
            return;
        else
            bDlgShow = true;


        blur.enabled=true;
        // The level is set on the start dialog before activation, so it is in place when the
        // dialog becomes visible.
        dlg_startGame.GetComponent<selectDlg_start>().curLevel = level;
        dlg_startGame.SetActive(true);
        audioSc.playSelect_clickLevel();
    }
    public void removeStartGame()
    {
        Invoke("resetShowDlg", 0.1f);
        blur.enabled=false;
        dlg_startGame.GetComponent<selectDlg_start>().removeTargets();
        dlg_startGame.SetActive(false);
    }
    public void showStartGameFail()//若能量值不够，则显示启动关卡失败对话框
    {
        // The lock stays held while the start dialog is swapped for the fill-power dialog;
        // removeFillPower releases it later.
        bDlgShow = true;
        blur.enabled=false;
        dlg_startGame.GetComponent<selectDlg_start>().removeTargets();
        dlg_startGame.SetActive(false);
        dlg_fillPower.SetActive(true);
    }
    public void showpurchaseGem()
    {
        bDlgShow = true;
        blur.enabled=true;
        dlg_purchaseGem.SetActive(true);
    }
    public void removepurchaseGem()
    {
        Invoke("resetShowDlg", 0.1f);
        blur.enabled=false;
        dlg_purchaseGem.SetActive(false);
    }
    public void showpurchaseProp()
    {
        if (bDlgShow)
            return;
        else
            bDlgShow = true;

        blur.enabled=true;
        dlg_purchaseProp.SetActive(true);
    }
    public void removepurchaseProp()
    {
        Invoke("resetShowDlg", 0.1f);
        blur.enabled=false;
        dlg_purchaseProp.SetActive(false);
    }
    public void showpurchasePropDetail()
    {
        // The detail dialog opens only while the lock is already held and the prop dialog is
        // visible, and it replaces that dialog.
        if (!bDlgShow)
            return;
        if (!dlg_purchaseProp.activeSelf)
            return;
        else
            bDlgShow = true;

        blur.enabled=true;
        dlg_purchaseProp.SetActive(false);
        dlg_purchaseDetailProp.SetActive(true);
    }
    public void removepurchasePropDetail()
    {
        Invoke("resetShowDlg", 0.1f);
        blur.enabled=false;
        dlg_purchaseDetailProp.SetActive(false);
    }
    public void showBag()
    {
        if (bDlgShow)
            return;
        else
            bDlgShow = true;

        blur.enabled=true;
        dlg_bag.SetActive(true);
    }
    public void removeBag()
    {
        Invoke("resetShowDlg", 0.1f);
        blur.enabled=false;
        dlg_bag.SetActive(false);
    }
    public void showSetting()
    {
        if (bDlgShow)
            return;
        else
            bDlgShow = true;

        // Settings use no blur; the settings button is hidden until removeSetting restores it.
        dlg_set.SetActive(true);
        btn_set.SetActive(false);
    }
    public void removeSetting()
    {
        Invoke("resetShowDlg", 0.1f);
        dlg_set.SetActive(false);
        btn_set.SetActive(true);
    }
    private void resetShowDlg()
    {
        bDlgShow = false;
    }
}
