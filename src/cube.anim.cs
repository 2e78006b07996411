/*
 * Turns the board's clear lists into effects, sounds and motion. It also stops slide animations
 * along a row or column and moves jellies frame by frame until they reach the resting positions
 * stored in matrixPoss. eliminate builds the clear lists, doEliminate sorts each affected cell
 * into destroy or transform lists, and anim_elim reads those lists and then starts
 * anim_elim_propAddDelta, which pulls merging jellies toward their prop cell and clears bElimAnim
 * when done. fallingAnimDelta walks each fallpathlist entry cell by cell and then runs a callback;
 * fallingAnimCallBack re-runs a full-board eliminate and then calls either fillMatrix_Ori_delay or
 * postProcessElim. matrix holds the live objects and matrixPoss their target positions, and every
 * method here relies on both being indexed [row][column].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class cube : MonoBehaviour
{
	/// <summary>
	/// Stops the jelly animation on one end cell of a slid line and on every cell in moveleaplist,
	/// then plays the slide-back sound. For a horizontal move, index is the row and starti/endi are
	/// columns; for a vertical move, index is the column and they are rows.
	/// </summary>
	private void moveEvent(int type, int index, int starti, int endi, int direction, float delta)
    {
        // A zero direction means nothing slid, so no animation is stopped and no sound plays.
        if(direction == 0)
        {
            return;
        }
        //移动第一个的动画停止(滑动回弹动画)
        if(type == constInt_hor)
        {
            // A positive direction picks the starti cell and a negative one the endi cell; e.g.
            // direction 1, index 3, starti 1, endi 5 stops matrix[3][1].
            if(direction > 0)
            {
                GameObject g = matrix[index][starti];
                if (null != g)
                {
                    // GetComponentInChildren also searches child objects, so the jellyAnim may sit
                    // on a child of the grid object.
                    jellyAnim ja = g.GetComponentInChildren<jellyAnim>();
                    if(null != ja)
                    {
                        ja.stopHor();
                    }
                }
            }
            else if(direction < 0)
            {
                GameObject g = matrix[index][endi];
                if (null != g)
                {
                    jellyAnim ja = g.GetComponentInChildren<jellyAnim>();
                    if (null != ja)
                    {
                        ja.stopHor();
                    }
                }
            }
        }
        else if (type == constInt_ver)
        {
            if (direction > 0)
            {
                // The vertical branch transposes the access: starti is the row and index the
                // column, and stopVer replaces stopHor.
                GameObject g = matrix[starti][index];
                if (null != g)
                {
                    jellyAnim ja = g.GetComponentInChildren<jellyAnim>();
                    if (null != ja)
                    {
                        ja.stopVer();
                    }
                }
            }
            else if (direction < 0)
            {
                GameObject g = matrix[endi][index];
                if (null != g)
                {
                    jellyAnim ja = g.GetComponentInChildren<jellyAnim>();
                    if (null != ja)
                    {
                        ja.stopVer();
                    }
                }
            }
        }

        //移动中间的leap动画停止(leap弹起来的动画)
        for (int i = 0; i < moveleaplist.Count; i++)
        {
            // Each moveleaplist entry is a position along the moved line, a column when horizontal
            // and a row when vertical; empty cells are skipped.
            if (type == constInt_hor)
            {
                //横向
                int r = moveleaplist[i];
                GameObject g = matrix[index][r];
                if (null == g)
                    continue;
                jellyAnim ja = g.GetComponentInChildren<jellyAnim>();
                if (null != ja)
                {
                    ja.stopHor();
                }
            }
            else if(type == constInt_ver)
            {
                //竖向
                int r = moveleaplist[i];
                GameObject g = matrix[r][index];
                if (null == g)
                    continue;
                jellyAnim ja = g.GetComponentInChildren<jellyAnim>();
                if (null != ja)
                {
                    ja.stopVer();
                }
            }
        }
        // The sound plays for any nonzero direction, even when no jellyAnim was found.
        audioSc.playJelly_slideBack();
    }

    /// <summary>
    /// Stops every jellyAnim in the inclusive segment around cell (rowi, coli) that getBoundary_row
    /// or getBoundary_col reports, then plays the stop sound. moveEvent touches only one end cell
    /// and the moveleaplist cells; this method covers the whole range.
    /// </summary>
    private void anim_stopline(int type, int rowi, int coli, float offset)
    {
        //type: 0->hor 1->ver
		if (type == constInt_hor) 
		{
			int startcol = 0;
			int endcol = 0;
			// getBoundary_row fills startcol and endcol through ref; both start at 0, so if they
			// come back unchanged only column 0 is visited.
			getBoundary_row(rowi,coli,ref startcol,ref endcol);
			// The bounds from getBoundary_* are inclusive, so endcol is visited too.
			for(int i = startcol;i <= endcol;i++)
			{
				GameObject g = matrix [rowi] [i];
                if (null == g) continue;
				jellyAnim ja = g.GetComponentInChildren<jellyAnim> ();
				if (null == ja)
					continue;
                ja.stopHor();
			}
		} 
		else if (type == constInt_ver) 
		{
			int startrow = 0;
			int endrow = 0;
			// Same walk along a column: rows startrow..endrow at column coli, stopped with
			// stopVer.
			getBoundary_col(rowi,coli,ref startrow,ref endrow);
			for(int i = startrow;i <= endrow;i++)
			{
				GameObject g = matrix [i] [coli];
                if (null == g) continue;
                jellyAnim ja = g.GetComponentInChildren<jellyAnim> ();
				if (null == ja)
					continue;
                ja.stopVer();
			}
		}
        //播放停止音效
        audioSc.playJelly_slideStop();
	}
    /// <summary>
    /// Replays anim_elim with whatever the result lists already hold; it does not recompute them
    /// through eliminate.
    /// </summary>
    private void elim_Event_manual()
    {
        anim_elim();
    }
	/// <summary>
	/// Applies the lists filled by doEliminate in a fixed order: destroyed objects, transformed
	/// grid cells, base cells, multi-part base cells, upper-layer cells, prop effects, and finally
	/// merging jellies. bElimAnim is set first and is cleared only in anim_elim_propAddDelta, so it
	/// stays true for the whole merge animation.
	/// </summary>
	private void anim_elim()
    {
        bElimAnim = true;
        //先进行消除
        for (int i = 0; i < elimedJellys_destroy.Count; i++)
        {
            // These objects were already removed from matrix or baseMatrix, so each effect is
            // placed at the object's own localPosition just before it is destroyed.
            GameObject jelly = elimedJellys_destroy[i];
            if (null == jelly) continue;
            if (isNormalJelly(jelly))
            {
                // Normal jellies all use prefab_jellyExplo[0]. Other objects are matched by exact
                // name, and a name that matches no branch is destroyed with no effect or sound.
                GameObject e = Instantiate(prefab_jellyExplo[0]);
                e.transform.SetParent(transform);
                e.transform.localPosition = jelly.transform.localPosition;
            }
            else
            {
                if (jelly.name == constStr_ele_ice)
                {
                    GameObject e = Instantiate(prefab_eleAnim_ice);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = jelly.transform.localPosition;
                    audioSc.playele_ice();
                }
                else if (jelly.name == constStr_ele_flower)
                {
                    GameObject e = Instantiate(prefab_eleAnim_flower);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = jelly.transform.localPosition;
                    audioSc.playele_flower();
                }
                else if(jelly.name == constStr_ele_stickSweet1)
                {
                    GameObject e = Instantiate(prefab_eleAnim_sweetstick);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = jelly.transform.localPosition;
                    // Stage 1 of the sweet stick plays sweetStickAnim1 here; stages 2 and 3 are
                    // handled in the transform loop below.
                    e.GetComponent<Animator>().Play("sweetStickAnim1");
                    audioSc.playele_sweetstick(0);
                }
                else if(jelly.name == constStr_baseEle1)
                {
                    GameObject e = Instantiate(prefab_eleAnim_base1);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = jelly.transform.localPosition;
                    audioSc.playele_base();
                }
            }
            // Destroy runs for every non-null entry, whether or not an effect was spawned.
            Destroy(jelly);
        }
        //先判断转变
        for (int i = 0; i < elimedJellys_transform.Count; i++)
        {
            // Transform entries hold (row, column) in x and y. The object is still in matrix,
            // because eliminateCell nulls only cells that canDestroy accepts.
            Vector3 transPos = elimedJellys_transform[i];
            GameObject g = matrix[(int)transPos.x][(int)transPos.y];
            if(canSelfTransform(g))
            {
                //这些元素都有自己的转变
                if(isCanEle(g))
                {
                    ele_can ec = g.GetComponent<ele_can>();
                    // During a combo (comboCount above 1), a can whose bMakeJelly is already set
                    // is left untouched.
                    if(comboCount > 1 && ec.bMakeJelly)
                    {
                        ;
                    }
                    else
                    {
                        // Cans and same-color elements transform only outside post-processing and
                        // before game over.
                        if(!bPostProcessing && !levelsc.bGameOver)
                        {
                            ec.transformCan();
                            if (ec.bMakeJelly)
                            {
                                //这里需要进行变身动画，生成一个罐子果冻.现在生成5个
                                Vector3 startPos = matrixPoss[(int)transPos.x][(int)transPos.y];
                                for (int p = 0; p < 5; p++)
                                {
                                    sCanJellyItem ci = new sCanJellyItem();
                                    // index_data2obj maps the can's type to an index into
                                    // prefab_jellys.
                                    GameObject c = Instantiate(prefab_jellys[index_data2obj[ec.type]]);
                                    c.transform.SetParent(transform);
                                    c.transform.localScale = new Vector3(0.25f, 0.25f, 1.0f);
                                    // Five jellies at scale 0.25 sit on a circle of radius 0.3
                                    // around the cell, at angles 0.4πp: 0, 72, 144, 216 and 288
                                    // degrees. Sin drives x and cos drives y, so p = 0 lands
                                    // straight above at (0, 0.3). Each one is queued in
                                    // canjellylist.
                                    float rad = 0.4f * p * 3.1415926f;
                                    c.transform.localPosition = startPos + new Vector3(Mathf.Sin(rad) * 0.3f, Mathf.Cos(rad) * 0.3f, 0);
                                    ci.obj = c;
                                    canjellylist.Add(ci);
                                }
                            }
                        }
                    }
                }
                else if(isSameColorEle(g))
                {
                    ele_sameColor sc = g.GetComponent<ele_sameColor>();
                    // This is the same combo guard as for cans: a same-color element already in
                    // action is skipped while comboCount is above 1.
                    if(comboCount > 1 && sc.bAction)
                    {
                        ;
                    }
                    else
                    {
                        if(!bPostProcessing && !levelsc.bGameOver )
                        {
                            sc.transformSameColor();
                        }
                    }
                }
            }
            else
            {
                //直接删除的anim以及transform
                if (isChainJelly(g))
                {
                    GameObject e = Instantiate(prefab_eleAnim_chain);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = g.transform.localPosition;
                    audioSc.playele_locker();
                }
                else if(g.name == constStr_ele_ice_middle || g.name == constStr_ele_ice_large)
                {
                    GameObject e = Instantiate(prefab_eleAnim_snow);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = g.transform.localPosition;
                    audioSc.playele_ice();
                }
                else if (g.name == constStr_ele_leaf)
                {
                    GameObject e = Instantiate(prefab_eleAnim_leaf);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = g.transform.localPosition;
                    audioSc.playele_flower(1);
                }
                else if (g.name == constStr_ele_grass)
                {
                    GameObject e = Instantiate(prefab_eleAnim_grass);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = g.transform.localPosition;
                    audioSc.playele_flower(2);
                }
                else if(g.name == constStr_ele_stickSweet2 || g.name == constStr_ele_stickSweet3)
                {
                    GameObject e = Instantiate(prefab_eleAnim_sweetstick);
                    e.transform.SetParent(transform);
                    e.transform.localPosition = g.transform.localPosition;
                    // Stages 2 and 3 share one prefab but play different Animator states and sound
                    // variants.
                    if (g.name == constStr_ele_stickSweet2)
                    {
                        e.GetComponent<Animator>().Play("sweetStickAnim2");
                        audioSc.playele_sweetstick(1);
                    }
                    else if (g.name == constStr_ele_stickSweet3)
                    {
                        e.GetComponent<Animator>().Play("sweetStickAnim3");
                        audioSc.playele_sweetstick(2);
                    }
                }
                // tranformObj runs for every cell in this branch, including names that got no
                // effect.
                tranformObj((int)transPos.x, (int)transPos.y, false);
            }
        }
        //然后是base
        for (int i = 0; i < elimedbase_transform.Count; i++)
        {
            Vector3 transPos = elimedbase_transform[i];
            // Base cells come from baseMatrix. Only baseEle2 and baseEle3 spawn effects, but
            // transformBaseObj runs for every entry.
            GameObject g = baseMatrix[(int)transPos.x][(int)transPos.y];
            if (g.name == constStr_baseEle2)
            {
                GameObject e = Instantiate(prefab_eleAnim_base2);
                e.transform.SetParent(transform);
                e.transform.localPosition = g.transform.localPosition;
                audioSc.playele_base(1);
            }
            else if(g.name == constStr_baseEle3)
            {
                GameObject e = Instantiate(prefab_eleAnim_base3);
                e.transform.SetParent(transform);
                e.transform.localPosition = g.transform.localPosition;
                audioSc.playele_base(2);
            }
            transformBaseObj((int)transPos.x, (int)transPos.y, false);
        }
        //base_multi
        for (int i = 0; i < elimedbase_transform_multi.Count; i++)
        {
            // A multi-part base item sets one mask on its ele_rainbow4 for each listed index; no
            // effect or sound is spawned.
            sMultiTransformItem item = elimedbase_transform_multi[i];
            GameObject b = baseMatrix[(int)item.pos.x][(int)item.pos.y];
            ele_rainbow4 rainbow = b.GetComponent<ele_rainbow4>();
            for (int j = 0; j < item.indexs.Count; j++)
            {
                rainbow.setmask(item.indexs[j]);
            }
        }
        //再上面的transform
        for (int i = 0; i < elimedup_transform.Count; i++)
        {
            Vector3 transPos = elimedup_transform[i];
            // Upper-layer cells get no effect; transformUpObj alone handles them.
            transformUpObj((int)transPos.x, (int)transPos.y, false);
        }
        //处理animlist
        for (int i = 0; i < elimAnimlist.Count; i++)
        {
            // Only line, cross and cracker types spawn an effect; any other type in elimAnimlist
            // is skipped.
            eElimPropType et = elimAnimlist[i].type;
            Vector2 pos = elimAnimlist[i].propPos;
            // propPos is a grid coordinate; it is replaced by that cell's resting position before
            // the effect is placed.
            pos = matrixPoss[(int)pos.x][(int)pos.y];
            if (et == eElimPropType.EP_LINE_HOR)
            {
                GameObject e = Instantiate(prefab_lineAnim_hor);
                e.transform.SetParent(transform);
                e.transform.localPosition = pos;
                audioSc.playJelly_elimEffect_line();
            }
            else if (et == eElimPropType.EP_LINE_VER)
            {
                GameObject e = Instantiate(prefab_lineAnim_ver);
                e.transform.SetParent(transform);
                e.transform.localPosition = pos;
                audioSc.playJelly_elimEffect_line();
            }
            else if (et == eElimPropType.EP_CROSS)
            {
                GameObject e = Instantiate(prefab_crossAnim);
                e.transform.SetParent(transform);
                e.transform.localPosition = pos;
                audioSc.playJelly_elimEffect_cross();
            }
            else if (et == eElimPropType.EP_CRACKER)
            {
                GameObject e = Instantiate(prefab_crackerAnim);
                e.transform.SetParent(transform);
                e.transform.localPosition = pos;
                audioSc.playJelly_elimEffect_bomb();
            }
        }
        //令所有的道具果冻向道具挪动
        eElimPropType highType = eElimPropType.EP_NULL;
        // Every source cell of a merge item is retargeted through setTarget before its jellies
        // start moving in the coroutine.
        for (int i = 0; i < elimpropAddlist.Count; i++)
        {
            List<Vector2> list = elimpropAddlist[i].elimposs;
            for (int j = 0; j < list.Count; j++)
            {
                Vector2 pos = list[j];
                setTarget(matrix[(int)pos.x][(int)pos.y], 1);
            }
            // highType keeps only the strongest type seen, ranked line < cross < cracker. A line
            // sets it only from null, a cross only from null or line, and a cracker always. Both
            // line directions are stored as EP_LINE_HOR. For example, items [LINE_VER, CRACKER,
            // CROSS] give CRACKER.
            switch(elimpropAddlist[i].type)
            {
                case eElimPropType.EP_LINE_HOR:
                case eElimPropType.EP_LINE_VER:
                if(highType == eElimPropType.EP_NULL)
                {
                    highType = eElimPropType.EP_LINE_HOR;
                }
                break;
                case eElimPropType.EP_CROSS:
                if (highType == eElimPropType.EP_NULL || highType == eElimPropType.EP_LINE_HOR)
                {
                    highType = eElimPropType.EP_CROSS;
                }
                break;
                case eElimPropType.EP_CRACKER:
                highType = eElimPropType.EP_CRACKER;
                break;
                case eElimPropType.EP_NORMAL:
                // EP_NORMAL plays its sound once per item, while the other types share a single
                // combine sound after the loop.
                audioSc.playele_piece();
                break;
            }
        }
        // At most one combine sound plays per call; EP_NULL plays none.
        switch (highType)
        {
            case eElimPropType.EP_LINE_HOR:
                audioSc.playJelly_elimCombine_line();
            break;
            case eElimPropType.EP_CROSS:
                audioSc.playJelly_elimCombine_cross();
            break;
            case eElimPropType.EP_CRACKER:
                audioSc.playJelly_elimCombine_bomb();
            break;
        }
        // The coroutine starts even when elimpropAddlist is empty; its first pass then clears
        // bElimAnim and ends before yielding.
        StartCoroutine(anim_elim_propAddDelta());
        // The plain clear sound plays only when no item merges into a prop, so it never plays
        // alongside the combine sounds.
        if(elimlist.Count > 0
            && elimpropAddlist.Count == 0)
        {
            audioSc.playJelly_elim();
        }
    }

    /// <summary>
    /// Each frame, moves every present normal jelly or jelly piece of each merge item toward the
    /// item's prop cell with MagicElim.movetoDest at step 0.5. An item in which no jelly moved this
    /// frame is finalized by anim_elim_propAddDelta_DelAdd and removed. When the list empties,
    /// bElimAnim is cleared.
    /// </summary>
    IEnumerator anim_elim_propAddDelta()
    {
        //若超过40次还是未移动所有的果冻则直接跳出
        int propAddDeltaCount = 0;

        while (true)
        {
            // The counter rises once per pass, so the forced finish below fires on the 41st pass,
            // after 40 yielded frames.
            propAddDeltaCount++;

            {
                int i = 0;
                // i advances only when an item stays; RemoveAt shifts the next item into slot i,
                // so advancing there too would skip it.
                while (i < elimpropAddlist.Count)
                {
                    ElimPropAddItem item = elimpropAddlist[i];
                    Vector3 pos = matrixPoss[(int)item.pos.x][(int)item.pos.y];
                    bool bmove = false;
                    for (int j = 0; j < item.elimposs.Count; j++)
                    {
                        Vector2 p = item.elimposs[j];
                        GameObject g = matrix[(int)p.x][(int)p.y];
                        if (null == g)
                            continue;
                        if(isNormalJelly((int)p.x, (int)p.y) || isJellyPieceEle(g))
                        {
							// A false result counts as this jelly having stopped; bmove records
							// whether any jelly of the item still moved.
							if(!MagicElim.movetoDest(ref g,pos,0.5f))
                            {
								continue;
							}
                            bmove = true;
                        }
                    }
                    // An item whose cells are all empty or of other kinds also finishes on its
                    // first pass.
                    if (!bmove)
                    {
                        anim_elim_propAddDelta_DelAdd(item);
                        elimpropAddlist.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            if (elimpropAddlist.Count == 0)
            {
                bElimAnim = false;
                break;
            }
            // Any items still moving are finalized at once and the list is cleared, so the
            // coroutine cannot run forever.
            if(propAddDeltaCount > 40)
            {
                propAddDeltaCount = 0;
                for (int i = 0; i < elimpropAddlist.Count; i++)
                {
                    ElimPropAddItem item = elimpropAddlist[i];
                    anim_elim_propAddDelta_DelAdd(item);
                }
                elimpropAddlist.Clear();
                bElimAnim = false;
                break;
            }
            // yield return 0 resumes on the next frame.
            yield return 0;
        }
    }
    /// <summary>
    /// Finalizes one merge item. Normal jellies, prop jellies listed in propJellyNames, and jelly
    /// pieces at its source cells are destroyed and nulled. Chained jellies get a chain effect and
    /// go through tranformObj instead of being removed, and other kinds stay. addEliminateCell is
    /// then called with the item.
    /// </summary>
    void anim_elim_propAddDelta_DelAdd(ElimPropAddItem item)
    {
        for (int j = 0; j < item.elimposs.Count; j++)
        {
            Vector2 p = item.elimposs[j];
            GameObject g = matrix[(int)p.x][(int)p.y];
            if (null == g)
                continue;
            if (isNormalJelly((int)p.x, (int)p.y) || propJellyNames.Contains(g.name) || isJellyPieceEle(g))
            {
                Destroy(g);
                // The slot is nulled right away because Unity's Destroy takes effect only at the
                // end of the frame, and the grid must show the cell as empty now.
                matrix[(int)p.x][(int)p.y] = null;
            }
            else if (isChainJelly(g))
            {
                GameObject e = Instantiate(prefab_eleAnim_chain);
                e.transform.SetParent(transform);
                e.transform.localPosition = g.transform.localPosition;
                tranformObj((int)p.x, (int)p.y, false);
            }
        }
        addEliminateCell(item);
    }
    
    /// <summary>
    /// Starts the fall with fallingAnimCallBack as its completion callback.
    /// </summary>
    void startfallingAnim()
    {
        //**20150822 add 将下落过程优化
        StartCoroutine(fallingAnimDelta(new fallingAnimCallBackDele(fallingAnimCallBack)));
    }
    /// <summary>
    /// Runs once every fall path has finished: fixmove first, then a full-board eliminate (type 2).
    /// fillMatrix_Ori_delay is called if anything cleared; otherwise postProcessElim starts.
    /// </summary>
    void fallingAnimCallBack(bool btest = false)
    {
        fixmove();

        bool beliminated = eliminate(2, 0, 0);
        if (beliminated)
        {
            fillMatrix_Ori_delay();
        }
        else
        {
            StartCoroutine(postProcessElim());
        }
    }
    /// <summary>
    /// The completion callbacks for the same-color and lightning falls only set their ppOver flag
    /// and call fixmove; unlike fallingAnimCallBack, they do not re-run eliminate.
    /// </summary>
    void fallingAnimCallBack_postSameColor(bool btest)
    {
        ppOver_samecolor = true;
        fixmove();
    }
    void fallingAnimCallBack_postLightning(bool btest)
    {
        ppOver_lightning = true;
        fixmove();
    }
    //**20151020 add
    bool gameOverLogic()
    {
        // Returns false only while play continues. The first time judgeEnd reports an end,
        // bGameOver is set: 2 leads to gameOverLose, and 1 shows the win tip, plays a sound and
        // schedules gameOverLogicWin. Once bGameOver is set, later calls try winAward, then
        // eliminateLeftProp, and call gameOverWin only if both return false.
        if (!levelsc.bGameOver)
        {
            int judgeResult = levelsc.judgeEnd();
            if (judgeResult == 0)
            {
                return false;
            }
            // bGameOver is set before the result is tested, so any nonzero result ends the game; a
            // value other than 1 or 2 then returns false.
            levelsc.bGameOver = true;
            if (judgeResult == 2)
            {
                //游戏结束
                levelsc.gameOverLose();
                return true;
            }
            if (judgeResult == 1)
            {
                //**20151022 增加胜利提示的动画
                Instantiate(prefab_WintipAnim);
                //增加声音
                audioSc.playgame_great();

                //gameOverLogicWin 会在2S之后调用
                Invoke("gameOverLogicWin", 2.0f);
                return true;
            }
            return false;
        }
        else
        {
            // This branch tries winAward before eliminateLeftProp, the reverse of
            // gameOverLogicWin, and returns true whichever step ran.
            if (!winAward())
            {
                if( !eliminateLeftProp())
                {
                    levelsc.gameOverWin();
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Called by name through Invoke two seconds after a win. It tries eliminateLeftProp, then
    /// winAward, and calls gameOverWin only when both return false.
    /// </summary>
    void gameOverLogicWin()
    {
        if (!eliminateLeftProp())
        {
            if (!winAward())
            {
                levelsc.gameOverWin();
            }
        }
    }

    /// <summary>
    /// The default on btest lets fallingAnimDelta end with a bare callback() call.
    /// </summary>
    public delegate void fallingAnimCallBackDele(bool btest = false);
    /// <summary>
    /// Moves each jelly in fallpathlist one step per frame through the grid cells in its path;
    /// oriPos is its final cell, so matrix already holds the jelly there while it is still drawn
    /// higher up. When a step would reach the next cell, the jelly snaps onto it and that cell is
    /// popped. When the path is empty and oriPos is reached, the jelly gets falldown, the falling
    /// sound plays and the item is removed. The callback runs once, after the list empties.
    /// </summary>
    IEnumerator fallingAnimDelta(fallingAnimCallBackDele callback)
    {
        float curfallingspeed = 0.0f;
        while (true)
        {
            // The step is scaled to the frame time relative to 60 fps. At 30 fps (deltaTime about
            // 0.0333), the step becomes twice fallingspeed.
            curfallingspeed = fallingspeed * (Time.deltaTime / 0.016666668f);
            int i = 0;
            while (i < fallpathlist.Count)
            {
                sFallingpath item = fallpathlist[i];
                GameObject jelly = matrix[(int)item.oriPos.x][(int)item.oriPos.y];
                Vector2 dest = Vector2.zero;
                if (item.path.Count == 0)
                {
                    dest = item.oriPos;
                }
                else
                {
                    dest = item.path[0];
                }
                dest = matrixPoss[(int)dest.x][(int)dest.y];
                // Arrival is judged on y alone; x is snapped to dest along with y.
                if (Mathf.Abs(
                        jelly.transform.localPosition.y - dest.y
                    ) < curfallingspeed)
                {
                    //这里增加果冻上下弹动作
                    jelly.transform.localPosition = dest;
                    if (item.path.Count > 0)
                    {
                        item.path.RemoveAt(0);

                        // This jelly is done for the frame; it heads for the new path[0] on the
                        // next frame.
                        i++;
                    }
                    else
                    {
                        //在这个地方增加果冻下滑后的颤动
                        jellyAnim curJellyAnim = jelly.GetComponentInChildren<jellyAnim>();
                        if (null != curJellyAnim)
                        {
                            curJellyAnim.falldown();
                        }
                        //增加下落结束的声音
                        audioSc.playJelly_falling();
                        // There is no i++ after RemoveAt, so the next item, now at index i, still
                        // moves this frame.
                        fallpathlist.RemoveAt(i);
                    }
                }
                else
                {
                    //有可能还在X方向上也要有移动
                    Vector3 cur = jelly.transform.localPosition;
                    // x moves at most one step per frame and snaps when it is within one step; a
                    // gap of 0.01 or less is left alone. With step 0.1, a delta of -0.25 moves x
                    // by -0.1, and a delta of 0.05 sets x to dest.x.
                    float delta = dest.x - cur.x;
                    if (Mathf.Abs(delta) > 0.01f)
                    {
                        if (delta < -curfallingspeed)
                        {
                            cur.x -= curfallingspeed;
                        }
                        else if (delta >= curfallingspeed)
                        {
                            cur.x += curfallingspeed;
                        }
                        else
                        {
                            cur.x = dest.x;
                        }
                    }
                    // A full y step cannot overshoot here, because gaps smaller than one step were
                    // handled by the snap branch above.
                    if (dest.y - cur.y > 0)
                    {
                        cur.y += curfallingspeed;
                    }
                    else
                    {
                        cur.y -= curfallingspeed;
                    }
                    jelly.transform.localPosition = cur;
                    i++;
                }
            }
            if (fallpathlist.Count == 0)
            {
                break;
            }
            yield return 0;
        }
        callback();
    }
    #region can anim
    /// <summary>
    /// Gives each can item a fixed per-frame step of length 0.5, pointing from the grid jelly at
    /// the item's pos to that cell's resting position, then starts anim_can_delta.
    /// </summary>
    void anim_can()
    {
        //需要把 斜对角果冻处理安放正确的位置
        //处理果冻的移动值
        for (int i = 0; i < canjellylist.Count; i++)
        {
            Vector2 pos = canjellylist[i].pos;
            Vector3 sp = matrix[(int)pos.x][(int)pos.y].transform.localPosition;
            Vector3 ep = matrixPoss[(int)pos.x][(int)pos.y];
            Vector2 delta = ep - sp;
            delta.Normalize();
            delta *= 0.5f;
            canjellylist[i].moveDelta = delta;
        }
        StartCoroutine(anim_can_delta());
    }

    /// <summary>
    /// Moves each can item's grid jelly by its step every frame. Once the jelly is within one step,
    /// it snaps onto the cell and the item's small jelly is destroyed. When all items are done,
    /// ppOver_Can is set and fixmove is called; if items remain after 500 frames, the loop ends
    /// without doing either.
    /// </summary>
    IEnumerator anim_can_delta()
    {
        int frameCount = 0;
        while (frameCount < 500)
        {
            frameCount++;
            int i = 0;
            while (i < canjellylist.Count)
            {
                Vector2 pos = canjellylist[i].pos;
                // The grid jelly at pos is what moves; obj is the small jelly spawned by
                // anim_elim, which is removed on arrival.
                GameObject g = matrix[(int)pos.x][(int)pos.y];
                Vector3 curPos = g.transform.localPosition;
                Vector3 destPos = matrixPoss[(int)pos.x][(int)pos.y];
                Vector2 delta = canjellylist[i].moveDelta;
                // Snapping when closer than one step prevents overshoot: with step 0.5 and 0.3
                // left, the jelly lands exactly on destPos.
                if (Vector2.Distance(curPos, destPos) < Mathf.Abs(delta.magnitude))
                {
                    g.transform.localPosition = destPos;
                    //此时还需要删除小的果冻，因为其对应的位置上已经有一个大的果冻
                    Destroy(canjellylist[i].obj);
                    canjellylist.RemoveAt(i);
                }
                else
                {
                    curPos = curPos + (Vector3)delta;
                    g.transform.localPosition = curPos;
                    i++;
                }
            }
            if (canjellylist.Count > 0)
            {
                yield return 0;
            }
            else
            {
                ppOver_Can = true;
                fixmove();
                break;
            }
        }
    }
    #endregion can anim

    #region elemost samecolor anim
    /// <summary>
    /// Works like anim_can, but here the obj itself moves, with step 0.2, toward pos, which is
    /// already a local position. Each obj is destroyed when it arrives.
    /// </summary>
    void anim_ele_samecolor()
    {
        for (int i = 0; i < samecolorJellylist.Count; i++)
        {
            Vector2 dest = samecolorJellylist[i].pos;
            Vector3 src = samecolorJellylist[i].obj.transform.localPosition;
            Vector2 delta = dest - (Vector2)src;
            delta.Normalize();
            delta *= 0.2f;
            samecolorJellylist[i].moveDelta = delta;
        }
        StartCoroutine(anim_ele_samecolor_delta());
    }
    IEnumerator anim_ele_samecolor_delta()
    {
        int frameCount = 0;
        while (frameCount < 500)
        {
            frameCount++;
            int i = 0;
            while (i < samecolorJellylist.Count)
            {
                Vector3 curPos = samecolorJellylist[i].obj.transform.localPosition;
                Vector2 destPos = samecolorJellylist[i].pos;
                Vector2 delta = samecolorJellylist[i].moveDelta;
                if (Vector2.Distance(curPos, destPos) < Mathf.Abs(delta.magnitude))
                {
                    samecolorJellylist[i].obj.transform.localPosition = destPos;
                    Destroy(samecolorJellylist[i].obj);
                    samecolorJellylist.RemoveAt(i);
                }
                else
                {
                    curPos = curPos + (Vector3)delta;
                    samecolorJellylist[i].obj.transform.localPosition = curPos;
                    i++;
                }
            }
            if (samecolorJellylist.Count > 0)
            {
                yield return 0;
            }
            else
            {
                // Once every same-color jelly is gone, fillMatrix_up_cal runs and a fall starts
                // with fallingAnimCallBack_postSameColor as its callback.
                fillMatrix_up_cal();
                StartCoroutine(fallingAnimDelta(new fallingAnimCallBackDele(fallingAnimCallBack_postSameColor)));
                break;
            }
        }
    }
    #endregion elemost anim

    void anim_ele_lightning()
    {
        // Invoke looks the method up by name, so the string must match anim_ele_lightning_imp
        // exactly; the refill and fall start after 0.5 s.
        Invoke("anim_ele_lightning_imp", 0.5f);
        
    }
    void anim_ele_lightning_imp()
    {
        fillMatrix_up_cal();
        StartCoroutine(fallingAnimDelta(new fallingAnimCallBackDele(fallingAnimCallBack_postLightning)));
    }
    //propanim
    #region propanim
    void propAnim_swapJelly(Vector2 PosA, Vector2 PosB)
    {
        //对两个果冻进行移动
        deltaCount = 50;
        // The positions are kept in fields because propAnim_swapJellyDelta, re-invoked by name
        // with no arguments, reads them on every tick.
        swapJellyPosA = PosA;
        swapJellyPosB = PosB;
        // If either cell is empty, nothing moves, and event_prop_swap and swapTouchOver are not
        // called.
        if(null == matrix[(int)PosA.x][(int)PosA.y]
            || null == matrix[(int)PosB.x][(int)PosB.y])
        {
            return;
        }
        // Lerping by 1/50 and then subtracting the start gives one fiftieth of the remaining
        // distance; a gap of 1.0 in x gives a step of 0.02 per tick.
        swapJellydeltaA = Vector2.Lerp(
            matrix[(int)PosA.x][(int)PosA.y].transform.localPosition,
            matrixPoss[(int)PosA.x][(int)PosA.y],
            1.0f/deltaCount
            );
        swapJellydeltaA -= (Vector2)matrix[(int)PosA.x][(int)PosA.y].transform.localPosition;
        swapJellydeltaB = Vector2.Lerp(
            matrix[(int)PosB.x][(int)PosB.y].transform.localPosition,
            matrixPoss[(int)PosB.x][(int)PosB.y],
            1.0f / deltaCount
            );
        swapJellydeltaB -= (Vector2)matrix[(int)PosB.x][(int)PosB.y].transform.localPosition;
        propAnim_swapJellyDelta();
    }
    /// <summary>
    /// Each tick adds the stored steps to both jellies and decrements deltaCount. At zero, both
    /// jellies snap to their resting positions, event_prop_swap fires and swapTouchOver runs.
    /// Otherwise the method schedules itself again after 0.01 s, so the 50 ticks take at least 0.5
    /// s.
    /// </summary>
    void propAnim_swapJellyDelta()
    {
        Vector2 ca = matrix[(int)swapJellyPosA.x][(int)swapJellyPosA.y].transform.localPosition;
        Vector2 cb = matrix[(int)swapJellyPosB.x][(int)swapJellyPosB.y].transform.localPosition;

        ca += swapJellydeltaA;
        cb += swapJellydeltaB;

        matrix[(int)swapJellyPosA.x][(int)swapJellyPosA.y].transform.localPosition = ca;
        matrix[(int)swapJellyPosB.x][(int)swapJellyPosB.y].transform.localPosition = cb;

        deltaCount--;
        if (deltaCount <= 0)
        {
            // The final snap removes any float drift left by the 50 additions.
            matrix[(int)swapJellyPosA.x][(int)swapJellyPosA.y].transform.localPosition 
                = matrixPoss[(int)swapJellyPosA.x][(int)swapJellyPosA.y];
            matrix[(int)swapJellyPosB.x][(int)swapJellyPosB.y].transform.localPosition
                = matrixPoss[(int)swapJellyPosB.x][(int)swapJellyPosB.y];
            levelsc.event_prop_swap();
            swapTouchOver();
        }
        else
        {
            Invoke("propAnim_swapJellyDelta", 0.01f);
        }
    }
    #endregion propanim
    //----------Eliminate-------------------
    public bool eliminate(int type, int rowindex, int colindex)
    {
        // Rebuilds every clear list from scratch. Type 0 runs calRowElim, type 1 calColElim and
        // type 2 calMatrixElim on the given cell; any other type skips that step but still runs
        // the prop, element, base and up passes. If something clears, comboCount rises, the score
        // is computed, doEliminate fills the result lists that anim_elim then reads, and true is
        // returned.
        clearElimList();
        if ( type == 0)
        {
            calRowElim(rowindex, colindex);
        }
        else if (type == 1)
        {
            calColElim(rowindex, colindex);
        }
        else if(type == 2)
        {
            calMatrixElim();
        }
        calPropElim();
        calEleElim();
        calBaseElim();
        //---add 引入uppos
        calUpElim();
        
        // Only elimlist and elimpropAddlist decide whether a clear happens; entries in the prop,
        // element, base or up lists alone return false without calling doEliminate.
        if (elimlist.Count > 0 || elimpropAddlist.Count > 0)
        {
            comboCount++;
            calScore();
            doEliminate();
            anim_elim();
            levelsc.event_elimcube();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Clears the six result lists, then sends each pending list through its eliminate method,
    /// which puts every cell into a destroy or a transform list. Prop items are also copied to
    /// elimAnimlist so that anim_elim can place their effects.
    /// </summary>
    void doEliminate()
    {
        elimedJellys_destroy.Clear();
        elimedJellys_transform.Clear();
        elimedbase_transform.Clear();
        elimedbase_transform_multi.Clear();
        elimedup_transform.Clear();
        elimAnimlist.Clear();

        for (int i = 0; i < elimlist.Count; i++)
        {
            ElimItem item = elimlist[i];
            for (int j = 0; j < item.poss.Count; j++)
            {
                Vector2 pos = item.poss[j];
                eliminateCell(pos);
            }
        }
        for (int i = 0; i < elimproplist.Count; i++)
        {
            ElimPropItem item = elimproplist[i];
            elimAnimlist.Add(item);
            for(int j = 0; j < item.poss.Count; j++)
            {
                eliminateCell(item.poss[j]);
            }
        }
        for (int i = 0; i < elimelelist.Count; i++)
        {
            eliminateCell(elimelelist[i].pos);
        }
        for (int i = 0; i < elimbaselist.Count; i++)
        {
            eliminateBaseCell(elimbaselist[i]);
        }
        for (int i = 0; i < elimbaselist_multi.Count; i++)
        {
            eliminateBaseCell_multi(elimbaselist_multi[i]);
        }
        for (int i = 0; i < elimuplist.Count; i++)
        {
            eliminateUpCell(elimuplist[i]);
        }
    }

    /// <summary>
    /// Out-of-range positions are ignored. Otherwise the cell is marked with setTarget and then
    /// either moved into elimedJellys_destroy and nulled in matrix at once, or queued by position
    /// in elimedJellys_transform when canDestroy refuses it.
    /// </summary>
    public void eliminateCell(Vector3 pos)
    {
        // x is checked against num_row and y against num_col, matching matrix[row][col]; with 9
        // rows, x = 9 or x = -1 returns at once.
        if(
            pos.x < 0 || pos.y < 0
            || pos.x >= num_row || pos.y >= num_col)
        {
            return;
        }
        setTarget(matrix[(int)pos.x][(int)pos.y],1);
        if (canDestroy((int)pos.x,(int)pos.y))
        {
            elimedJellys_destroy.Add(matrix[(int)pos.x][(int)pos.y]);
            matrix[(int)pos.x][(int)pos.y] = null;
        }
        else
        {
            elimedJellys_transform.Add(pos);
        }
    }
    /// <summary>
    /// Base-layer version with no bounds check, so pos must lie inside baseMatrix. Destroyed base
    /// objects go into the same elimedJellys_destroy list as grid jellies.
    /// </summary>
    public void eliminateBaseCell(Vector3 pos)
    {
        GameObject bg = baseMatrix[(int)pos.x][(int)pos.y];
        setTarget(bg,1);
        if (canDestroy(bg))
        {
            elimedJellys_destroy.Add(bg);
            baseMatrix[(int)pos.x][(int)pos.y] = null;
        }
        else
        {
            elimedbase_transform.Add(pos);
        }
    }
}
