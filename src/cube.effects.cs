/*
 * Works out what else a clear removes, scores the clear, runs the after-clear board effects and
 * starts the refill. calBaseElim_add and calUpElim gather hit cells of the base layer and of
 * upMatrix into elimbaselist, elimbaselist_multi and elimuplist. calScore sums those lists with
 * elimlist and elimproplist and multiplies the sum by comboCount. eliminateLeftProp and
 * eliminateAward each build one ElimItem and run the calculation chain, scoring, clearing and a
 * delayed fillMatrix_up. postProcessElim is a coroutine that runs the can, lightning and
 * same-color steps in turn, waiting on one ppOver flag per step, then tries another eliminate.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public partial class cube : MonoBehaviour 
{
    /// <summary>
    /// Blocked or already-passed cells add nothing. A single-cell base goes straight to
    /// elimbaselist. Otherwise the cell is tested against each multi-cell rainbow base, as an
    /// offset from that base's anchor.
    /// </summary>
    private void calBaseElim_add(Vector2 pos)
    {
        if (isBlockEle(0, (int)pos.x, (int)pos.y))
        {
            return;
        }
        if (isPassedEle((int)pos.x, (int)pos.y))
        {
            return;
        }

        if(isBaseEle((int)pos.x, (int)pos.y))
        {
            elimbaselist.Add(pos);
        }
        else
        {
            for (int i = 0; i < rainbowPosList.Count; i++)
            {
                var rainbowPos = rainbowPosList[i];
                Vector2 indexPos;
                // The offset counts rows upward from the anchor (anchor row minus cell row) and
                // columns rightward (cell column minus anchor column). Example: anchor (5,2) and
                // cell (4,3) give offset (1,1).
                indexPos.x = rainbowPos.objpos.x - pos.x;
                indexPos.y = pos.y - rainbowPos.objpos.y;

                // A rainbow entry with no listed offsets is only triggered by a hit on one of its
                // rainbow4 mask cells, and only for the EP_RAINBOW_4 type.
                if (rainbowPos.poss.Count == 0)
                {
                    bool bActive = false;
                    if (rainbowPos.type == (int)eElimPropType.EP_RAINBOW_4)
                    {
                        for (int j = 0; j < rainbow4_maskposs.Count; j++)
                        {
                            var item = rainbow4_maskposs[j];
                            // Vector2 is a struct, so item is a copy and rainbow4_maskposs keeps
                            // its values. The mask offset becomes an absolute cell by the same
                            // sign rule as indexPos. Example: mask (1,1) with anchor (5,2) gives
                            // (4,3).
                            item.x = rainbowPos.objpos.x - item.x;
                            item.y = rainbowPos.objpos.y + item.y;
                            if (item == pos)
                            {
                                bActive = true;
                                break;
                            }
                        }
                    }
                    if (bActive)
                    {
                        // There is no break on this path, so one cell can trigger several rainbow4
                        // bases.
                        calBaseElim_addmulti(rainbowPos.objpos, pos, indexPos, rainbowPos.type, true);
                    }
                }
                else if (rainbowPos.poss.Contains(indexPos))
                {
                    // The break means a listed-offset hit is registered for only the first
                    // matching rainbow base.
                    calBaseElim_addmulti(rainbowPos.objpos, pos, indexPos, rainbowPos.type);
                    break;
                }
            }
        }

    }
    /// <summary>
    /// Keeps one elimbaselist_multi entry per anchor position. An activation call adds the anchor
    /// once with no index. Any other call appends the mask index of the hit offset to that anchor's
    /// entry, creating the entry if needed.
    /// </summary>
    private void calBaseElim_addmulti(Vector2 multiPos, Vector2 elimPos, Vector2 indexPos, int type, bool bActive = false)
    {
        if (bActive)
        {
            // Activation is idempotent: an anchor already in the list is left as it is.
            for (int j = 0; j < elimbaselist_multi.Count; j++)
            {
                if (elimbaselist_multi[j].pos == multiPos)
                {
                    return;
                }
            }
            sElimBaseMultiItem multiItem = new sElimBaseMultiItem();
            multiItem.pos = multiPos;
            multiItem.type = type;
            elimbaselist_multi.Add(multiItem);
        }
        else
        {
            // IndexOf gives -1 when the offset is not in rainbow4_maskposs, and that -1 is stored
            // as is.
            var index = rainbow4_maskposs.IndexOf(indexPos);
            for (int j = 0; j < elimbaselist_multi.Count; j++)
            {
                if (elimbaselist_multi[j].pos == multiPos)
                {
                    // Indexes are appended without checking for repeats. The type is overwritten
                    // by the latest call.
                    elimbaselist_multi[j].indexs.Add(index);
                    elimbaselist_multi[j].type = type;
                    return;
                }
            }

            sElimBaseMultiItem multiItem = new sElimBaseMultiItem();
            multiItem.pos = multiPos;
            multiItem.type = type;
            multiItem.indexs.Add(index);
            elimbaselist_multi.Add(multiItem);
        }
    }

    /// <summary>
    /// Each normal-jelly cell in elimlist, elimpropAddlist and elimproplist marks its four
    /// orthogonal neighbours in upMatrix. With range 1 and cross on, only offsets (±1,0) and (0,±1)
    /// survive, and radius 10 never excludes them. Neighbours shared by two cleared cells, or cells
    /// listed twice, add repeat entries to elimuplist. calScore counts every entry.
    /// </summary>
    private void calUpElim()
    {
        for (int i = 0; i < elimlist.Count; i++)
        {
            for (int j = 0; j < elimlist[i].poss.Count; j++)
            {
                Vector2 pos = elimlist[i].poss[j]; 
                if(!isNormalJelly((int)pos.x, (int)pos.y))
                {
                    continue;
                }
                
                addUpElim(pos, 1, 10f, true, 2);
            }
        }
        for (int i = 0; i < elimpropAddlist.Count; i++)
        {
            for (int j = 0; j <  elimpropAddlist[i].elimposs.Count; j++)
            {
                Vector2 pos =  elimpropAddlist[i].elimposs[j];
                if (!isNormalJelly((int)pos.x, (int)pos.y))
                {
                    continue;
                }

                addUpElim(pos, 1, 10f, true, 2);
            }
        }
        for (int i = 0; i < elimproplist.Count; i++)
        {
            for (int j = 0; j < elimproplist[i].poss.Count; j++)
            {
                Vector2 pos = elimproplist[i].poss[j];
                if (!isNormalJelly((int)pos.x, (int)pos.y))
                {
                    continue;
                }

                addUpElim(pos, 1, 10f, true, 2);
            }
        }
    }
    /// <summary>
    /// Scans the square of offsets from -range to range around pos, skipping the centre. bcross
    /// keeps only offsets on the row or column through pos. linetype 0 keeps offsets with m == 0,
    /// linetype 1 keeps offsets with n == 0, and any other value keeps both. rad then trims by
    /// straight-line distance. Example: range 2, rad 1.5, no cross keeps (1,1) at about 1.41 but
    /// drops (2,0) at 2.
    /// </summary>
    private void addUpElim(Vector2 pos, int range , float rad = 10f, bool bcross = false, int linetype = 2)
    {
        for (int m = -range; m <= range; m++)
        {
            for (int n = -range; n <= range; n++)
            {
                if (m == 0 && n == 0)
                {
                    continue;
                }
                if (bcross && m != 0 && n != 0)
                {
                    continue;
                }
                if (linetype == 0 && (m != 0))
                {
                    continue;
                }
                if (linetype == 1 && (n != 0))
                {
                    continue;
                }
                float distance = Mathf.Sqrt(m * m + n * n);
                if (distance > rad)
                {
                    continue;
                }

                // m moves along rows (x) and n along columns (y). Offsets falling off the num_row
                // by num_col grid are dropped.
                int mindex = (int)pos.x + m;
                int nindex = (int)pos.y + n;
                if(mindex < 0 || mindex >= num_row)
                {
                    continue;
                }
                if(nindex < 0 || nindex >= num_col)
                {
                    continue;
                }
                
                GameObject obj = upMatrix[mindex][nindex];
                if(null == obj)
                {
                    continue;
                }
                // Only upper-layer objects whose name appears in elimEle_jellyDestroy are
                // collected. The entry is stored as a Vector3 with z = 0.
                if (!elimEle_jellyDestroy.Contains(obj.name))
                {
                    continue;
                }
                
                Vector3 npos = new Vector3(mindex, nindex);
                elimuplist.Add(npos);
            }
        }
    }

    /// <summary>
    /// Maps an element name to its prop kind through four lists of eight colored variants, which
    /// are rebuilt on every call. The cracker list is checked first, then cross, horizontal line
    /// and vertical line. Unknown names give EP_NULL.
    /// </summary>
    private eElimPropType getElimPropType(string name)
    {
        List<string> elimProplist_cracker = new List<string>()
        {
            constStr_jellyCracker_green,
            constStr_jellyCracker_blue,
            constStr_jellyCracker_yellow,
            constStr_jellyCracker_pink,
            constStr_jellyCracker_cyan,
            constStr_jellyCracker_orange,
            constStr_jellyCracker_purred,
            constStr_jellyCracker_red
        };
        List<string> elimProplist_cross = new List<string>()
        {
            constStr_jellyCross_green,
            constStr_jellyCross_blue,
            constStr_jellyCross_yellow,
            constStr_jellyCross_pink,
            constStr_jellyCross_cyan,
            constStr_jellyCross_orange,
            constStr_jellyCross_purred,
            constStr_jellyCross_red
        };
        List<string> elimProplist_linehor = new List<string>()
        {
            constStr_jellyLineHor_green,
            constStr_jellyLineHor_blue,
            constStr_jellyLineHor_yellow,
            constStr_jellyLineHor_pink,
            constStr_jellyLineHor_cyan,
            constStr_jellyLineHor_orange,
            constStr_jellyLineHor_purred,
            constStr_jellyLineHor_red
        };
        List<string> elimProplist_linever = new List<string>()
        {
            constStr_jellyLineVer_green,
            constStr_jellyLineVer_blue,
            constStr_jellyLineVer_yellow,
            constStr_jellyLineVer_pink,
            constStr_jellyLineVer_cyan,
            constStr_jellyLineVer_orange,
            constStr_jellyLineVer_purred,
            constStr_jellyLineVer_red
        };
        if(elimProplist_cracker.Contains(name))
        {
            return eElimPropType.EP_CRACKER;
        }
        if(elimProplist_cross.Contains(name))
        {
            return eElimPropType.EP_CROSS;
        }
        if(elimProplist_linehor.Contains(name))
        {
            return eElimPropType.EP_LINE_HOR;
        }
        if(elimProplist_linever.Contains(name))
        {
            return eElimPropType.EP_LINE_VER;
        }
        return eElimPropType.EP_NULL;
    }
    /// <summary>
    /// Classifies a pair of swapped props regardless of order. Any two lines give LINE_LINE. A line
    /// with a cracker gives LINE_CRACKER, and a line with a cross gives LINE_CROSS. A cracker with
    /// a cracker or a cross gives CRACKER_CRACKER, and two crosses give CROSS_CROSS. Any other
    /// pair, including EP_NULL or EP_NORMAL, gives ET_NULL.
    /// </summary>
    private eElimType getElimEffectType(eElimPropType typeA, eElimPropType typeB)
    {
        if (typeA == eElimPropType.EP_LINE_HOR && typeB == eElimPropType.EP_LINE_HOR)
        {
            return eElimType.ET_EFFECT_LINE_LINE;
        }
        if (typeA == eElimPropType.EP_LINE_HOR && typeB == eElimPropType.EP_LINE_VER)
        {
            return eElimType.ET_EFFECT_LINE_LINE;
        }
        if (typeA == eElimPropType.EP_LINE_VER && typeB == eElimPropType.EP_LINE_HOR)
        {
            return eElimType.ET_EFFECT_LINE_LINE;
        }
        if (typeA == eElimPropType.EP_LINE_VER && typeB == eElimPropType.EP_LINE_VER)
        {
            return eElimType.ET_EFFECT_LINE_LINE;
        }

        if ((typeA == eElimPropType.EP_LINE_HOR || typeA == eElimPropType.EP_LINE_VER) && typeB == eElimPropType.EP_CRACKER)
        {
            return eElimType.ET_EFFECT_LINE_CRACKER;
        }
        if ((typeB == eElimPropType.EP_LINE_HOR || typeB == eElimPropType.EP_LINE_VER) && typeA == eElimPropType.EP_CRACKER)
        {
            return eElimType.ET_EFFECT_LINE_CRACKER;
        }
        if ((typeA == eElimPropType.EP_LINE_HOR || typeA == eElimPropType.EP_LINE_VER) && typeB == eElimPropType.EP_CROSS)
        {
            return eElimType.ET_EFFECT_LINE_CROSS;
        }
        if ((typeB == eElimPropType.EP_LINE_HOR || typeB == eElimPropType.EP_LINE_VER) && typeA == eElimPropType.EP_CROSS)
        {
            return eElimType.ET_EFFECT_LINE_CROSS;
        }

        if (typeA == eElimPropType.EP_CRACKER && typeB == eElimPropType.EP_CRACKER)
        {
            return eElimType.ET_EFFECT_CRACKER_CRACKER;
        }
        if (typeA == eElimPropType.EP_CRACKER && typeB == eElimPropType.EP_CROSS)
        {
            return eElimType.ET_EFFECT_CRACKER_CRACKER;
        }
        if (typeA == eElimPropType.EP_CROSS && typeB == eElimPropType.EP_CRACKER)
        {
            return eElimType.ET_EFFECT_CRACKER_CRACKER;
        }
        if (typeA == eElimPropType.EP_CROSS && typeB == eElimPropType.EP_CROSS)
        {
            return eElimType.ET_EFFECT_CROSS_CROSS;
        }
       
        return eElimType.ET_NULL;
    }


    /// <summary>
    /// Decides which prop a match spawns and on which cell, and queues it in elimpropAddlist. type
    /// is an eElimPropDirection value steering the cell choice, with row and col as the reference.
    /// Returns false when nothing is spawned.
    /// </summary>
    private bool calElimPropAdd(int type, int row, int col, ElimItem elimItem)
    {
        // fill prop type
        ElimPropAddItem addItem = new ElimPropAddItem();
        // A three-match spawns an EP_NORMAL item only if every one of its cells holds a
        // jelly-piece element. Otherwise it spawns nothing.
        if(elimItem.type == eElimType.ET_THREE)
        {
            bool bAdd = true;
            for (int i = 0; i < elimItem.poss.Count; i++)
            {
                Vector2 pos = elimItem.poss[i];
                if (!isJellyPieceEle(matrix[(int)pos.x][(int)pos.y]))
                {
                    bAdd = false;
                    break;
                }
            }
            if (!bAdd)
            {
                return false;
            }
            addItem.type = eElimPropType.EP_NORMAL;
        }
        // This chain is separate from the three-match check, so ET_THREE keeps EP_NORMAL. A
        // horizontal four gives a vertical line, a vertical four gives a horizontal line, a five
        // gives a cracker, and any cross shape gives a cross.
        if(elimItem.type == eElimType.ET_FOUR_HOR)
        {
            addItem.type = eElimPropType.EP_LINE_VER;
        }
        else if(elimItem.type == eElimType.ET_FOUR_VER)
        {
            addItem.type = eElimPropType.EP_LINE_HOR;
        }
        else if(elimItem.type == eElimType.ET_FIVE)
        {
            addItem.type = eElimPropType.EP_CRACKER;
        }
        else if(elimItem.type == eElimType.ET_CROSS_33
            || elimItem.type == eElimType.ET_CROSS_34)
        {
            addItem.type = eElimPropType.EP_CROSS;
        }
        else if (elimItem.type == eElimType.ET_CROSS_35
            || elimItem.type == eElimType.ET_CROSS_44)
        {
            addItem.type = eElimPropType.EP_CROSS;
        }
        else if (elimItem.type == eElimType.ET_CROSS_45)
        {
            addItem.type = eElimPropType.EP_CROSS;
        }

        // fill prop pos
        bool bContain = false;
        // Horizontal direction takes the first non-empty matched cell on row `row`. Vertical
        // direction takes the first non-empty one in column `col`.
        if (type == (int)eElimPropDirection.EPD_HOR)
        {
            for (int i = 0; i < elimItem.poss.Count; i++)
            {
                if (null == matrix[(int)elimItem.poss[i].x][(int)elimItem.poss[i].y])
                {
                    continue;
                }
                if (elimItem.poss[i].x == row)
                {
                    addItem.pos = elimItem.poss[i];
                    bContain = true;
                    break;
                }
            }
            
        }
        else if (type == (int)eElimPropDirection.EPD_VER)
        {
            for (int i = 0; i < elimItem.poss.Count; i++)
            {
                if (null == matrix[(int)elimItem.poss[i].x][(int)elimItem.poss[i].y])
                {
                    continue;
                }
                if (elimItem.poss[i].y == col)
                {
                    addItem.pos = elimItem.poss[i];
                    bContain = true;
                    break;
                }
            }
            
        }
        else if (type == (int)eElimPropDirection.EPD_MID)
        {
            // The middle direction takes the centre cell without checking it is occupied. Example:
            // 5 cells use index 2, and 4 cells also use index 2.
            addItem.pos = elimItem.poss[elimItem.poss.Count / 2];
            bContain = true;
        }


        // Fallback when no cell was chosen: the centre cell if occupied, otherwise the first
        // occupied matched cell.
        if (!bContain)
        {
            addItem.pos = elimItem.poss[elimItem.poss.Count / 2];
            bContain = null != matrix[(int)addItem.pos.x][(int)addItem.pos.y];
            if (null == matrix[(int)addItem.pos.x][(int)addItem.pos.y])
            {
                for (int i = 0; i < elimItem.poss.Count; i++)
                {
                    Vector2 pos = elimItem.poss[i];
                    if (null != matrix[(int)pos.x][(int)pos.y])
                    {
                        addItem.pos = pos;
                        bContain = true;
                        break;
                    }
                }
            }
        }
        // Every matched cell is empty, so no prop can be placed.
        if (!bContain)
        {
            return false;
        }
        
        // This assigns the same list object, not a copy, so later changes to elimItem.poss show up
        // in elimposs.
        addItem.elimposs = elimItem.poss;
        // The color index comes from the name of the element on the chosen cell. Names unknown to
        // jellyName2Index get -1.
        if (MagicElim.jellyName2Index.ContainsKey(matrix[(int)addItem.pos.x][(int)addItem.pos.y].name))
        {
            addItem.index = MagicElim.jellyName2Index[matrix[(int)addItem.pos.x][(int)addItem.pos.y].name];

        }
        else
        {
            addItem.index = -1;
        }
        elimpropAddlist.Add(addItem);

        return true;
    }

    /// <summary>
    /// Two names match when at least one group in elimGroups contains both. A name found in no
    /// group matches nothing, not even itself.
    /// </summary>
    private bool compareElim(string nameA, string nameB)
    {
        for (int i = 0; i < elimGroups.Count; i++)
        {
            List<string> group = elimGroups[i];

            bool bA = group.Contains(nameA);
            bool bB = group.Contains(nameB);

            if (bA && bB)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// An empty cell never matches. Rainbow ice is compared by its current name (curName) instead
    /// of its object name.
    /// </summary>
    private bool compareElim(GameObject jellyA, GameObject jellyB)
    {
        if(null == jellyA || null == jellyB)
        {
            return false;
        }
        string nameA = string.Empty;
        string nameB = string.Empty;
        if (jellyA.name == constStr_ele_rainbowIce)
        {
            nameA = jellyA.GetComponent<ele_rainbowIce>().curName;
        }
        else
        {
            nameA = jellyA.name;
        }
        if(jellyB.name == constStr_ele_rainbowIce)
        {
            nameB = jellyB.GetComponent<ele_rainbowIce>().curName;
        }
        else
        {
            nameB = jellyB.name;
        }

        return this.compareElim(nameA, nameB);
    }

    /// <summary>
    /// Returns the first ElimItem whose cells include pos, or -1 if there is none.
    /// </summary>
    private int elimContainPos(List<ElimItem> list, Vector2 pos)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (item.poss.Contains(pos))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Appends every matching index to res without clearing it first, so callers pass in an empty
    /// list.
    /// </summary>
    private void elimContainPoss(List<ElimItem> list, Vector2 pos, ref List<int> res)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (item.poss.Contains(pos))
            {
                res.Add(i);
            }
        }
    }
    /// <summary>
    /// Same search as elimContainPos, run over elimproplist.
    /// </summary>
    private int elimPropContainPos(Vector2 pos)
    {
        for (int i = 0; i < elimproplist.Count; i++)
        {
            var item = elimproplist[i];
            if (item.poss.Contains(pos))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Sets off every prop still on the board as one ET_NULL ElimItem. calUpElim reads elimlist,
    /// elimpropAddlist and elimproplist, so it runs after the other calculation steps. Returns true
    /// when at least one prop was found.
    /// </summary>
    private bool eliminateLeftProp()
    {
        clearElimList();

        elimlist.Add(new ElimItem());
        elimlist[0].type = eElimType.ET_NULL;
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                GameObject obj = matrix[i][j];
                if(null == obj)
                {
                    continue;
                }
                eElimPropType type = getElimPropType(obj.name);
                if (type == eElimPropType.EP_NULL)
                {
                    continue;
                }
                elimlist[0].poss.Add(new Vector2(i, j));
            }
        }

        calPropElim();
        calEleElim();
        calBaseElim();
        calUpElim();
        // comboCount is raised before calScore so this pass's multiplier includes it.
        // bPostProcessed is reset so that the next postProcessElim run does the full
        // post-processing.
        if (elimlist[0].poss.Count > 0)
        {
            comboCount++;
            calScore();
            doEliminate();
            anim_elim();
            levelsc.event_elimcube();
            bPostProcessed = false;
            this.fillMatrix_Ori_delay();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears every cell in awardlist as one ElimItem.
    /// </summary>
    private bool eliminateAward()
    {
        clearElimList();

        elimlist.Add(new ElimItem());
        for (int i = 0; i < awardlist.Count; i++)
        {
            elimlist[0].poss.Add(awardlist[i]);
        }
        // calAwardScore reads awardlist.Count, so it must run before awardlist.Clear. Example: 3
        // cells give 3 × score_step_award.
        this.calAwardScore();

        awardlist.Clear();
        calPropElim();
        calEleElim();
        calBaseElim();
        calUpElim();
        if (elimlist[0].poss.Count > 0)
        {
            comboCount++;
            calScore();
            doEliminate();
            anim_elim();
            levelsc.event_elimcube();
            bPostProcessed = false;
            this.fillMatrix_Ori_delay();

            return true;
        }

        return false;
    }
    /// <summary>
    /// Turns each award cell's element into another one through transformObj_manual, with code 80 +
    /// index % 20. Example: index 23 gives 83. Every award cell must hold an element whose name is
    /// a key of jellyName2Index.
    /// </summary>
    private void transformAward()
    {
        for (int i = 0; i < awardlist.Count; i++)
        {
            var pos = awardlist[i];
            var jelly = matrix[(int)pos.x][(int)pos.y];
            var index = MagicElim.jellyName2Index[jelly.name];

            this.transformObj_manual((int)pos.x, (int)pos.y, 80 + index % 20, true);
        }
    }
    /// <summary>
    /// Empties each item's cell list before dropping the items. Then it resets every list that the
    /// calculation chain and calScore read.
    /// </summary>
    private void clearElimList()
    {
        for (int i = 0; i < elimlist.Count; i++)
        {
            var item = elimlist[i];
            item.poss.Clear();
        }
        elimlist.Clear();
        elimproplist.Clear();
        elimelelist.Clear();
        elimpropAddlist.Clear();
        elimbaselist.Clear();
        elimbaselist_multi.Clear();
        elimuplist.Clear();
    }
    
    /// <summary>
    /// Picks the ElimItem with the most cells among crossIndexs (the earliest wins on a tie) and
    /// sets its cross type from crossCount and that length. Example: crossCount 3 and a longest arm
    /// of 4 give ET_CROSS_34. Other crossCount values leave the type unchanged. An empty
    /// crossIndexs returns 0.
    /// </summary>
    private int getCrossType(ref List<ElimItem> elims, List<int> crossIndexs, int crossCount)
    {
        int mainIndex = 0;
        int maxValue = 0;
        for (int i = 0; i < crossIndexs.Count; i++)
        {
            int index = crossIndexs[i];
            if (elims[index].poss.Count > maxValue)
            {
                maxValue = elims[index].poss.Count;
                mainIndex = index;
            }
        }
        if (crossCount == 3)
        {
            if (maxValue == 3)
            {
                elims[mainIndex].type = eElimType.ET_CROSS_33;
            }
            else if (maxValue == 4)
            {
                elims[mainIndex].type = eElimType.ET_CROSS_34;
            }
            else if (maxValue > 4)
            {
                elims[mainIndex].type = eElimType.ET_CROSS_35;
            }
        }
        else if (crossCount == 4)
        {
            if (maxValue == 3)
            {
                elims[mainIndex].type = eElimType.ET_CROSS_34;
            }
            else if (maxValue == 4)
            {
                elims[mainIndex].type = eElimType.ET_CROSS_44;
            }
            else if (maxValue > 4)
            {
                elims[mainIndex].type = eElimType.ET_CROSS_45;
            }
        }
        else if (crossCount == 5)
        {
        }
        return mainIndex;
    }

    /// <summary>
    /// Tests line-horizontal first, then line-vertical, cracker and cross, so the first predicate
    /// that accepts the index decides the type.
    /// </summary>
    private eElimPropType getPropType(int index)
    {
        if (isJellyLineIndex_hor(index))
        {
            return eElimPropType.EP_LINE_HOR;
        }
        else if (isJellyLineIndex_ver(index))
        {
            return eElimPropType.EP_LINE_VER;
        }
        else if (isJellyCrackerIndex(index))
        {
            return eElimPropType.EP_CRACKER;
        }
        else if (isJellyCrossIndex(index))
        {
            return eElimPropType.EP_CROSS;
        }
        return eElimPropType.EP_NULL;
    }

    private void calAwardScore()
    {
        levelsc.addScore(awardlist.Count * score_step_award);
    }
    /// <summary>
    /// Adds five parts and multiplies the sum by comboCount. It reads matrix names, so it relies on
    /// the cleared cells still being filled when it is called.
    /// </summary>
    private void calScore()
    {
        int total = 0;
        // basic
        int total_basic = 0;
        for (int i = 0; i < elimlist.Count; i++)
        {
            var item = elimlist[i];
            if (item.type == eElimType.ET_THREE)
            {
                // Three-matches score by length and other match types by a fixed table value. The
                // sum is then multiplied by the number of ElimItems. Example: a 3-cell three-match
                // with score_basic 10 (30) plus another type worth 100 gives 130 × 2 = 260.
                total_basic += elimlist[i].poss.Count * score_basic;
            }
            else {
                total_basic += score_elimtype[item.type];
            }
        }
        total_basic *= elimlist.Count;

        int total_proptype = 0;
        for (int i = 0; i < elimproplist.Count; i++)
        {
            var item = elimproplist[i];
            total_proptype += score_proptype_award[item.type];
            // Each prop scores its award plus cells × 10 × its base factor, truncated to int.
            total_proptype += (int)(item.poss.Count * 10.0f * score_proptype_base[item.type]);
        }

        int total_elim = 0;
        for (int i = 0; i < elimlist.Count; i++)
        {
            List<Vector2> poss = elimlist[i].poss;
            for (int j = 0; j < poss.Count; j++)
            {
                var item = poss[j];
                // Only normal elements add a per-name score. Cells in several lists are counted
                // once per list.
                if (isNormalEle((int)item.x, (int)item.y))
                {
                    total_elim += score_Ele[matrix[(int)item.x][(int)item.y].name];
                }
            }
        }
        for (int i = 0; i < elimproplist.Count; i++)
        {
            List<Vector2> poss = elimproplist[i].poss;
            for (int j = 0; j < poss.Count; j++)
            {
                var item = poss[j];
                if (isNormalEle((int)item.x, (int)item.y))
                {
                    total_elim += score_Ele[matrix[(int)item.x][(int)item.y].name];
                }
            }
        }
        for (int i = 0; i < elimelelist.Count; i++)
        {
            var item = elimelelist[i].pos;
            if (isNormalEle((int)item.x, (int)item.y))
            {
                total_elim += score_Ele[matrix[(int)item.x][(int)item.y].name];
            }
        }

        int total_base = 0;
        for (int i = 0; i < elimbaselist.Count; i++)
        {
            total_base += score_base;
        }
        for (int i = 0; i < elimbaselist_multi.Count; i++)
        {
            total_base += score_base_multi;
        }

        int total_up = 0;
        for (int i = 0; i < elimuplist.Count; i++)
        {
            total_up += score_up;
        }

        total = total_basic
            + total_proptype
            + total_elim
            + total_base
            + total_up;

        // Example: a total of 500 in the third chained clear adds 1500.
        total *= comboCount;
        levelsc.addScore(total);
    }

    private void resetPostProcessState()
    {
        ppOver_Can = false;
        ppOver_samecolor = false;
        ppOver_lightning = false;
    }
    /// <summary>
    /// Coroutine run after a clear settles. If this settle was already post-processed it just
    /// finishes through elimOver. Otherwise it runs the can, lightning and same-color steps
    /// strictly in that order. Each WaitUntil holds until that step's ppOver flag is set, and each
    /// step sets its own flag only when it has nothing to do.
    /// </summary>
    private IEnumerator postProcessElim()
    {
        bPostProcessing = true;
        bAniming = true;

        if (bPostProcessed)
        {
            elimOver();
            yield break;
        }
        // Set before the steps, so a run that starts before another clear has reset the flag skips
        // straight to elimOver.
        bPostProcessed = true;

        this.resetPostProcessState();

        postElim_can();
        yield return new WaitUntil(() => ppOver_Can);

        this.postElim_lightning();
        yield return new WaitUntil(() => ppOver_lightning);

        this.postElim_sameColor();
        yield return new WaitUntil(() => ppOver_samecolor);

        // If the board changed enough to give a new match, refill and let the next settle
        // post-process again. Otherwise end the turn and check for game over.
        bool bEliminated = eliminate(2, (int)moveCubePos.x, (int)moveCubePos.y);
        if (bEliminated)
        {
            bPostProcessed = false;
            fillMatrix_Ori_delay();
            yield break;
        }
        else
        {
            this.elimOver();
            var result = this.gameOverLogic();
            if (result)
            {
                yield break;
            }
        }
    }

    /// <summary>
    /// Asks every rainbow ice on the board to change its color.
    /// </summary>
    private void postElim_rainbowIce()
    {
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                var jelly = matrix[i][j];
                if(null == jelly)
                {
                    continue;
                }
                if(jelly.name == constStr_ele_rainbowIce)
                {
                    var sc = jelly.GetComponent<ele_rainbowIce>();
                    sc.changeColor();
                }
            }
        }
    }

    /// <summary>
    /// With no cans listed the step finishes at once. Otherwise it plays the sound and starts the
    /// can transformation, leaving ppOver_Can to be set elsewhere.
    /// </summary>
    private void postElim_can()
    {
        if(canjellylist.Count == 0)
        {
            ppOver_Can = true;
            return;
        }

        this.audioSc.playele_can();
        this.transformObj_can(true);
    }

    /// <summary>
    /// Each same-color element whose bAction is set pulls in every jelly of its actionIndex. With
    /// nothing pulled the step finishes at once, otherwise the pull is animated.
    /// </summary>
    private void postElim_sameColor()
    {
        this.samecolorJellylist.Clear();
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if(null == matrix[i][j])
                {
                    continue;
                }
                if (isSameColorEle(matrix[i][j]))
                {
                    var sc = matrix[i][j].GetComponent<ele_sameColor>();
                    if (sc.bAction)
                    {
                        // matrixPoss[i][j] is the same-color element's own cell position, used as
                        // the target for the gathered jellies.
                        addSameColorJellylist(sc.actionIndex, matrixPoss[i][j]);
                    }
                }
            }
        }
        if(samecolorJellylist.Count == 0)
        {
            ppOver_samecolor = true;
            return;
        }

        this.anim_ele_samecolor();
    }

    /// <summary>
    /// Moves every element whose color index equals index into samecolorJellylist with the target
    /// position, and empties its cell without destroying it. A later same-color element with the
    /// same index therefore finds nothing left. Every non-empty cell's name must be a key of
    /// jellyName2Index.
    /// </summary>
    private void addSameColorJellylist(int index, Vector2 pos)
    {
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (null == matrix[i][j])
                {
                    continue;
                }
                int jindex = MagicElim.jellyName2Index[matrix[i][j].name];
                if (jindex == index)
                {
                    sSameColorJellyItem item = new sSameColorJellyItem();
                    item.obj = matrix[i][j];
                    item.pos = pos;
                    samecolorJellylist.Add(item);
                    matrix[i][j] = null;
                }
            }
        }
    }
    /// <summary>
    /// Lightning elements are collected with their color index reduced % 20. Lightning-stop
    /// elements count down once per pass and are transformed (code 400 + index % 20) once their
    /// count is 0. Example: countdown 2 goes to 1, then 0, then transforms on the third pass.
    /// </summary>
    private void postElim_lightning()
    {
        lightningElelist.Clear();
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (null == matrix[i][j])
                {
                    continue;
                }
                if (isLightningEle(matrix[i][j]))
                {
                    var jellyIndex = MagicElim.jellyName2Index[matrix[i][j].name];
                    jellyIndex %= 20;

                    var item = new sLightningEleItem();
                    item.pos = new Vector2(i, j);
                    item.index = jellyIndex;
                    lightningElelist.Add(item);
                }
                else if (isLightningStopEle(matrix[i][j]))
                {
                    var sc = matrix[i][j].GetComponent<ele_lightning_stop>();
                    
                    if(sc.countdown > 0)
                    {
                        sc.countdown--;
                    }
                    else
                    {
                        var jellyIndex = MagicElim.jellyName2Index[matrix[i][j].name];
                        this.transformObj_manual(i, j, 400 + jellyIndex % 20, true);
                    }
                }
            }
        }
        if (lightningElelist.Count == 0)
        {
            ppOver_lightning = true;
            return;
        }
        // i only advances when the item is kept, because RemoveAt shifts the later items down.
        for (int i = 0; i < lightningElelist.Count; )
        {
            var item = lightningElelist[i];
            var result = this.postElim_lightning_changePos((int)item.pos.x, (int)item.pos.y, item.index);

            if(!result)
            {
                lightningElelist.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
        this.anim_ele_lightning();
    }
    /// <summary>
    /// Picks a random cell whose full color index equals index, destroys its element, and moves the
    /// lightning element from (row, col) into that cell. It then snaps the element to the cell's
    /// local position. Returns false when no cell has that color.
    /// </summary>
    private bool postElim_lightning_changePos(int row, int col, int index)
    {
        List<Vector2> poss = new List<Vector2>();

        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (null == matrix[i][j])
                {
                    continue;
                }
                var jellyIndex = MagicElim.jellyName2Index[matrix[i][j].name];
                if (jellyIndex == index)
                {
                    poss.Add(new Vector2(i, j));                    
                }
            }
        }
        if(poss.Count == 0)
        {
            return false;
        }

        // Random.Range with int arguments excludes the upper bound, so this always gives a valid
        // list index.
        var random = UnityEngine.Random.Range(0, poss.Count);

        var pos = poss[random];
        GameObject.Destroy(matrix[(int)pos.x][(int)pos.y]);
        matrix[(int)pos.x][(int)pos.y] = matrix[row][col];
        matrix[row][col] = null;
        matrix[(int)pos.x][(int)pos.y].transform.localPosition = matrixPoss[(int)pos.x][(int)pos.y];

        return true;
    }
    /// <summary>
    /// Ends the turn: cans stop producing jellies, same-color elements are reset, and both busy
    /// flags are lowered.
    /// </summary>
    private void elimOver()
    {
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                var jelly = matrix[i][j];
                if(null == jelly)
                {
                    continue;
                }
                if(isCanEle(jelly))
                {
                    var sc = jelly.GetComponent<ele_can>();
                    sc.bMakeJelly = false;
                }
                if(isSameColorEle(jelly))
                {
                    var sc = jelly.GetComponent<ele_sameColor>();
                    sc.reset();
                }
            }
        }

        bAniming = false;
        bPostProcessing = false;
    }

    /// <summary>
    /// Marks the board busy, then calls fillMatrix_up by name after 0.5 s.
    /// </summary>
    public void fillMatrix_Ori_delay()
    {
        bAniming = true;
        this.Invoke("fillMatrix_up", 0.5f);
    }
    /// <summary>
    /// Fills every empty cell, row by row, with a random jelly in place, with no falling.
    /// </summary>
    public void fillMatrix_Ori()
    {
        // start scan
        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (null == matrix[i][j])
                {
                    fillMatrix_makeEle(i, j);
                }
            }
        }
    }
    private void fillMatrix_makeEle(int row, int col)
    {
        if (null != matrix[row][col])
        {
            return;
        }

        makeJelly_random(row, col);
    }

    private void fillMatrix_left()
    {

    }
    private void fillMatrix_right()
    {

    }
    /// <summary>
    /// Invoke only calls methods without parameters, so this overload exists for it.
    /// </summary>
    private void fillMatrix_up()
    {
        fillMatrix_up(false);
    }
    /// <summary>
    /// While bElimAnim is set, polls again every 0.1 s. After working out the fall paths, test mode
    /// clears them and settles the board immediately. Otherwise the falling animation runs.
    /// </summary>
    private void fillMatrix_up(bool btest)
    {
        if(bElimAnim)
        {
            this.Invoke("fillMatrix_up", 0.1f);
            return;
        }
        fillMatrix_up_cal();
        if (btest)
        {
            fallpathlist.Clear();
            fixmove();
            fallingAnimCallBack(true);
        }
        else
        {
            startfallingAnim();
        }
    }
    /// <summary>
    /// Resets colmakenumbers to zeros. It is regrown to one entry per fallPosition when too short,
    /// and a longer list keeps its length. Each empty cell, scanned row by row, is then handed to
    /// fillMatrix_fallfill_Depth.
    /// </summary>
    private void fillMatrix_up_cal()
    {
        fallpathlist.Clear();
        if (colmakenumbers.Count < levelsc.fallPosition.Count)
        {
            colmakenumbers.Clear();
            for (int i = 0; i < levelsc.fallPosition.Count; i++)
            {
                colmakenumbers.Add(0);
            }
        }
        else
        {
            for (int i = 0; i < colmakenumbers.Count; i++)
            {
                colmakenumbers[i] = 0;
            }
        }

        for (int i = 0; i < num_row; i++)
        {
            for (int j = 0; j < num_col; j++)
            {
                if (null == matrix[i][j])
                {
                    fillMatrix_fallfill_Depth(i, j);
                }
            }
        }
    }
}
