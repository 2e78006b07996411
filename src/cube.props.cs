/*
 * Turns player taps into swaps and item effects on the board, and clears or transforms cells as a
 * result. setOpMode moves levelsc.curMode into a prop mode. Each non-empty touch handler skips its
 * first mouse-up, maps later taps to cells with getcubepositon, ends the mode on an invalid cell
 * and otherwise collects target cells. The elim methods hand those cells to eliminateManual, which
 * runs the shared elimination passes, and then schedule a refill. Each Over method resets that
 * mode's flags, calls propMoveOverCallBack when set and restores OM_GAMING. Most transform methods
 * destroy a cell's object and build a replacement there.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class cube : MonoBehaviour
{
    private class CAwardAnimItem
    {
        public Vector2 destPos;
        public GameObject particle;
    }

    private class sCanJellyItem
    {
        public GameObject obj;
        public Vector2 pos;
        public Vector2 moveDelta;
    }
    private class sSameColorJellyItem
    {
        public GameObject obj;
        public Vector2 pos;
        public Vector2 moveDelta;
    }
    private class sLightningEleItem
    {
        public Vector2 pos;
        public int index;
    }

    public enum eEleType
    {
        ET_NULL = 0,
        ET_BLOCK = 1,
        ET_PASS = 2,
        ET_STONE = 3,
        ET_STONE_MIDDLE = 4,
        ET_STONE_LARGE = 5,
    }
    public enum eElimPropType
    {
        EP_NULL = 0,
        EP_RAINBOW = 1,
        EP_LINE_HOR = 2,
        EP_LINE_VER = 3,
        EP_CROSS = 4,
        EP_CRACKER = 5,
        EP_NORMAL = 6,
        EP_RAINBOW_4 = 7,
    }
    private enum eElimPropDirection
    {
        EPD_HOR = 0,
        EPD_VER = 1,
        EPD_MID = 2
    }
    private enum eElimTransType
    {
        ETM_BASE_RB4 = 0,
        ETM_BASE_RB6 = 1
    }
    /// <summary>
    /// The ET_M_ values are the ones this file passes to eliminateManual: single, cross, color and
    /// bomb elimination.
    /// </summary>
    public enum eElimType
    {
        ET_NULL = 0,
        ET_THREE = 1,
        ET_FOUR_HOR = 2,
        ET_FOUR_VER = 3,
        ET_FIVE = 4,
        ET_CROSS_33 = 5,
        ET_CROSS_34 = 6,
        ET_CROSS_35 = 7,
        ET_CROSS_44 = 8,
        ET_CROSS_45 = 9,
        //---special effect
        ET_EFFECT = 10,
        ET_EFFECT_LINE_LINE = 11,
        ET_EFFECT_LINE_CRACKER = 12,
        ET_EFFECT_LINE_CROSS = 13,
        ET_EFFECT_CRACKER_CRACKER = 14,
        ET_EFFECT_CRACKER_CROSS = 15,
        ET_EFFECT_CROSS_CROSS = 16,
        //---chain effect
        ET_PIECE_THREE = 17,
        ET_PIECE_FOUR_HOR = 18,
        ET_PIECE_FOUR_VER = 19,
        ET_PIECE_FIVE = 20,
        ET_PIECE_CROSS_33 = 21,
        ET_PIECE_CROSS_34 = 22,
        ET_PIECE_CROSS_35 = 23,
        ET_PIECE_CROSS_44 = 24,
        ET_PIECE_CROSS_45 = 25,
        //---prop elim
        ET_M_SINGLE = 26,
        ET_M_CROSS = 27,
        ET_M_COLOR = 28,
        ET_M_BOMB = 29,
        //---event elim
        ET_E_RAINDROP = 30
    }

    /// <summary>
    /// One entry of elimlist, holding how the cells were cleared and which cells they were;
    /// eliminateManual adds exactly one per call.
    /// </summary>
    public class ElimItem
    {
        public eElimType type;
        public List<Vector2> poss = new List<Vector2>();
    }

    //--------prop related
    public class sElimBaseMultiItem
    {
        public int type;
        public Vector2 pos;
        public List<int> indexs = new List<int>();
    }
    private class sMultiTransformItem
    {
        public Vector2 pos;
        public eElimTransType type;
        public List<int> indexs = new List<int>();
    }
    private class sRainbowPosItem
    {
        public Vector2 objpos;
        public int type;
        public List<Vector2> poss = new List<Vector2>();
    }
    private class ElimPropItem
    {
        public eElimPropType type;
        public List<Vector2> poss;
        public Vector2 propPos;
    }
    private class ElimEleItem
    {
        public eElimPropType propType;
        public Vector2 pos;
    }
    private class ElimPropAddItem
    {
        public eElimPropType type;
        public int index;
        public Vector2 pos;
        public List<Vector2> elimposs = new List<Vector2>();
    }
    private 
        class sFallingpath
    {
        public Vector2 oriPos;
        public List<Vector2> path = new List<Vector2>();
    }
    /// <summary>
    /// Two-tap swap driven by swapTouchCount: at 0 the release is only counted, at 1 a tap picks
    /// cell A, and at 2 a tap picks cell B and starts the swap.
    /// </summary>
    private void swapTouch()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (swapTouchCount == 0)
            {
                swapTouchCount += 1;
                return;
            }
            if (swapTouchCount == 1)
            {
                var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                swapPosA = getcubepositon(worldPos);
                // getcubepositon reports -1 for a tap off the grid; that, or a block, passed or
                // falling cell, ends the whole swap mode.
                if (swapPosA.x == -1 || swapPosA.y == -1
                    || isBlock(0, (int)swapPosA.x, (int)swapPosA.y)
                    || isPassed(1, (int)swapPosA.x, (int)swapPosA.y)
                    || isFallingEle((int)swapPosA.x, (int)swapPosA.y))
                {
                    swapTouchOver();
                    return;
                }
                // A cell that isBlockEle accepts is ignored without ending the mode, so the count
                // stays at 1 and the next tap is tried as A again.
                if (isBlockEle(0, (int)swapPosA.x, (int)swapPosA.y))
                    return;
                swapTouchCount += 1;
                addpropIter(swapPosA);
                Debug.Log("swap:posA");
                return;
            }
            if (swapTouchCount == 2)
            {
                var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                swapPosB = getcubepositon(worldPos);
                // Tapping A a second time clears the highlights and sets the count back to 1, so
                // the next tap picks A again.
                if(swapPosA == swapPosB)
                {
                    //-----clear click effect
                    for(int i= 0;i<propIterlist.Count;i++)
                    {
                        Destroy(propIterlist[i]);
                    }
                    propIterlist.Clear();
                    //--------------------
                    swapTouchCount = 1;
                    return;
                }
                // B is checked by the same rules as A; an invalid B ends the mode with nothing
                // swapped.
                if (swapPosB.x == -1 || swapPosB.y == -1
                    || isBlock(0, (int)swapPosB.x, (int)swapPosB.y)
                    || isPassed(1, (int)swapPosB.x, (int)swapPosB.y)
                    || isFallingEle((int)swapPosB.x, (int)swapPosB.y))
                {
                    swapTouchOver();
                    return;
                }
                if (isBlockEle(0, (int)swapPosB.x, (int)swapPosB.y))
                    return;
                Debug.Log("swap:run");
                addpropIter(swapPosB);
                // curMode becomes OM_NULL before the swap starts, and setOpMode refuses every
                // change while it is OM_NULL, so no other mode can be picked until something sets
                // the mode again.
                levelsc.curMode = level.eOpMode.OM_NULL;
                swapJelly(swapPosA, swapPosB);
                return;
            }
        }
    }
    /// <summary>
    /// Ends the swap mode, then runs eliminate(2, 0, 0) on the board and schedules the refill with
    /// fillMatrix_Ori_delay only when that returns true.
    /// </summary>
    private void swapTouchOver()
    {
        clearpropIter();
        swapTouchCount = 0;
        if(propMoveOverCallBack != null)
        {
            propMoveOverCallBack();
        }
        levelsc.curMode = level.eOpMode.OM_GAMING;
        if(eliminate(2, 0, 0))
        {
            fillMatrix_Ori_delay();
        }
    }
    //============================single
    private void touchSingle()
    {
        // Picks three distinct cells one tap at a time; tapping a picked cell again unpicks it,
        // and the third distinct pick clears all three.
        if (Input.GetMouseButtonUp(0))
        {
            if(startTouchSingle == false)
            {
                startTouchSingle = true;
                return;
            }

            var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var touchPos = getcubepositon(worldPos);
            if(touchPos.x==-1 || touchPos.y == -1)
            {
                touchSingleOver();
                return;
            }
            if (isBlock(0, (int)touchPos.x, (int)touchPos.y))
            {
                touchSingleOver();
                return;
            }
            if (isPassed(0, (int)touchPos.x, (int)touchPos.y))
            {
                touchSingleOver();
                return;
            }

            // The count is raised before the duplicate check, so an unpick must subtract 2. With
            // two cells picked, re-tapping the first gives 3, then 1, and one cell stays in
            // touchSinglePoss.
            singleTouchCount++;
            if (singleTouchCount == 1)
            {
                // A count of 1 means a fresh selection, so positions left from an earlier round
                // are dropped.
                touchSinglePoss.Clear();
            }
            else
            {
                //判断有无重复
                for (int i = 0; i < touchSinglePoss.Count; i++)
                {
                    var pickedPos = touchSinglePoss[i];
                    if (pickedPos.x == touchPos.x && pickedPos.y == touchPos.y)
                    {
                        //---clear effect
                        Destroy(propIterlist[i]);
                        propIterlist.RemoveAt(i);
                        //------------
                        touchSinglePoss.RemoveAt(i);
                        singleTouchCount -= 2;
                        return;
                    }
                }
                
            }
            touchSinglePoss.Add(touchPos);
            addpropIter(touchPos);
            // Only reached with three distinct cells, because a duplicate tap returns early; the
            // mode then ends and levelsc.event_prop_single fires.
            if (singleTouchCount >=3)
            {
                elimSingle(touchSinglePoss);
                touchSingleOver();
                levelsc.event_prop_single();
                return;
            }
            
        }
    }
    private void touchSingleOver()
    {
        startTouchSingle = false;
        singleTouchCount = 0;

        clearpropIter();
        if (propMoveOverCallBack != null)
        {
            propMoveOverCallBack();
        }
        levelsc.curMode = level.eOpMode.OM_GAMING;
    }
    //============================line
    private void touchLine()
    {

    }
    //============================cross
    private void touchCross()
    {
        // One valid tap after the skipped release clears that cell's row and column; an off-grid,
        // block or passed cell just ends the mode.
        if (Input.GetMouseButtonUp(0))
        {
            if(!startTouchCross)
            {
                startTouchCross = true;
                return;
            }
            var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var touchPos = getcubepositon(worldPos);
            if (touchPos.x == -1 || touchPos.y == -1)
            {
                touchCrossOver();
                return;
            }
            if (isBlock(0, (int)touchPos.x, (int)touchPos.y))
            {
                touchCrossOver();
                return;
            }
            if (isPassed(0, (int)touchPos.x, (int)touchPos.y))
            {
                touchCrossOver();
                return;
            }
            elimCross(touchPos);
            touchCrossOver();
            levelsc.event_prop_cross();
        }
    }
    private void touchCrossOver()
    {
        startTouchCross = false;
        if (propMoveOverCallBack != null)
        {
            propMoveOverCallBack();
        }
        levelsc.curMode = level.eOpMode.OM_GAMING;
    }
    //============================color
    private void touchColor()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (!startTouchColor)
            {
                startTouchColor = true;
                return;
            }
            var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var touchPos = getcubepositon(worldPos);
            if (touchPos.x == -1 || touchPos.y == -1)
            {
                touchColorOver();
                return;
            }
            // The touched cell must hold an object whose name is in one of sameColorGroups;
            // otherwise the mode ends and nothing is cleared.
            if (matrix[(int)touchPos.x][(int)touchPos.y] == null)
            {
                touchColorOver();
                return;
            }
            if (isInSameColor(matrix[(int)touchPos.x][(int)touchPos.y].name) == false)
            {
                touchColorOver();
                return;
            }
            elimColor(touchPos);
            levelsc.event_prop_color();
            touchColorOver();
        }
    }
    private void touchColorOver()
    {
        startTouchColor = false;
        if (propMoveOverCallBack != null)
        {
            propMoveOverCallBack();
        }
        levelsc.curMode = level.eOpMode.OM_GAMING;
    }
    //============================bomb
    private void touchBomb()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (!startTouchBomb)
            {
                startTouchBomb = true;
                return;
            }
            var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var touchPos = getcubepositon(worldPos);
            if (touchPos.x == -1 || touchPos.y == -1)
            {
                touchBombOver();
                return;
            }
            if (isBlock(0, (int)touchPos.x, (int)touchPos.y))
            {
                touchBombOver();
                return;
            }
            if (isPassed(0, (int)touchPos.x, (int)touchPos.y))
            {
                touchBombOver();
                return;
            }
            elimBomb(touchPos);
            levelsc.event_prop_bomb();
            touchBombOver();
        }
    }
    private void touchBombOver()
    {
        startTouchBomb = false;
        if (propMoveOverCallBack != null)
        {
            propMoveOverCallBack();
        }
        levelsc.curMode = level.eOpMode.OM_GAMING;
    }
    //============================
    public bool setOpMode(string modestr)
    {
        // While curMode is OM_NULL or an animation runs, the mode does not change and false is
        // returned. An unknown string still returns true and leaves the mode as it was.
        if (levelsc.curMode == level.eOpMode.OM_NULL)
        {
            return false;
        }
        if (bAniming)
        {
            return false;
        }
        switch (modestr)
        {
            case "gaming":
                levelsc.curMode = level.eOpMode.OM_GAMING;
                break;
            case "swap":
                levelsc.curMode = level.eOpMode.OMPROP_SWAP;
                break;
            case "cross":
                levelsc.curMode = level.eOpMode.OMPROP_CROSS;
                break;
            case "color":
                levelsc.curMode = level.eOpMode.OMPROP_COLOR;
                break;
            case "single":
                levelsc.curMode = level.eOpMode.OMPROP_SINGLE;
                break;
            case "bomb":
                levelsc.curMode = level.eOpMode.OMPROP_BOMB;
                break;
            default:
                break;
        }
        return true;
    }
    private void startProp()
    {
        // Each MagicElim start flag is checked on its own, so any combination of the three can
        // apply in one call.
        if(MagicElim.bStartProp_Add5)
        {
            startProp_add5();
        }
        if(MagicElim.bStartProp_Color)
        {
            startProp_color();
        }
        if(MagicElim.bStartProp_Cross)
        {
            startProp_cross();
        }
    }
    private void startProp_add5()
    {
        levelsc.leftStep += 5;
        levelsc.event_setstep();
    }
    private void startProp_color()
    {
        // The sum of a random index from getRandomJellyIndex and the offset is the index the new
        // object is built with, through transformObj_manual and makejelly_fix.
        transformObj_randomPos(getRandomJellyIndex(true) + 20);
    }
    private void startProp_cross()
    {
        transformObj_randomPos(getRandomJellyIndex(true) + 80);
    }
    //-----------------transform----------------------------
    /// <summary>
    /// The two matrix entries are exchanged first, and only then is the swap animated.
    /// </summary>
    public void swapJelly(Vector3 PosA, Vector3 PosB)
    {
        GameObject temp = null;
        // Only the object references in matrix are exchanged; both Vector3 arguments are truncated
        // to int and z is ignored.
        temp = matrix[(int)PosA.x][(int)PosA.y];
        matrix[(int)PosA.x][(int)PosA.y] = matrix[(int)PosB.x][(int)PosB.y];
        matrix[(int)PosB.x][(int)PosB.y] = temp;
        propAnim_swapJelly(PosA, PosB);
    }
    //----------------------no prop------------------------
    public void elimSingle(List<Vector2> poss)
    {
        eliminateManual(poss, eElimType.ET_M_SINGLE);
        fillMatrix_Ori_delay();
    }
    public void elimCross(Vector2 center)
    {
        bPostProcessed = false;
        List<Vector2> elimposs = new List<Vector2>();
        // The center goes in first, even if its cell is empty, and the loops skip its index so it
        // is not added twice. On a full 9 by 9 board, center (4,4) yields 1 + 8 + 8 = 17 cells.
        elimposs.Add(center);
        for (int j = 0; j < num_col; j++)
        {
            if (j == (int)center.y)
                continue;
            if (matrix[(int)center.x][j] == null)
                continue;
            elimposs.Add(new Vector2(center.x, j));
        }
        for (int i = 0; i < num_row; i++)
        {
            if (i == (int)center.x)
                continue;
            if (matrix[i][(int)center.y] == null)
                continue;
            elimposs.Add(new Vector2(i, center.y));
        }
        eliminateManual(elimposs, eElimType.ET_M_CROSS);
        fillMatrix_Ori_delay();
    }
    private bool isInSameColor(string name)
    {
        for (int i = 0; i < sameColorGroups.Count; i++)
        {
            List<string> group = sameColorGroups[i];
            if (group.Contains(name))
                return true;
        }
        return false;
    }
    /// <summary>
    /// True only when a single group contains both names; a name found in several groups is checked
    /// against each of them.
    /// </summary>
    private bool compareSameColor(string nameA, string nameB)
    {
        for (int i = 0; i < sameColorGroups.Count; i++)
        {
            List<string> group = sameColorGroups[i];
            bool bexistA = group.Contains(nameA);
            bool bexistB = group.Contains(nameB);
            if (bexistA && bexistB)
            {
                return true;
            }
        }
        return false;
    }
    public void elimColor(Vector2 touchPos)
    {
        bPostProcessed = false;
        List<Vector2> elimposs = new List<Vector2>();
        string touchName = matrix[(int)touchPos.x][(int)touchPos.y].name;

        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (null == matrix[i][j])
                    continue;
                // When called from touchColor, the touched name is in a group, so the touched cell
                // matches itself and is cleared too.
                if (compareSameColor(matrix[i][j].name, touchName))
                {
                    elimposs.Add(new Vector2(i, j));
                }
            }
        }
        eliminateManual(elimposs, eElimType.ET_M_COLOR);
        fillMatrix_Ori_delay();
    }
    public void elimBomb(Vector2 touchPos)
    {
        bPostProcessed = false;
        List<Vector2> elimposs = new List<Vector2>();

        // A disc of radius 2.3 plus a cross with arms of length 3. The disc keeps offsets with i*i
        // + j*j <= 5.29, which gives 5 + 10 + 6 = 21 cells. The cross adds only (±3,0) and (0,±3),
        // so at most 25 cells remain before edge, block, passed and empty-cell filtering.
        addPropBombElim(touchPos, ref elimposs, 3, 2.3f, false);
        addPropBombElim(touchPos, ref elimposs, 3, 3f, true);

        eliminateManual(elimposs, eElimType.ET_M_BOMB);
        fillMatrix_Ori_delay();
    }
    /// <summary>
    /// Scans the square of offsets within bombrange, or only its two axes when bCross is set, and
    /// keeps those no farther than bombrad from pos. With range 3 the farthest offset is sqrt(18),
    /// about 4.24, so the default of 10 filters nothing.
    /// </summary>
    private void addPropBombElim(Vector3 pos, ref List<Vector2> poss, int bombrange, float bombrad = 10, bool bCross = false)
    {
        for (int i = -bombrange; i <= bombrange; i++)
        {
            for (int j = -bombrange; j <= bombrange; j++)
            {
                if (bCross == true)
                {
                    if (i != 0 && j != 0) continue;
                }
                var dis = Mathf.Sqrt(i * i + j * j);
                if (dis > bombrad) continue;
                var posxindex = (int)pos.x + i;
                var posyindex = (int)pos.y + j;

                addPropBombElim_add(posxindex, posyindex, ref poss);
            }
        }
    }
    /// <summary>
    /// Rejects cells that are off the board, blocked, passed or empty; a cell already in poss is
    /// not added again but still returns true.
    /// </summary>
    private bool addPropBombElim_add(int posxindex, int posyindex, ref List<Vector2> poss)
    {
        if (posxindex < 0 || posxindex >= num_row)
            return false;
        if (posyindex < 0 || posyindex >= num_col)
            return false;
        if (isBlock(0, posxindex, posyindex))
            return false;
        if (isPassed(0, posxindex, posyindex))
            return false;
        if (matrix[posxindex][posyindex] == null)
            return false;
        Vector2 cellPos = new Vector2(posxindex, posyindex);
        if (poss.Contains(cellPos) == false)
            poss.Add(cellPos);
        return true;
    }

    private void eliminateManual(List<Vector2> elimPoss, eElimType etype)
    {
        // An empty list returns before anything changes, so comboCount, the score and the level
        // event are left untouched.
        if (elimPoss.Count == 0)
            return;
        clearElimList();
        var curElimItem = new ElimItem();
        curElimItem.type = etype;
        curElimItem.poss.AddRange(elimPoss);
        elimlist.Add(curElimItem);
        // The cal passes run in this fixed order before doEliminate and anim_elim, and comboCount
        // is raised before calScore runs.
        calPropElim();
        calEleElim();
        calBaseElim();
        calUpElim();
        comboCount += 1;
        calScore();
        doEliminate();
        anim_elim();
        levelsc.event_elimcube();
    }
    //------------------
    public void tranformObj(int row, int col, bool btest = false)
    {
        // The target index comes from the object name through MagicElim.jellyName2Index and then
        // trans2index; an empty cell or a missing mapping leaves the cell as it is. btest only
        // makes false be passed as bAnim.
        var curobj = matrix[row][col];
        if (null == curobj)
            return;
        if (MagicElim.jellyName2Index.ContainsKey(curobj.name) == false)
            return;
        var curEleIndex = MagicElim.jellyName2Index[curobj.name];
        if (trans2index.ContainsKey(curEleIndex) == false)
            return;
        var toIndex = trans2index[curEleIndex];
        if (btest == true)
        {
            transformObj_manual(row, col, toIndex, false);
        }
        else
        {
            transformObj_manual(row, col, toIndex);
        }
    }
    public void transformObj(GameObject obj, int index)
    {
    }
    public void transformObj_can(bool bAnim = true)
    {
        // Each canjellylist entry's object is swapped into a different random normal-jelly cell,
        // and the entry keeps the object it displaced. The loop stops once no normal cells are
        // left, so later entries keep their own objects.
        List<Vector2> normalposs = new List<Vector2>();
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (isNormalJelly(matrix[i][j]) == false)
                    continue;
                normalposs.Add(new Vector2(i, j));
            }
        }
        for (int i = 0; i < canjellylist.Count; i++)
        {
            if (normalposs.Count == 0)
                break;
            var rd = Random.Range(0, normalposs.Count);
            var cellpos = normalposs[rd];
            normalposs.RemoveAt(rd);
            canjellylist[i].pos = cellpos;
            // The incoming object is given cubeScale before it takes the cell.
            canjellylist[i].obj.transform.localScale = cubeScale;
            var temp = matrix[(int)cellpos.x][(int)cellpos.y];
            matrix[(int)cellpos.x][(int)cellpos.y] = canjellylist[i].obj;
            canjellylist[i].obj = temp;
        }
        anim_can();
    }
    public void transformObj_randomPos(int index, bool bAnim = true)
    {
        List<Vector2> normalposs = new List<Vector2>();
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (isNormalJelly(matrix[i][j]) == false)
                    continue;
                normalposs.Add(new Vector2(i, j));
            }
        }
        // normalposs must not be empty, or the indexing below throws.
        var rd = Random.Range(0, normalposs.Count);
        var cellpos = normalposs[rd];
        transformObj_manual((int)cellpos.x, (int)cellpos.y, index);
    }
    public void transformObj_manual(int row, int col, int index, bool bAnim = true)
    {
        // An empty cell is skipped; otherwise its object is destroyed and makejelly_fix builds the
        // given index at the same cell.
        var curobj = matrix[row][col];
        if (null == curobj)
            return;
        Destroy(curobj);
        makejelly_fix(row, col, index);
    }
    public void transformBaseObj(int row, int col, bool btest = false)
    {
        // Uses the same name-to-target lookup as tranformObj but on baseMatrix; the old base
        // object is always destroyed at once and rebuilt with makebase_fix.
        var curobj = baseMatrix[row][col];
        if (null == curobj)
            return;
        if (MagicElim.jellyName2Index.ContainsKey(curobj.name) == false)
            return;
        var curEleIndex = MagicElim.jellyName2Index[curobj.name];
        if (trans2index.ContainsKey(curEleIndex) == false)
            return;
        var toIndex = trans2index[curEleIndex];
        Destroy(curobj);
        makebase_fix(row, col, toIndex);
    }
    public void transformUpObj(int row, int col, bool btest = false)
    {
        var curobj = upMatrix[row][col];
        if (null == curobj)
            return;
        if (MagicElim.jellyName2Index.ContainsKey(curobj.name) == false)
            return;
        var curEleIndex = MagicElim.jellyName2Index[curobj.name];
        if (trans2index.ContainsKey(curEleIndex) == false)
            return;
        var toIndex = trans2index[curEleIndex];
        // In normal play an object with an Animator is not destroyed here but plays anim_explo
        // instead; makeup_fix runs in either case.
        if (btest == true)
        {
            Destroy(curobj);
        }
        else
        {
            var animcomp = curobj.GetComponent<Animator>();
            if (animcomp == null)
                Destroy(curobj);
            else
                animcomp.Play("anim_explo");
        }
        makeup_fix(row, col, toIndex);
    }
}
