/*
 * Fills emptied cells of the cube grid and slides its rows and columns in response to pointer
 * drags. The fill routines search toward higher rows from an empty cell for an element to pull
 * down or, past the highest usable row, create one above the grid. They record each route in
 * fallpathlist, joining routes when one element moves twice. A drag locks a row or column after a
 * small threshold, translates the run of movable elements, and rotates matrix entries by one cell
 * whenever the drag passes half a cell, leaving passed cells fixed. Grid coordinates travel in
 * Vector2 as x = row and y = column.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class cube : MonoBehaviour {

    /// <summary>
    /// Diagonal fallback search for the empty cell (row, col). It starts index rows higher and
    /// index columns to the left (dir 0) or right (any other dir), then climbs that column. It
    /// returns 0 after pulling in or creating an element, 1 when this offset found nothing so the
    /// caller tries the next one, and 2 when the diagonal cell is blocked.
    /// </summary>
    int fillMatrix_fallfill_second(int dir, int row, int col, int index, int endrow, ref sFallingpath pitem)
    {
        int findrow = row + index;
        int findcol = 0;

        if(0 == dir)
            findcol = col - index;
        else
            findcol = col + index;

        // An offset that lands above the searched rows cannot be tested; e.g. row 5, index 3 and
        // endrow 7 give findrow 8 and return 1.
        if (findrow > endrow)
            return 1;

        // Returning 2 instead of 1 makes the caller's loop stop scanning further offsets in this
        // direction.
        if (isBlock(1, findrow, findcol)
            || isBlockEle(1, findrow, findcol))
        {
            return 2;
        }
        


        // The route is built in a fresh object with only oriPos copied; pitem's own path is not
        // read.
        sFallingpath tmpitem = new sFallingpath();

        tmpitem.oriPos = pitem.oriPos;

        // Cells are inserted at the front while climbing, so path[0] ends up nearest the source
        // and the last entry nearest the target.
        tmpitem.path.Insert(0, new Vector2(findrow, findcol));



        while(findrow <= endrow + 1)
        {

            // Climbing past endrow means no existing element was reached, so a new element is made
            // for (row, col) and placed above the grid.
            if(findrow >= endrow + 1)
            {
                fillMatrix_makeEle(row, col);

                Vector3 mpos = matrixPoss[endrow][findcol];
                // colmakenumbers counts elements already created for this column, so each new one
                // stacks a cell higher: a count of 0 puts it one space_height above row endrow,
                // the next one two.
                mpos.y += space_height * (colmakenumbers[findcol] + 1);
                colmakenumbers[findcol]++;
                matrix[row][col].transform.localPosition = mpos;

                // The spawn point (endrow + 1, findcol) is recorded as this route's source.
                insertfallpath(tmpitem, new Vector2(findrow, findcol));

                return 0;

            }


            // Empty and passed cells are travelled through and become part of the route.
            if (matrix[findrow][findcol] == null
                || isPassed(1, findrow, findcol)
                || isPassedEle(findrow, findcol))
            {

                //空格子
                Vector2 pathadd = new Vector2(findrow, findcol);

                tmpitem.path.Insert(0, pathadd);

                findrow++;

                continue;

            }
            else
            {

                // A blocking element here ends this diagonal with 1, so the caller moves on to the
                // next offset.
                if(isBlock(1, findrow, findcol)
                   || isBlockEle(1, findrow, findcol))
                {
                    tmpitem.path.Clear();
                    return 1;
                }

                // Only the matrix entries change here; the element's transform is left where it is
                // and the route describes the cells it must travel.
                matrix[row][col] = matrix[findrow][findcol];
                matrix[findrow][findcol] = null;

                insertfallpath(tmpitem, new Vector2(findrow, findcol));

                return 0;

            }



        }

        return 1;

    }

    /// <summary>
    /// Adds a route to fallpathlist. If an earlier route already ends at insertPos (its oriPos),
    /// the element now leaving insertPos is the one that route delivered there, so the routes are
    /// joined instead. Only the first matching entry is merged.
    /// </summary>
    void insertfallpath(sFallingpath pathitem, Vector2 insertPos)
    {
        bool bCombined = false;

        for (int i = 0; i < fallpathlist.Count; ++i)
        {
            if (fallpathlist[i].oriPos == insertPos)
            {

                // The joined route keeps its original source, gains insertPos, then the new cells,
                // and now ends at the new target. The order holds because the new path also starts
                // next to insertPos.
                fallpathlist[i].oriPos = pathitem.oriPos;
                fallpathlist[i].path.Add(insertPos);
                fallpathlist[i].path.AddRange(pathitem.path);

                bCombined = true;

                break;
            }
        }

        if(!bCombined)
        {
            fallpathlist.Add(pathitem);
        }
    }

    void fillMatrix_fallfill_findnext()
    {

    }

    void fillMatrix_down()
    {

    }

    /// <summary>
    /// Fills the empty cell (row, col) by climbing its column, detouring sideways around blocks,
    /// through fillMatrix_fallfill_BacktrackingItem. When that fails and bSecond is set, diagonal
    /// sources are tried with fillMatrix_fallfill_second. Left offsets from 1 up to col go first,
    /// and right offsets are tried only if the left side produced no element.
    /// </summary>
    void fillMatrix_fallfill_Backtracking(int row, int col, bool bSecond = false)
    {
        Vector2 orivec = new Vector2(row, col);


        // endUpRow becomes the highest row at or above row that is neither a block nor passed; if
        // every such cell is skipped it stays at the top row. E.g. with 9 rows, rows 8 and 7
        // blocked and row 6 free, it is 6.
        int endUpRow = num_row - 1;

        for (int i = num_row - 1; i >= row; i--)
        {
            if (isBlock(1, i, col)
                || isPassed(1, i, col) || isPassedEle(i, col))
                continue;

            endUpRow = i;
            break;
        }


        sFallingpath pathitem = new sFallingpath();
        pathitem.oriPos = orivec;


        // The search begins one row above the empty cell.
        int findrow = row + 1;
        int findcol = col;
        int n_fallrow = 0;
        int n_fallcol = 0;
        if (fillMatrix_fallfill_BacktrackingItem(findrow, findcol, endUpRow, ref pathitem, ref n_fallrow, ref n_fallcol))
        {
            // A result row beyond endUpRow means the search left the grid top, so a new element is
            // created instead of moved.
            if(n_fallrow >= endUpRow + 1)
            {
                fillMatrix_makeEle(row, col);

                // The new element is raised one space_height per element already created in column
                // n_fallcol, so successive spawns in a column do not overlap.
                Vector3 mpos = matrixPoss[endUpRow][n_fallcol];
                mpos.y += space_height * (colmakenumbers[n_fallcol] + 1);
                colmakenumbers[n_fallcol]++;
                matrix[row][col].transform.localPosition = mpos;

                insertfallpath(pathitem, new Vector2(n_fallrow, n_fallcol));
            }
            else
            {
                // The found element is taken into (row, col) and its old cell becomes null, which
                // the searches treat as an empty cell to pass through.
                matrix[row][col] = matrix[n_fallrow][n_fallcol];
                matrix[n_fallrow][n_fallcol] = null;

                insertfallpath(pathitem, new Vector2(n_fallrow, n_fallcol));



            }


            return;
        }



        if (bSecond)
        {
            // nResult starts at 1 so that with col 0, where the left loop never runs, the
            // right-hand scan still happens.
            int nResult = 1;
            pathitem.path.Clear();


            for (int i = 1; i <= col; ++i)
            {
                nResult = fillMatrix_fallfill_second(0, row, col, i, endUpRow, ref pathitem);

                // 0:成功 1:失敗 >1:傳遞

                if(nResult != 1)
                    break;

            }




            // Any left result other than 0 (1 after running out of offsets, 2 from a blocked
            // diagonal) falls through to the right side, whose offsets stop at the last column.
            if (nResult != 0)
            {

                pathitem.path.Clear();


                for (int i = 1; i < num_col - col; ++i)
                {
                    nResult = fillMatrix_fallfill_second(1,row, col, i, endUpRow, ref pathitem);

                    // 0:成功 1:失敗 >1:傳遞

                    if (nResult != 1)
                        break;
                }


            }

        }



    }


    /// <summary>
    /// 回找填充路線
    /// </summary>
    /// <param name="fallrow"></param>
    /// <param name="fallcol"></param>
    /// <param name="endrow"></param>
    /// <param name="pathitem"></param>
    /// <param name="findcol"></param>
    /// <returns>true可填充 false不可填充</returns>
    bool fillMatrix_fallfill_BacktrackingItem(int fallrow, int fallcol, int endrow, ref sFallingpath pathitem, ref int findrow, ref int findcol)
    {
        // 越界


        if (fallcol < 0 || fallcol >= num_col)
            return false;


        // Each pass looks at (fallrow, fallcol) and climbs while the cell is empty or passed. The
        // first non-blocking element, or a row past endrow, ends the search with findrow and
        // findcol set. A block starts one-column detours left and right from the same row,
        // resolved by recursion.
        while (true)
        {

            // A row past endrow is the spawn point above the grid; callers recognise it by findrow
            // being endrow + 1.
            if (fallrow >= endrow + 1)
            {
                findrow = fallrow;
                findcol = fallcol;

                return true;
            }

            // 找到可填充位

            if (matrix[fallrow][fallcol] == null)
            {

                pathitem.path.Insert(0, new Vector2(fallrow, fallcol));

                fallrow++;

                continue;
            }



            //找到空位

            if (isPassed(1, fallrow, fallcol) || isPassedEle(fallrow, fallcol))
            {

                //空格子
                pathitem.path.Insert(0, new Vector2(fallrow, fallcol));

                fallrow++;

                continue;
            }


            // An occupied cell that is not a block is the source. It is not added to the path
            // because callers pass its position to insertfallpath separately.
            if(!isBlock(1, fallrow, fallcol)
               && !isBlockEle(1, fallrow, fallcol))
            {

                findrow = fallrow;
                findcol = fallcol;


                return true;
            }

            //找到有實體方塊


            bool nobackLeft = true;
            bool nobackRight = true;

            // A neighbour is tried only when it is inside the grid and not a block; whether it is
            // empty is left to the recursive call.
            int findcol_left = fallcol - 1;
            int findcol_right = fallcol + 1;

            if (findcol_left >= 0
                && !isBlock(1, fallrow, findcol_left)
                && !isBlockEle(1, fallrow, findcol_left))
            {
                nobackLeft = false;
            }


            if (findcol_right < num_col
                && !isBlock(1, fallrow, findcol_right)
                && !isBlockEle(1, fallrow, findcol_right))
            {
                nobackRight = false;
            }

            // 左右都不能填充

            if (nobackLeft && nobackRight)
            {

                return false;
            }


            // Each side builds its detour in its own route object, so a side that fails leaves
            // pathitem unchanged.
            sFallingpath pathitemLeft = new sFallingpath();
            int findrowLeft = 0;
            int findcolLeft = 0;
            int pathLeftCount = 0;

            sFallingpath pathitemRight = new sFallingpath();
            int findrowRight = 0;
            int findcolRight = 0;
            int pathRightCount = 0;


            // 找路線

            if (!nobackLeft)
            {
                // 有路左 找 左格子 的路線
                if (fillMatrix_fallfill_BacktrackingItem(fallrow, fallcol - 1, endrow, ref pathitemLeft, ref findrowLeft, ref findcolLeft))
                {
                    pathLeftCount = pathitemLeft.path.Count;
                }
                else
                {
                    nobackLeft = true;
                }
            }

            if (!nobackRight)
            {
                // 有路右 找 右格子 的路線
                if (fillMatrix_fallfill_BacktrackingItem(fallrow, fallcol + 1, endrow, ref pathitemRight, ref findrowRight, ref findcolRight))
                {
                    pathRightCount = pathitemRight.path.Count;
                }
                else
                {
                    nobackRight = true;
                }
            }



            // 左右都不能復蓋
            if (nobackLeft && nobackRight)
            {

                return false;
            }
            else if (!nobackLeft && nobackRight)
            {
                findrow = findrowLeft;
                findcol = findcolLeft;

                // The detour's cells lie nearer the source than anything already collected, so
                // they go in front of the existing path.
                pathitem.path.InsertRange(0, pathitemLeft.path);
                return true;
            }
            else if (nobackLeft && !nobackRight)
            {
                findrow = findrowRight;
                findcol = findcolRight;

                pathitem.path.InsertRange(0, pathitemRight.path);
                return true;
            }
            else
            {

                // With both detours possible the shorter wins and a tie goes left: 3 against 3
                // picks left, while 4 against 2 picks right.
                if (pathLeftCount <= pathRightCount)
                {
                    findrow = findrowLeft;
                    findcol = findcolLeft;

                    pathitem.path.InsertRange(0, pathitemLeft.path);
                    return true;
                }
                else
                {

                    findrow = findrowRight;
                    findcol = findcolRight;

                    pathitem.path.InsertRange(0, pathitemRight.path);
                    return true;
                }

            }
        }

    }



    /// <summary>
    /// Fills the empty cell (row, col) with fillMatrix_fallfill_DepthItem, which can end at an
    /// existing element or at a spawn cell listed in levelsc.fallPosition. Occupied cells are left
    /// alone. Routes from here are appended to fallpathlist directly, without the merging done by
    /// insertfallpath.
    /// </summary>
    void fillMatrix_fallfill_Depth(int row, int col)
    {

        if (matrix[row][col] != null)
            return;


        sFallingpath pathitem = new sFallingpath();

        Vector2 orivec = new Vector2(row, col);

        pathitem.oriPos = orivec;

        int fallPosIndex = -1;

        if (fillMatrix_fallfill_DepthItem(row, col, row, col, ref pathitem, ref fallPosIndex))
        {



            // A non-negative index means the search ended on a spawn cell, so a new element is
            // created there.
            if (fallPosIndex >= 0)
            {
                fillMatrix_makeEle(row, col);

                // The spawn cell's grid position is raised one space_height per element already
                // created, counted per spawn slot because colmakenumbers is indexed with
                // fallPosIndex.
                Vector2 inPos = levelsc.fallPosition[fallPosIndex];
                Vector3 mpos = matrixPoss[(int)inPos.x][(int)inPos.y];
                mpos.y += space_height * (colmakenumbers[fallPosIndex] + 1);

                colmakenumbers[fallPosIndex]++;


                matrix[row][col].transform.localPosition = mpos;


                fallpathlist.Add(pathitem);

            }
            else
            {


                // path[0] is the source element's cell. It is removed so the route runs from the
                // cell next to the source down to (row, col), which DepthItem also inserted.
                Vector2 inPos = pathitem.path[0];

                pathitem.path.RemoveAt(0);

                int nextRow = (int)inPos.x;
                int nextCol = (int)inPos.y;

                {
                    matrix[row][col] = matrix[nextRow][nextCol];
                    matrix[nextRow][nextCol] = null;

                    fallpathlist.Add(pathitem);
                }


            }


        }


    }

    /// <summary>
    /// 填補固定格子模式 依深度優先遍歷
    /// </summary>
    /// <returns></returns>
    bool fillMatrix_fallfill_DepthItem(int row, int col, int orirow, int oricol, ref sFallingpath pathitem, ref int fallPosIndex)
    {
        // Recursive search toward higher rows: straight up first, then the two upper diagonals,
        // keeping the shorter successful route. The origin cell skips the block and source tests
        // because it is the empty target. A false return leaves the path as it was on entry, since
        // the one cell this call inserts is removed before failing.
        Vector2 newPosVec = new Vector2(row, col);

        if (row < 0 || row >= num_row || col < 0 || col >= num_col)
        {

            return false;
        }

        if (!(row == orirow && col == oricol))
        {

            if (isBlock(row, col) || isBlockEle(row, col))
            {

                return false;
            }

            // A source is an occupied cell that is not passed or falling; fallPosIndex -1 marks it
            // as an existing element rather than a spawn.
            if (isFallFill_NoBlock(row, col))
            {

                pathitem.path.Insert(0, new Vector2(row, col));

                fallPosIndex = -1;

                return true;

            }

        }

        // Spawn cells are tested after sources, so a usable occupied cell in fallPosition counts
        // as a source. The origin itself may be a spawn cell.
        if (levelsc.fallPosition.Contains(newPosVec))
        {

            pathitem.path.Insert(0, newPosVec);

            fallPosIndex = levelsc.fallPosition.IndexOf(newPosVec);

            return true;
        }

        // The current cell goes to the front before recursing, so the cells found further up land
        // in front of it.
        pathitem.path.Insert(0, new Vector2(row, col));


        // Straight up is taken whenever it succeeds, even when a diagonal route would be shorter.
        if (fillMatrix_fallfill_DepthItem(row + 1, col, orirow, oricol, ref pathitem, ref fallPosIndex))
            return true;


        // The right diagonal works on a copy taken before the left one runs, so both diagonal
        // routes survive for comparison.
        sFallingpath pathitemRight = new sFallingpath();
        pathitemRight.oriPos = pathitem.oriPos;
        // The right diagonal starts from a copy of the route as it is now, before the left call
        // can extend it.
        pathitemRight.path.AddRange(pathitem.path);

        bool bDownLeft = fillMatrix_fallfill_DepthItem(row + 1, col - 1, orirow, oricol, ref pathitem, ref fallPosIndex);


        int fallPosIndexRight = -1;

        bool bDownRight = fillMatrix_fallfill_DepthItem(row + 1, col + 1, orirow, oricol, ref pathitemRight, ref fallPosIndexRight);



        // Both diagonals worked. The left route is kept only when strictly shorter, so equal
        // lengths pick the right one (4 against 4 chooses right). Assigning pathitemRight replaces
        // the caller's object through the ref parameter.
        if (bDownLeft && bDownRight)
        {
            if (pathitem.path.Count < pathitemRight.path.Count)
                return true;
            else
            {
                pathitem = pathitemRight;
                fallPosIndex = fallPosIndexRight;

                return true;
            }
        }
        else if (bDownLeft)
        {
            return true;
        }
        else if (bDownRight)
        {
            pathitem = pathitemRight;
            fallPosIndex = fallPosIndexRight;

            return true;
        }
        else
        {
            // Removing the current cell restores the route for the caller, which may then try
            // another direction.
            pathitem.path.RemoveAt(0);
            return false;
        }



    }

    /// <summary>
    /// True only for an occupied cell that is not passed, not passed-ele and not falling: the cells
    /// the depth search may take an element from.
    /// </summary>
    bool isFallFill_NoBlock(int row, int col)
    {
        if (matrix[row][col] == null)
            return false;


        if (isPassed(row, col))
            return false;

        if (isPassedEle(row, col))
            return false;

        if (isFallingEle(row, col))
            return false;

        return true;
    }

    #region move

    /// <summary>
    /// Always allows the move; type and index are not examined.
    /// </summary>
    public bool canMove(int type, int index)
    {

        return true;

    }

    /// <summary>
    /// One drag step. movetype 0 slides the row of (index_row, index_col) horizontally, and any
    /// other value slides its column vertically. The grabbed cell must not be a block, a passed
    /// cell or a falling element for that axis. Returns true only when the matrix was shifted.
    /// </summary>
    public bool move(int movetype, int index_row, int index_col, float movedelta)
    {
        if (movetype == 0)
        {
            

            if (isBlock(0, index_row, index_col)
                || isBlockEle(0, index_row, index_col)
                || isPassed(0, index_row, index_col)
                || isFallingEle(index_row, index_col))
            {
                return false;
            }

            return moveRow(index_row, index_col, movedelta);

        }
        else
        {

            if (isBlock(1, index_row, index_col)
                || isBlockEle(1, index_row, index_col)
                || isPassed(1, index_row, index_col)
                || isFallingEle(index_row, index_col))
            {
                return false;
            }

            return moveCol(index_row, index_col, movedelta);
        }



    }


    bool moveRow(int rowindex, int colindex, float movedelta)
    {
        // starti..endi becomes the contiguous run around colindex, stopping before any block,
        // falling element or empty cell on either side and defaulting to the row ends.
        int starti = 0;
        int endi = num_col - 1;

        for (int i = colindex; i >= 0; i--)
        {
            if (isBlock(0, rowindex, i) || isBlockEle(0, rowindex, i) || isFallingEle(rowindex, i)
                || null == matrix[rowindex][i])
            {
                starti = i + 1;
                break;
            }

        }

        for (int i = colindex; i < num_col; i++)
        {
            if (isBlock(0, rowindex, i) || isBlockEle(0, rowindex, i) || isFallingEle(rowindex, i)
                || null == matrix[rowindex][i])
            {
                endi = i - 1;
                break;
            }
        }

        // A run of a single cell cannot slide.
        if (starti == endi)
        {
            return false;
        }


        int reffindItem = starti;

        // Passed cells stay put. Every other element in the run is translated by the drag delta,
        // and the last one moved becomes the reference for measuring the offset.
        for (int i = starti; i <= endi; i++)
        {

            if (isPassed(0, rowindex, i))
                continue;

            if (isPassedEle(rowindex, i))
                continue;

            GameObject ob = matrix[rowindex][i];


            if (null != ob)
            {
                ob.transform.Translate(new Vector3(movedelta, 0, 0));

                reffindItem = i;
            }

        }

        if (reffindItem == -1)
            return false;


        // offsetDelta is how far the reference element sits from its own grid cell.
        float curpos = matrix[rowindex][reffindItem].transform.localPosition.x;
        float gridpos = matrixPoss[rowindex][reffindItem].x;

        float offsetDelta = curpos - gridpos;

        
        bool domove = true; 

        int mvNum = 0;

        // Passing half a cell shifts the row one cell and rebases the offset on the neighbouring
        // cell: with space_width 1, an offset of 0.6 gives mvNum 1 and offsetDelta -0.4, and -0.7
        // gives mvNum -1 and 0.3.
        if (offsetDelta > space_width / 2)
        {
            mvNum = 1;
            offsetDelta -= space_width;
        }
        else if (offsetDelta < -space_width / 2)
        {
            mvNum = -1;
            offsetDelta += space_width;
        }
        else
        {
            domove = false;
        }

        if (mvNum != 0)
        {
            // moveCellsRow rotates the matrix entries while keeping elements where they are drawn,
            // so the drag continues smoothly; getMoveleaps then lists the cells that jumped over
            // passed cells.
            moveCellsRow(rowindex, starti, endi, mvNum);

            getMoveleaps(0, rowindex, starti, endi, mvNum);

        }

        // moveEvent fires on every step, with mvNum 0 when nothing shifted, carrying the remaining
        // offset.
        moveEvent(0, rowindex, starti, endi, mvNum, offsetDelta);


        return domove;

    }


    /// <summary>
    /// Rotates the entries of row rowindex between starti and endi by moveNum cells, positive
    /// toward higher columns. Passed cells stay fixed: elements skip over them, and elements pushed
    /// off one end of the run wrap to the other.
    /// </summary>
    void moveCellsRow(int rowindex, int starti, int endi, int moveNum)
    {

        if (0 == moveNum)
        {
            return;
        }

        // moveblocks holds the net shift of the current drag; cubemoveEnd reads it and resets it,
        // so dragging one cell right and back counts as no move.
        moveblocks = moveblocks + moveNum;


        ArrayList wraptiles = new ArrayList();


        // Positions are saved before rearranging, because the final loop places each element
        // relative to the saved position of its new cell's previous occupant.
        List<Vector3> elepos = new List<Vector3>();

        moveleaplist.Clear();

        for (int i = starti; i <= endi; ++i)
        {
            if (null != matrix[rowindex][i])
                elepos.Add(matrix[rowindex][i].transform.localPosition);
            else
                elepos.Add(Vector2.zero);

        }



        // Positive shift: the last moveNum non-passed cells are collected as wrapping tiles. They
        // keep left-to-right order because each is inserted at the front while scanning backwards.
        if(moveNum > 0)
        {
            int findMoveNum = 0;

            int findi = endi + 1;
            while (findMoveNum < moveNum && findi > starti)
            {

                findi--;

                if (isPassed(0, rowindex, findi))
                    continue;


                if (isPassedEle(rowindex, findi))
                    continue;

                wraptiles.Insert(0, matrix[rowindex][findi]);
                findMoveNum++;


            }


            // Walking down from endi, the first moveNum non-passed cells are skipped because their
            // elements wrap. Each other non-passed cell copies into the cell moveNum non-passed
            // steps above it. Going from the high end means a destination has always been read
            // before it is overwritten.
            int startFill = 0;
            findi = endi;
            
            for(;findi >= starti; --findi)
            {
                if (startFill < moveNum)
                {

                    if (isPassed(0, rowindex, findi))
                        continue;

                    if (isPassedEle(rowindex, findi))
                        continue;


                    startFill++;
                    continue;
                }


                if (isPassed(0, rowindex, findi))
                    continue;

                if (isPassedEle(rowindex, findi))
                    continue;


                int fillrow = 0;
                int findcount = 0;

                // findcount also counts the passed cells it steps over, so with moveNum 1 and a
                // passed cell at findi + 1 the element lands at findi + 2.
                while (fillrow < moveNum)
                {
                    findcount++;

                    if (isPassed(0, rowindex, findi + findcount))
                        continue;

                    if (isPassedEle(rowindex, findi + findcount))
                        continue;

                    fillrow++;

                }

                matrix[rowindex][findi + findcount] = matrix[rowindex][findi];
            }

            findMoveNum = 0;

            // The wrapping tiles fill the first moveNum non-passed cells from starti.
            findi = starti;

            while (findMoveNum < moveNum)
            {
                if (isPassed(0, rowindex, findi))
                {
                    findi++;
                    continue;
                }

                if (isPassedEle(rowindex, findi))
                {
                    findi++;
                    continue;
                }

                matrix[rowindex][findi] = (GameObject)wraptiles[findMoveNum];
                findMoveNum++;
                findi++;
            }


        }
        else if(moveNum < 0)
        {


            // Negative shift mirrors the positive one: tiles are collected from the starti end,
            // entries copy toward lower columns while walking upward, and the wrapped tiles are
            // written back from endi downward.
            int findMoveNum = 0;
            int posMoveNum = -moveNum;

            int findi = starti - 1;
            while (findMoveNum < posMoveNum && findi <= endi)
            {

                findi++;

                if (isPassed(0, rowindex, findi) || isPassedEle(rowindex, findi))
                    continue;



                wraptiles.Insert(0, matrix[rowindex][findi]);
                findMoveNum++;


            }

            int startFill = 0;
            findi = starti;

            for (; findi <= endi; ++findi)
            {
                if (startFill < posMoveNum)
                {

                    if (isPassed(0, rowindex, findi) || isPassedEle(rowindex, findi))
                        continue;


                    startFill++;
                    continue;
                }


                if (isPassed(0, rowindex, findi) || isPassedEle(rowindex, findi))
                    continue;


                int fillrow = 0;
                int findcount = 0;

                while (fillrow < posMoveNum)
                {
                    findcount++;

                    if (isPassed(0, rowindex, findi - findcount) || isPassedEle(rowindex, findi - findcount))
                        continue;

                    fillrow++;

                }

                matrix[rowindex][findi - findcount] = matrix[rowindex][findi];


            }

            findMoveNum = wraptiles.Count - 1;

            findi = endi;

            while (findMoveNum >= 0)
            {




                if (isPassed(0, rowindex, findi) || isPassedEle(rowindex, findi))
                {
                    findi--;
                    continue;
                }

                matrix[rowindex][findi] = (GameObject)wraptiles[findMoveNum];
                findMoveNum--;
                findi--;



            }
        }




        // Each element gets its new cell's saved position moved one cell against the shift. An
        // element that moved to an adjacent cell therefore stays where it was drawn, and a wrapped
        // tile appears one cell outside the run. E.g. a +1 shift with saved x 3.2 at starti puts
        // the wrapped tile at 2.2 when space_width is 1.
        for (int i = starti; i <= endi; ++i)
        {

            if (isPassed(0, rowindex, i) || isPassedEle(rowindex, i))
                continue;

            if (null == matrix[rowindex][i])
                continue;


            Vector3 pos = elepos[i - starti];
            pos.x = pos.x + (space_width * (-moveNum));

            matrix[rowindex][i].transform.localPosition = pos;

        }




    }


    /// <summary>
    /// Vertical counterpart of moveRow for column colindex, measured against space_height.
    /// reffindItem starts at -1, so a run with no movable element returns false.
    /// </summary>
    bool moveCol(int rowindex, int colindex, float movedelta)
    {
        // starti..endi is the run of rows around rowindex, bounded the same way as in moveRow.
        int starti = 0;
        int endi = num_row - 1;

        for (int i = rowindex; i >= 0; i--)
        {
            if (isBlock(0, i, colindex) || isBlockEle(0, i, colindex) || isFallingEle(i, colindex)
                || null == matrix[i][colindex])
            {
                starti = i + 1;
                break;
            }

        }

        for (int i = rowindex; i < num_row; i++)
        {
            if (isBlock(0, i, colindex) || isBlockEle(1, i, colindex) || isFallingEle(i, colindex)
                || null == matrix[i][colindex])
            {
                endi = i - 1;
                break;
            }

        }

        if (starti == endi)
        {
            return false;
        }



        int reffindItem = -1;

        for (int i = starti; i <= endi; ++i)
        {

            if (isPassed(1, i, colindex) || isPassedEle(i, colindex))
                continue;


            GameObject ob = matrix[i][colindex];


            if (null == ob)
                continue;

            reffindItem = i;

            ob.transform.Translate(new Vector3(0, movedelta, 0));

        }

        

        if (reffindItem == -1)
            return false;

        float curpos = matrix[reffindItem][colindex].transform.localPosition.y;
        float gridpos = matrixPoss[reffindItem][colindex].y;

        float offsetDelta = curpos - gridpos;

        
        bool domove = true; 

        int mvNum = 0;

        // E.g. with space_height 1, an offset of 0.55 shifts the column up one row and leaves
        // -0.45.
        if (offsetDelta > space_height / 2)
        {
            mvNum = 1;
            offsetDelta -= space_height;
        }
        else if (offsetDelta < -space_height / 2)
        {
            mvNum = -1;
            offsetDelta += space_height;
        }
        else
        {
            domove = false;
        }


        if (mvNum != 0)
        {
            moveCellsCol(colindex, starti, endi, mvNum);

            getMoveleaps(1, colindex, starti, endi, mvNum);
        }



        moveEvent(1, colindex, starti, endi, mvNum, offsetDelta);

        return domove;

    }


    /// <summary>
    /// Column counterpart of moveCellsRow working on row indices. It is reached only from moveCol,
    /// with moveNum 1 or -1.
    /// </summary>
    void moveCellsCol(int colindex, int starti, int endi, int moveNum)
    {
        moveblocks = moveblocks + moveNum;


        ArrayList wraptiles = new ArrayList();


        List<Vector3> elepos = new List<Vector3>();


        for (int i = starti; i <= endi; ++i)
        {
            if (null != matrix[i][colindex])
                elepos.Add(matrix[i][colindex].transform.localPosition);
            else
                elepos.Add(Vector2.zero);

        }


        if (moveNum > 0)
        {
            int findMoveNum = 0;

            int findi = endi + 1;
            while (findMoveNum < moveNum && findi > starti)
            {

                findi--;

                if (isPassed(1, findi, colindex) || isPassedEle(findi, colindex))
                    continue;

                wraptiles.Insert(0, matrix[findi][colindex]);
                findMoveNum++;


            }


            int startFill = 0;
            findi = endi;

            for (; findi >= starti; --findi)
            {
                if (startFill < moveNum)
                {
                    if (!isPassed(1, findi, colindex) && !isPassedEle(findi, colindex))
                    {
                        startFill++;
                    }

                    continue;
                }


                if (isPassed(0, findi, colindex) || isPassedEle(findi, colindex))
                    continue;

                

                int fillrow = 0;
                int findcount = 0;

                // The target search here also stops at endi.
                while (fillrow < moveNum && findi + findcount <= endi)
                {
                    findcount++;


                    if (!isPassed(1, findi + findcount, colindex) && !isPassedEle(findi + findcount, colindex))
                    {
                        fillrow++;
                    }

                }

                matrix[findi + findcount][colindex] = matrix[findi][colindex];
            }

            findi = starti - 1;
            findMoveNum = 0;


            while (findMoveNum < moveNum)
            {

                findi++;

                if (isPassed(1, findi, colindex) || isPassedEle(findi, colindex))
                    continue;

                matrix[findi][colindex] = (GameObject)wraptiles[findMoveNum];
                findMoveNum++;


            }


        }
        else if (moveNum < 0)
        {


            int findMoveNum = 0;
            int posMoveNum = -moveNum;

            int findi = starti - 1;
            while (findMoveNum < posMoveNum)
            {

                findi++;

                if (isPassed(1, findi, colindex) || isPassedEle(findi, colindex))
                    continue;


                // Tiles are appended in scan order. The write-back below reads them from the last
                // index down while walking from endi, so the first collected tile lands lowest
                // among the refilled cells.
                wraptiles.Add(matrix[findi][colindex]);
                findMoveNum++;


            }

            int startFill = 0;
            findi = starti;

            for (; findi <= endi; ++findi)
            {
                if (startFill < posMoveNum)
                {

                    if (!isPassed(1, findi, colindex) && !isPassedEle(findi, colindex))
                        startFill++;

                    continue;
                }


                if (isPassed(0, findi, colindex) || isPassedEle(findi, colindex))
                    continue;

                

                int fillrow = 0;
                int findcount = 0;

                while (fillrow < posMoveNum)
                {
                    findcount++;

                    if (!isPassed(1, findi - findcount, colindex) && !isPassedEle(findi - findcount, colindex))
                    {
                        fillrow++;
                    }

                }

                matrix[findi - findcount][colindex] = matrix[findi][colindex];


            }

            findMoveNum = posMoveNum - 1;
            findi = endi + 1;

            while (findMoveNum >= 0)
            {


                findi--;

                if (isPassed(1, findi, colindex) || isPassedEle(findi, colindex))
                    continue;

                matrix[findi][colindex] = (GameObject)wraptiles[findMoveNum];
                findMoveNum--;




            }
        }




        for (int i = starti; i <= endi; ++i)
        {

            if (isPassed(1, i, colindex) || isPassedEle(i, colindex))
                continue;

            if (null == matrix[i][colindex])
                continue;


            Vector3 pos = elepos[i - starti];
            pos.y = pos.y + (space_height * (-moveNum));

            matrix[i][colindex].transform.localPosition = pos;

        }


    }

    /// <summary>
    /// Snaps every element to its grid position, discarding any partial drag offset.
    /// </summary>
    public void fixmove()
    {
        for (int i = 0; i < num_row; ++i)
        {
            for (int j = 0; j < num_col; ++j)
            {
                GameObject ob = matrix[i][j];

                if (ob == null)
                    continue;

                ob.transform.localPosition = matrixPoss[i][j];
            }
        }
    }


    /// <summary>
    /// Rebuilds moveleaplist with the indices of elements that jumped a passed cell in the last
    /// shift: the non-passed cell right after a passed one for a positive shift, or right before
    /// one for a negative shift. Indices are columns for type 0 and rows for type 1; e.g. span
    /// 2..6, passed cell 4, shift +1 adds 5.
    /// </summary>
    void getMoveleaps(int type, int index, int starti, int endi, int moveNum)
    {
        moveleaplist.Clear();

        if (type == 0)
        {
            for (int i = starti; i <= endi; i++)
            {
                if (moveNum > 0)
                {
                    if (isPassed(0, index, i) || isPassedEle(index, i))
                    {
                        if (i < endi && !isPassed(0, index, i + 1) && !isPassedEle(index, i + 1))
                            moveleaplist.Add(i + 1);
                    }
                }
                else if (moveNum < 0)
                {
                    if (isPassed(0, index, i) || isPassedEle(index, i))
                    {
                        if (i > starti && !isPassed(0, index, i - 1) && !isPassedEle(index, i - 1))
                            moveleaplist.Add(i - 1);
                    }
                }
            }
        }
        else if (type == 1)
        {
            for (int i = starti; i <= endi; i++)
            {
                if (moveNum > 0)
                {
                    if (isPassed(1, i, index) || isPassedEle(i, index))
                    {
                        if (i < endi && !isPassed(1, i + 1, index) && !isPassedEle(i + 1, index))
                            moveleaplist.Add(i + 1);
                    }
                }
                else if (moveNum < 0)
                {
                    if (isPassed(1, i, index) || isPassedEle(i, index))
                    {
                        if (i > starti && !isPassed(1, i - 1, index) && !isPassedEle(i - 1, index))
                            moveleaplist.Add(i - 1);
                    }
                }
            }

        }
    }

    void moveAddition()
    {

    }

    void removeAddition()
    {

    }


    #region operator

    /// <summary>
    /// Per-frame routing: drags in OM_GAMING, prop touch handlers in every other mode except
    /// OM_NULL.
    /// </summary>
    void operationUpdate()
    {
        if (levelsc.curMode == level.eOpMode.OM_NULL)
            return;

        if (levelsc.curMode == level.eOpMode.OM_GAMING)
        {
            moveOp();
        }
        else if (levelsc.curMode != level.eOpMode.OM_NULL)
        {
            propOp();
        }
    }

    /// <summary>
    /// On the press frame only cubemoveBegin runs, because the else-if order keeps the held-button
    /// branch from also firing. Input is ignored while bStarting is set or the game is over.
    /// </summary>
    void moveOp()
    {
        if (bStarting)
            return;

        if (levelsc.bGameOver)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            cubemoveBegin();

        }
        else if (Input.GetMouseButtonUp(0))
        {
            cubemoveEnd();

        }
        else if (Input.GetMouseButton(0))
        {
            cubemoveMoving();
        }
    }

    /// <summary>
    /// Needs a grabbed cell that holds an element. The axis is chosen once per drag; after that,
    /// each frame moves the run by the pointer's motion since the previous frame.
    /// </summary>
    void cubemoveMoving()
    {
        if (moveCubePos.x == -1 || moveCubePos.y == -1 || null == matrix[(int)moveCubePos.x][(int)moveCubePos.y])
            return;

        Vector3 worldmousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        if (movetype == -1)
        {
            if(cubemoveType())
            {
                moving = true;
            }
        }

        if (movetype != -1)
        {
            if (movetype == 0)
            {
                move(movetype, (int)moveCubePos.x, (int)moveCubePos.y, worldmousepos.x - prePos.x);
            }
            else if (movetype == 1)
            {
                move(movetype, (int)moveCubePos.x, (int)moveCubePos.y, worldmousepos.y - prePos.y);
            }


        }

        // prePos is updated even before an axis is locked, so motion made before the lock is not
        // applied to the run.
        prePos = worldmousepos;

    }


    /// <summary>
    /// Both reference points start at the press position. The grabbed cell comes from
    /// getcubepositon, and the axis stays undecided (-1) until cubemoveType picks one.
    /// </summary>
    void cubemoveBegin()
    {
        beginPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        moveCubePos = getcubepositon(beginPos);
        movetype = -1;
        moving = false;
    }

    /// <summary>
    /// Finishes a drag only if an axis was locked. Elements snap to the grid, then elimination is
    /// tried along the drag's line if the grabbed cell is still usable, and the level is told which
    /// row (type 0) or column (type 1) stopped. Drag state and moveblocks are reset at the end.
    /// </summary>
    void cubemoveEnd()
    {
        if (!moving)
            return;

        fixmove();

        bool bElimination = false;
        comboCount = 0;


        if (movetype == 0)
        {
            if (isBlock(0, (int)moveCubePos.x, (int)moveCubePos.y)
                || isBlockEle(0, (int)moveCubePos.x, (int)moveCubePos.y)
                || isPassed(0, (int)moveCubePos.x, (int)moveCubePos.y)
                || isFallingEle((int)moveCubePos.x, (int)moveCubePos.y))
            {

            }
            else
            {
                bElimination = eliminate(0, (int)moveCubePos.x, (int)moveCubePos.y);

                levelsc.event_movestopAftercube(0, (int)moveCubePos.x);
            }
        }
        else if (movetype == 1)
        {
            if (isBlock(1, (int)moveCubePos.x, (int)moveCubePos.y)
                || isBlockEle(1, (int)moveCubePos.x, (int)moveCubePos.y)
                || isPassed(1, (int)moveCubePos.x, (int)moveCubePos.y)
                || isFallingEle((int)moveCubePos.x, (int)moveCubePos.y))
            {


            }
            else
            {

                bElimination = eliminate(1, (int)moveCubePos.x, (int)moveCubePos.y);

                levelsc.event_movestopAftercube(1, (int)moveCubePos.y);
            }
        }



        // moveEvent with -1 arguments reports the end of a drag that left a net shift.
        if (moveblocks != 0)
        {
            moveEvent(-1, -1, 0, 0, 0, 0);
        }


        bPostProcessed = false;



        // An elimination starts the delayed refill. Otherwise the stop animation plays, and
        // postProcessElim runs only if the net shift is non-zero and gameOverLogic returns false.
        if (bElimination)
        {
            fillMatrix_Ori_delay();
        }
        else
        {

            float animstart = 0f;

            if (movetype == 0)
            {
                anim_stopline(0, (int)moveCubePos.x, (int)moveCubePos.y, animstart);

            }
            else if (movetype == 1)
            {
                // Only a column stop starts its animation at the offset from getOffset; a row stop
                // starts at 0.
                animstart = getOffset(1, (int)moveCubePos.x, (int)moveCubePos.y);
                anim_stopline(1, (int)moveCubePos.x, (int)moveCubePos.y, animstart);
            }


            if (moveblocks != 0)
            {
                if (!gameOverLogic())
                {
                    StartCoroutine(postProcessElim());
                }
                else
                {

                }
            }



        }






        moveCubePos.x = moveCubePos.y = -1;
        moving = false;
        movetype = -1;


        moveblocks = 0;
    }

    /// <summary>
    /// Locks the drag axis from the total travel since the press. The larger component must exceed
    /// 0.15 world units, giving 0 for horizontal and 1 for vertical, and equal components count as
    /// vertical. E.g. travel (0.2, -0.1) gives 0, while (0.1, 0.1) stays undecided.
    /// </summary>
    bool cubemoveType()
    {
        bool bRst = false;

        Vector3 worldmousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        float xoff = worldmousepos.x - beginPos.x;
        float yoff = worldmousepos.y - beginPos.y;

        float xoffabs = xoff;
        float yoffabs = yoff;

        if (xoffabs < 0)
            xoffabs = -xoffabs;


        if (yoffabs < 0)
            yoffabs = -yoffabs;

        if (xoffabs > yoffabs)
        {
            if (xoffabs > 0.15)
            {
                movetype = 0;
                bRst = true;
            }
        }
        else
        {

            if (yoffabs > 0.15)
            {
                movetype = 1;
                bRst = true;
            }
        }

        return bRst;
    }
    #endregion

    #endregion


    #region props

    /// <summary>
    /// Each prop mode has its own touch handler; any other mode does nothing here.
    /// </summary>
    void propOp()
    {
        if (levelsc.curMode == level.eOpMode.OMPROP_SWAP)
        {
            swapTouch();
        }
        else if (levelsc.curMode == level.eOpMode.OMPROP_SINGLE)
        {
            touchSingle();
        }
        else if (levelsc.curMode == level.eOpMode.OMPROP_CROSS)
        {
            touchCross();
        }
        else if (levelsc.curMode == level.eOpMode.OMPROP_COLOR)
        {
            touchColor();
        }
        else if (levelsc.curMode == level.eOpMode.OMPROP_BOMB)
        {
            touchBomb();
        }

    }



    /// <summary>
    /// Creates a marker from prefab_propIter under this grid at cell pos (x row, y column) and
    /// tracks it in propIterlist so clearpropIter can remove it.
    /// </summary>
    void addpropIter(Vector2 pos)
    {
        GameObject ob = Instantiate(prefab_propIter);


        ob.transform.SetParent(transform);

        ob.transform.localPosition = matrixPoss[(int)pos.x][(int)pos.y];

        propIterlist.Add(ob);
    }

    /// <summary>
    /// Destroys every tracked marker, then empties the list so stale references are not destroyed
    /// again.
    /// </summary>
    void clearpropIter()
    {
        for (int i = 0; i < propIterlist.Count; ++i)
        {
            Destroy(propIterlist[i]);
        }

        propIterlist.Clear();
    }

    #endregion

}
