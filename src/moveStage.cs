/*
 * Pages a row of stage panels sideways, 1080 units per page, through dragging or the left and
 * right calls. The page number lives in a static field, is restored from Data on start and is
 * saved back on each page change. A release starts a slide that Update advances one step per frame
 * through movedelta, and while it runs, drags, page changes and direct jumps are ignored. Input is
 * skipped entirely while the select screen shows a dialog or its title.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class moveStage : MonoBehaviour
{
    private static int curindex = 0;

    private float movelendelta = 50;

    private RectTransform levelsTrans;
    public EventSystem eventsys;


    private bool bMoving;
    private select selectSc;
    public audioManager_select audioSc;

    private Vector3 startPos;
    private Vector3 destPos;


    private Vector3 movestartPos;
    private Vector3 touchstartPos;
    private bool bMoveTouch;

    public int stageCount = 0;
    // Use this for initialization
    void Start()
    {
        levelsTrans = this.GetComponent<RectTransform>();
        startPos = levelsTrans.localPosition;
        destPos = startPos;
        selectSc = Camera.main.GetComponent<select>();
        curindex = Data.preference.curStageIndex;
        if (!select.bStart)
        {
            moveLevel();
        }
        else
        {
            // Index -1 without saving places the row one page to the right of its start at once,
            // with curindex unchanged.
            moveLevel(-1, false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (selectSc.bDlgShow)
            return;

        if (selectSc.bShowTitle)
            return;

        touchupdate();
        movedelta();
    }

    private void touchupdate()
    {
        if (bMoving)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            movestartPos = levelsTrans.localPosition;
            // Touch positions are world points scaled by 100; drag offsets in that scale are added
            // directly to the row's local x.
            touchstartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchstartPos = touchstartPos * 100;
            bMoveTouch = true;
        }
        else if (Input.GetMouseButton(0))
        {
            if (!bMoveTouch)
                return;

            Vector3 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currentPos = currentPos * 100;

            // The row follows only after more than 30 units of horizontal movement. The
            // EventSystem is switched off at that point so the release is not taken as a tap on a
            // button, and it is switched back on at release.
            if (Mathf.Abs(currentPos.x - touchstartPos.x) > 30)
            {
                Vector3 deltaPos = currentPos - touchstartPos;
                levelsTrans.localPosition = movestartPos + new Vector3(deltaPos.x, 0, 0);
                eventsys.enabled = false;
            }

        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (!bMoveTouch)
                return;

            Vector3 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currentPos = currentPos * 100;

            float deltax = currentPos.x - touchstartPos.x;
            // Releasing past 300 units changes page, with a right drag going to the previous page.
            // A shorter drag springs back to where the touch began, in about five frames.
            if (Mathf.Abs(deltax) > 300)
            {
                if (deltax > 0)
                {
                    moveleft();
                }
                else
                {
                    moveright();
                }
            }
            else
            {
                bMoving = true;
                destPos = movestartPos;
                movelendelta = Mathf.Abs(levelsTrans.localPosition.x - destPos.x) / 5;
            }

            eventsys.enabled = true;
            bMoveTouch = false;
        }

    }

    /// <summary>
    /// Steps movelendelta toward destPos each frame and snaps once within one step. From x 0 to
    /// -1080 with a step of 216, the frames reach -216, -432, -648 and -864; the remaining 216 is
    /// then not larger than the step, so the row snaps to -1080 and stops. A gap under 1 unit also
    /// stops the slide, which covers a step of zero.
    /// </summary>
    private void movedelta()
    {
        if (!bMoving)
        {
            return;
        }

        float delta = destPos.x - levelsTrans.localPosition.x;
        float absdelta = Mathf.Abs(delta);
        if (absdelta >= 1)
        {
            if (absdelta > movelendelta)
            {
                if (delta > 0)
                {
                    levelsTrans.localPosition = new Vector3(levelsTrans.localPosition.x + movelendelta, levelsTrans.localPosition.y, 0);
                }
                else
                {
                    levelsTrans.localPosition = new Vector3(levelsTrans.localPosition.x - movelendelta, levelsTrans.localPosition.y, 0);
                }
            }
            else
            {
                levelsTrans.localPosition = destPos;
                bMoving = false;
            }
        }
        else
        {
            bMoving = false;
        }
    }

    /// <summary>
    /// Jumps to page index at once with no slide; with bset it also makes that page current and
    /// saves it. The call is ignored while a slide runs.
    /// </summary>
    public void moveLevel(int index, bool bset = true)
    {
        if (bMoving)
            return;

        if (bset)
        {
            curindex = index;
            Data.writeStagePref(curindex);
        }

        destPos = startPos + new Vector3(-1080 * index, 0, 0);
        levelsTrans.localPosition = destPos;
    }

    public void delayMoveLevel()
    {
        // Invoke looks up moveLevel by name and calls it half a second later.
        Invoke("moveLevel", 0.5f);
    }

    //首页进入
    public void moveLevel()
    {
        destPos = startPos + new Vector3(-1080 * curindex, 0, 0);
        // Moving a fifth of the distance per frame makes the slide take five frames whatever the
        // distance.
        movelendelta = (levelsTrans.localPosition.x - destPos.x) / 5;
        movelendelta = Mathf.Abs(movelendelta);

        bMoving = true;
    }

    /// <summary>
    /// Clamped at the first page; the stage is still saved and the slide sound plays when already
    /// there.
    /// </summary>
    public void moveleft()
    {
        if (bMoving)
            return;

        curindex--;
        if (curindex < 0)
            curindex = 0;

        Data.writeStagePref(curindex);
        moveLevel();
        audioSc.playSelect_slideLevel();

    }

    public void moveright()
    {
        if (bMoving)
            return;

        curindex++;
        // The last page is stageCount - 1, so stageCount must be set to at least 1 before paging
        // right, or the clamp yields -1.
        if (curindex > (stageCount - 1))
            curindex = (stageCount - 1);

        Data.writeStagePref(curindex);
        moveLevel();
        audioSc.playSelect_slideLevel();
    }
}
