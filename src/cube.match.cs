/*
 * Finds and resolves one round of matches on a row-and-column jelly grid, where each Vector2 holds
 * a row in x and a column in y. calMatrixElim scans the whole board, while calRowElim and
 * calColElim search around one cell. Each collects runs of three or more pieces that compareElim
 * accepts, merges crossing runs into one ElimItem, and appends the result to the shared elimlist.
 * calPropElim then turns each special piece in those cells into an ElimPropItem with its blast
 * cells, and chains through any special pieces it hits. calEleElim and calBaseElim pass every
 * affected cell on to element and base-layer handling. Both read elimproplist, so they give the
 * full result only after calPropElim has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class cube : MonoBehaviour
{
	/// <summary>
	/// Handles only base cells of type 4. Any other type changes nothing, and a type-4 cell at
	/// it.pos must exist and carry an ele_rainbow4 component.
	/// </summary>
	public void eliminateBaseCell_multi(sElimBaseMultiItem it)
	{
		GameObject baseCell = baseMatrix[(int)it.pos.x][(int)it.pos.y];
		if (it.type == 4)
		{
			ele_rainbow4 rainbow4 = baseCell.GetComponent<ele_rainbow4>();
			// An active rainbow is queued for destruction and its grid slot is cleared at once. An
			// inactive one is queued as an ETM_BASE_RB4 transform that carries the indexs of it.
			if (rainbow4.rainbowActive())
			{
				elimedJellys_destroy.Add(baseCell);
				baseMatrix[(int)it.pos.x][(int)it.pos.y] = null;
			}
			else
			{
				sMultiTransformItem item = new sMultiTransformItem();
				item.pos = it.pos;
				item.indexs.AddRange(it.indexs);
				item.type = eElimTransType.ETM_BASE_RB4;
				elimedbase_transform_multi.Add(item);
			}
		}
	}

	public void eliminateUpCell(Vector3 pos)
	{
		GameObject upCell = upMatrix[(int)pos.x][(int)pos.y];
		// This runs whether the cell is then destroyed or only transformed, so every hit counts
		// one toward a level target.
		setTarget(upCell, 1);
		if (canDestroy(upCell))
		{
			elimedJellys_destroy.Add(upCell);
			upMatrix[(int)pos.x][(int)pos.y] = null;
		}
		else
		{
			elimedup_transform.Add(pos);
		}
	}

	/// <summary>
	/// Entries whose cell is occupied, passed or blocked on layer 0 are skipped. They are not
	/// retried.
	/// </summary>
	private void doEliminateAdd()
	{
		for (int i = 0; i < elimpropAddlist.Count; i++)
		{
			ElimPropAddItem elimPropAddItem = elimpropAddlist[i];
			Vector2 pos = elimPropAddItem.pos;
			if (!(matrix[(int)pos.x][(int)pos.y] != null) && !isPassed(0, (int)pos.x, (int)pos.y) && !isBlock(0, (int)pos.x, (int)pos.y))
			{
				addEliminateCell(elimPropAddItem);
			}
		}
	}

	private void addEliminateCell(ElimPropAddItem item)
	{
		int row = (int)item.pos.x;
		int col = (int)item.pos.y;
		if (!(matrix[row][col] != null))
		{
			// A negative index means no colour was chosen, so a random jelly index is drawn and
			// written back into the item.
			if (item.index < 0)
			{
				item.index = getRandomJellyIndex(false);
			}
			// The piece index is the colour folded with modulo 20 plus an offset for each prop
			// type. Index 7 gives 107 for a horizontal line, 127 for a vertical line, 27 for a
			// cracker, 87 for a cross and 7 for a normal piece. A rainbow always uses 0, and types
			// without a case place nothing.
			switch (item.type)
			{
			case eElimPropType.EP_RAINBOW:
				makejelly_fix(row, col, 0);
				break;
			case eElimPropType.EP_LINE_HOR:
				makejelly_fix(row, col, item.index % 20 + 100);
				break;
			case eElimPropType.EP_LINE_VER:
				makejelly_fix(row, col, item.index % 20 + 120);
				break;
			case eElimPropType.EP_CRACKER:
				makejelly_fix(row, col, item.index % 20 + 20);
				break;
			case eElimPropType.EP_CROSS:
				makejelly_fix(row, col, item.index % 20 + 80);
				break;
			case eElimPropType.EP_NORMAL:
				makejelly_fix(row, col, item.index % 20);
				break;
			}
		}
	}

	private void setTarget(GameObject obj, int count)
	{
		if (null == obj)
		{
			return;
		}
		// -10000 marks that no group was found. A name in no group, or a group with no level
		// target, changes nothing.
		int targetindex = -10000;
		// If a name appears in several groups, the first group in enumeration order wins. Only the
		// first level target with that index is lowered, and it is clamped at 0.
		foreach (KeyValuePair<int, List<string>> targetNameGroup in targetNameGroups)
		{
			if (targetNameGroup.Value.Contains(obj.name))
			{
				targetindex = targetNameGroup.Key;
				break;
			}
		}
		if (targetindex == -10000)
		{
			return;
		}
		for (int i = 0; i < levelsc.target.Count; i++)
		{
			if (levelsc.target[i].targetindex == targetindex)
			{
				levelsc.target[i].leftNumber -= count;
				if (levelsc.target[i].leftNumber < 0)
				{
					levelsc.target[i].leftNumber = 0;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Works in two passes over layer 0. The first finds vertical runs through every unpassed
	/// column of the unblocked segment of the row. The second finds horizontal runs across the
	/// whole row and merges them into crossing vertical items.
	/// </summary>
	private void calRowElim(int rowindex, int colindex)
	{
		List<ElimItem> rowElims = new List<ElimItem>();
		int startcol = 0;
		int endcol = num_col - 1;
		// startcol and endcol end as the first and last columns between the nearest blocking cells on
		// either side, inclusive.
		for (int col = colindex; col >= 0; col--)
		{
			// If colindex itself blocks, startcol ends above endcol and the first pass examines no
			// column.
			if (isBlock(0, rowindex, col) || isBlockEle(0, rowindex, col) || isFallingEle(rowindex, col))
			{
				startcol = col + 1;
				break;
			}
		}
		for (int i = colindex; i < num_col; i++)
		{
			if (isBlock(0, rowindex, i) || isBlockEle(0, rowindex, i) || isFallingEle(rowindex, i))
			{
				endcol = i - 1;
				break;
			}
		}
		for (int j = startcol; j <= endcol; j++)
		{
			if (isPassed(0, rowindex, j) || isPassedEle(rowindex, j))
			{
				continue;
			}
			GameObject jelly = matrix[rowindex][j];
			if (!(null == jelly))
			{
				// The run grows downward, then upward, from rowindex. Each direction stops at an
				// up element, an empty cell or a compareElim failure against the last accepted
				// cell. With rowindex 3 and matches in rows 2 to 5, startrow is 2, endrow is 5 and
				// the count of 4 gives ET_FOUR_VER.
				int startrow = rowindex;
				int endrow = rowindex;
				int belowrow = rowindex - 1;
				GameObject belowLast = jelly;
				while (belowrow >= 0)
				{
					if (isUpEle(belowrow, j))
					{
						break;
					}
					GameObject belowJelly = matrix[belowrow][j];
					if (null == belowJelly)
					{
						break;
					}
					if (!compareElim(belowLast, belowJelly))
					{
						break;
					}
					startrow = belowrow;
					belowLast = belowJelly;
					belowrow--;
				}
				int aboverow = rowindex + 1;
				GameObject aboveLast = jelly;
				while (aboverow < num_row)
				{
					if (isUpEle(aboverow, j))
					{
						break;
					}
					GameObject aboveJelly = matrix[aboverow][j];
					if (null == aboveJelly)
					{
						break;
					}
					if (!compareElim(aboveLast, aboveJelly))
					{
						break;
					}
					endrow = aboverow;
					aboveLast = aboveJelly;
					aboverow++;
				}
				int colcount = endrow - startrow + 1;
				if (colcount >= 3)
				{
					ElimItem elimItem = new ElimItem();
					for (int k = startrow; k <= endrow; k++)
					{
						elimItem.poss.Add(new Vector2(k, j));
					}
					if (colcount == 3)
					{
						elimItem.type = eElimType.ET_THREE;
					}
					else if (colcount == 4)
					{
						elimItem.type = eElimType.ET_FOUR_VER;
					}
					else
					{
						elimItem.type = eElimType.ET_FIVE;
					}
					rowElims.Add(elimItem);
				}
			}
		}
		int rowcount = 1;
		// The scan starts with count 1 at column 0 even if that cell is empty or under an up
		// element; compareElim then decides whether column 1 joins it.
		GameObject left = isUpEle(rowindex, 0) ? null : matrix[rowindex][0];
		for (int l = 1; l < num_col; l++)
		{
			if (isUpEle(rowindex, l) || matrix[rowindex][l] == null)
			{
				// An empty cell or one under an up element ends the run, as in calMatrixElim.
				if (rowcount >= 2)
				{
					calRowElim_addrowElim(rowindex, l, rowcount, ref rowElims);
				}
				rowcount = 1;
				left = null;
				continue;
			}
			GameObject jelly = matrix[rowindex][l];
			if (!(jelly == null))
			{
				if (compareElim(jelly, left))
				{
					rowcount++;
					left = jelly;
					continue;
				}
				// A mismatch ends the run just before column l, which is passed as the exclusive
				// end. Runs shorter than 3 are ignored by the callee.
				if (rowcount >= 2)
				{
					calRowElim_addrowElim(rowindex, l, rowcount, ref rowElims);
				}
				rowcount = 1;
				left = jelly;
			}
		}
		// A run that reaches the last column is closed with num_col as its exclusive end.
		if (rowcount >= 2)
		{
			calRowElim_addrowElim(rowindex, num_col, rowcount, ref rowElims);
		}
		// The index only advances when nothing is removed, so RemoveAt never skips the following
		// item. Items for which calElimPropAdd returns true never reach elimlist.
		int index = 0;
		while (index < rowElims.Count)
		{
			if (calElimPropAdd(0, rowindex, colindex, rowElims[index]))
			{
				rowElims.RemoveAt(index);
			}
			else
			{
				index++;
			}
		}
		elimlist.AddRange(rowElims);
	}

	/// <summary>
	/// The run covers (rowindex, coli-1) back to (rowindex, coli-rowcount). With coli 6 and
	/// rowcount 3, that is columns 5, 4 and 3.
	/// </summary>
	private void calRowElim_addrowElim(int rowindex, int coli, int rowcount, ref List<ElimItem> rowElims)
	{
		if (rowcount < 3)
		{
			return;
		}
		bool bFound = false;
		List<int> crossIndexs = new List<int>();
		// The search stops at the first run cell that an existing item already holds. crossIndexs
		// then lists only the items for that cell, and getCrossType picks the item that absorbs
		// the whole run.
		for (int i = 0; i < rowcount; i++)
		{
			Vector2 pos = new Vector2(rowindex, coli - i - 1);
			elimContainPoss(rowElims, pos, ref crossIndexs);
			if (crossIndexs.Count > 0)
			{
				bFound = true;
				break;
			}
		}
		if (bFound)
		{
			int index = getCrossType(ref rowElims, crossIndexs, rowcount);
			for (int j = 0; j < rowcount; j++)
			{
				Vector2 item = new Vector2(rowindex, coli - j - 1);
				// The Contains check keeps the shared crossing cell from being listed twice.
				if (!rowElims[index].poss.Contains(item)) rowElims[index].poss.Add(item);
			}
			return;
		}
		ElimItem elimItem = new ElimItem();
		for (int k = 0; k < rowcount; k++)
		{
			Vector2 item = new Vector2(rowindex, coli - k - 1);
			elimItem.poss.Add(item);
		}
		if (rowcount == 3)
		{
			elimItem.type = eElimType.ET_THREE;
		}
		else if (rowcount == 4)
		{
			elimItem.type = eElimType.ET_FOUR_HOR;
		}
		else
		{
			elimItem.type = eElimType.ET_FIVE;
		}
		rowElims.Add(elimItem);
	}

	/// <summary>
	/// Mirrors calRowElim with rows and columns swapped, passing layer 1 to isBlock, isPassed and
	/// calElimPropAdd. The first pass finds horizontal runs through each row of the segment, and
	/// the second pass finds vertical runs along colindex.
	/// </summary>
	private void calColElim(int rowindex, int colindex)
	{
		List<ElimItem> colElims = new List<ElimItem>();
		int startrow = 0;
		int endrow = num_row - 1;
		for (int row = rowindex; row >= 0; row--)
		{
			if (isBlock(1, row, colindex) || isBlockEle(1, row, colindex) || isFallingEle(row, colindex))
			{
				startrow = row + 1;
				break;
			}
		}
		for (int i = rowindex; i < num_row; i++)
		{
			if (isBlock(1, i, colindex) || isBlockEle(1, i, colindex) || isFallingEle(i, colindex))
			{
				endrow = i - 1;
				break;
			}
		}
		for (int j = startrow; j <= endrow; j++)
		{
			if (isPassed(1, j, colindex) || isPassedEle(j, colindex))
			{
				continue;
			}
			GameObject jelly = matrix[j][colindex];
			if (!(null == jelly))
			{
				int startcol = colindex;
				int endcol = colindex;
				int leftcol = colindex - 1;
				GameObject leftLast = jelly;
				while (leftcol >= 0)
				{
					if (isUpEle(j, leftcol))
					{
						break;
					}
					GameObject leftJelly = matrix[j][leftcol];
					if (null == leftJelly)
					{
						break;
					}
					if (!compareElim(leftLast, leftJelly))
					{
						break;
					}
					startcol = leftcol;
					leftLast = leftJelly;
					leftcol--;
				}
				int rightcol = colindex + 1;
				GameObject rightLast = jelly;
				while (rightcol < num_col)
				{
					if (isUpEle(j, rightcol))
					{
						break;
					}
					GameObject rightJelly = matrix[j][rightcol];
					if (null == rightJelly)
					{
						break;
					}
					if (!compareElim(rightLast, rightJelly))
					{
						break;
					}
					endcol = rightcol;
					rightLast = rightJelly;
					rightcol++;
				}
				int rowcount = endcol - startcol + 1;
				if (rowcount >= 3)
				{
					ElimItem elimItem = new ElimItem();
					for (int k = startcol; k <= endcol; k++)
					{
						elimItem.poss.Add(new Vector3(j, k));
					}
					if (rowcount == 3)
					{
						elimItem.type = eElimType.ET_THREE;
					}
					else if (rowcount == 4)
					{
						// This is a horizontal run here, so a length of 4 gives ET_FOUR_HOR.
						elimItem.type = eElimType.ET_FOUR_HOR;
					}
					else
					{
						elimItem.type = eElimType.ET_FIVE;
					}
					colElims.Add(elimItem);
				}
			}
		}
		int colcount = 1;
		GameObject below = isUpEle(0, colindex) ? null : matrix[0][colindex];
		for (int l = 1; l < num_row; l++)
		{
			if (isUpEle(l, colindex) || matrix[l][colindex] == null)
			{
				// An empty cell or one under an up element ends the run, as in calMatrixElim.
				if (colcount >= 2)
				{
					calColElim_addcolElim(l, colindex, colcount, ref colElims);
				}
				colcount = 1;
				below = null;
				continue;
			}
			GameObject jelly = matrix[l][colindex];
			if (!(jelly == null))
			{
				if (compareElim(jelly, below))
				{
					colcount++;
					below = jelly;
					continue;
				}
				if (colcount >= 2)
				{
					calColElim_addcolElim(l, colindex, colcount, ref colElims);
				}
				colcount = 1;
				below = jelly;
			}
		}
		if (colcount >= 2)
		{
			// A run that reaches the top row is closed with num_row as its exclusive end.
			calColElim_addcolElim(num_row, colindex, colcount, ref colElims);
		}
		int index = 0;
		while (index < colElims.Count)
		{
			if (calElimPropAdd(1, rowindex, colindex, colElims[index]))
			{
				colElims.RemoveAt(index);
			}
			else
			{
				index++;
			}
		}
		elimlist.AddRange(colElims);
	}

	/// <summary>
	/// The run covers (rowi-1, colindex) back to (rowi-colcount, colindex). With rowi 8 and
	/// colcount 4, that is rows 7 to 4, typed ET_FOUR_VER.
	/// </summary>
	private void calColElim_addcolElim(int rowi, int colindex, int colcount, ref List<ElimItem> colElims)
	{
		if (colcount < 3)
		{
			return;
		}
		bool bFound = false;
		List<int> crossIndexs = new List<int>();
		for (int i = 0; i < colcount; i++)
		{
			Vector2 pos = new Vector2(rowi - i - 1, colindex);
			elimContainPoss(colElims, pos, ref crossIndexs);
			if (crossIndexs.Count > 0)
			{
				bFound = true;
				break;
			}
		}
		if (bFound)
		{
			int index = getCrossType(ref colElims, crossIndexs, colcount);
			for (int j = 0; j < colcount; j++)
			{
				Vector2 item = new Vector2(rowi - j - 1, colindex);
				if (!colElims[index].poss.Contains(item)) colElims[index].poss.Add(item);
			}
			return;
		}
		ElimItem elimItem = new ElimItem();
		for (int k = 0; k < colcount; k++)
		{
			Vector2 item = new Vector2(rowi - k - 1, colindex);
			elimItem.poss.Add(item);
		}
		if (colcount == 3)
		{
			elimItem.type = eElimType.ET_THREE;
		}
		else if (colcount == 4)
		{
			elimItem.type = eElimType.ET_FOUR_VER;
		}
		else
		{
			elimItem.type = eElimType.ET_FIVE;
		}
		colElims.Add(elimItem);
	}

	/// <summary>
	/// Rows are scanned first and columns second. Column runs are merged into crossing row items,
	/// so an L or T shape becomes a single item.
	/// </summary>
	private void calMatrixElim(bool canCross = false)
	{
		int count = 1;
		GameObject prev = null;
		List<ElimItem> matrixElims = new List<ElimItem>();
		for (int i = 0; i < num_row; i++)
		{
			count = 1;
			prev = null;
			for (int j = 0; j < num_col; j++)
			{
				GameObject jelly = matrix[i][j];
				// An empty cell or an up element closes any run of 3 or more, and that cell never
				// joins a run.
				if (jelly == null || isUpEle(i, j))
				{
					if (count >= 3)
					{
						calMatrixElim_addRowElim(i, j, count, ref matrixElims);
					}
					count = 1;
					prev = null;
				}
				else if (compareElim(jelly, prev))
				{
					count++;
					prev = jelly;
				}
				else
				{
					// A mismatch closes the run ending at column j-1 and starts a new run at the
					// current cell.
					if (count >= 2)
					{
						calMatrixElim_addRowElim(i, j, count, ref matrixElims);
					}
					count = 1;
					prev = jelly;
				}
			}
			if (count >= 2)
			{
				calMatrixElim_addRowElim(i, num_col, count, ref matrixElims);
			}
		}
		// Row runs are all in matrixElims by now, so each column run can find a crossing row item.
		for (int k = 0; k < num_col; k++)
		{
			count = 1;
			prev = null;
			for (int l = 0; l < num_row; l++)
			{
				GameObject jelly = matrix[l][k];
				if (jelly == null || isUpEle(l, k))
				{
					if (count >= 3)
					{
						calMatrixElim_addColElim(l, k, count, ref matrixElims);
					}
					count = 1;
					prev = null;
					continue;
				}
				if (compareElim(jelly, prev))
				{
					count++;
					prev = jelly;
				}
				else
				{
					if (count >= 2)
					{
						calMatrixElim_addColElim(l, k, count, ref matrixElims);
					}
					count = 1;
				}
				prev = jelly;
			}
			if (count >= 2)
			{
				calMatrixElim_addColElim(num_row, k, count, ref matrixElims);
			}
		}
		int index = 0;
		while (index < matrixElims.Count)
		{
			// Passing 2 with a zero cell marks this as the whole-board scan for calElimPropAdd.
			if (calElimPropAdd(2, 0, 0, matrixElims[index]))
			{
				matrixElims.RemoveAt(index);
			}
			else
			{
				index++;
			}
		}
		elimlist.AddRange(matrixElims);
		// For each column, leading cells from row 0 that are passed or blocked are skipped. If the
		// first remaining cell holds a falling element, a single-cell ET_E_RAINDROP item goes
		// straight into elimlist without going through calElimPropAdd. A column made entirely of
		// skipped cells adds nothing.
		for (int m = 0; m < num_col; m++)
		{
			int row = 0;
			for (; row < num_row && (isPassed(0, row, m) || isBlock(0, row, m)); row++)
			{
			}
			if (row < num_row && isFallingEle(row, m))
			{
				ElimItem elimItem = new ElimItem();
				elimItem.type = eElimType.ET_E_RAINDROP;
				elimItem.poss.Add(new Vector2(row, m));
				elimlist.Add(elimItem);
			}
		}
	}

	/// <summary>
	/// This needs no cross check: runs found in one row never overlap, and different rows share no
	/// cells. With coli 5 and count 5, the run covers columns 4 to 0 and gets ET_FIVE.
	/// </summary>
	private void calMatrixElim_addRowElim(int rowi, int coli, int count, ref List<ElimItem> matrixElims)
	{
		if (count >= 3)
		{
			ElimItem elimItem = new ElimItem();
			for (int i = 0; i < count; i++)
			{
				elimItem.poss.Add(new Vector2(rowi, coli - i - 1));
			}
			if (count == 3)
			{
				elimItem.type = eElimType.ET_THREE;
			}
			else if (count == 4)
			{
				elimItem.type = eElimType.ET_FOUR_HOR;
			}
			else if (count > 4)
			{
				elimItem.type = eElimType.ET_FIVE;
			}
			matrixElims.Add(elimItem);
		}
	}

	/// <summary>
	/// Uses the same merge as calColElim_addcolElim, here against the row items already in
	/// matrixElims.
	/// </summary>
	private void calMatrixElim_addColElim(int rowi, int coli, int count, ref List<ElimItem> matrixElims)
	{
		if (count >= 3)
		{
			bool bFound = false;
			List<int> crossIndexs = new List<int>();
			for (int i = 0; i < count; i++)
			{
				Vector2 pos = new Vector2(rowi - i - 1, coli);
				elimContainPoss(matrixElims, pos, ref crossIndexs);
				if (crossIndexs.Count > 0)
				{
					bFound = true;
					break;
				}
			}
			if (bFound)
			{
				int index = getCrossType(ref matrixElims, crossIndexs, count);
				for (int j = 0; j < count; j++)
				{
					Vector2 item = new Vector2(rowi - j - 1, coli);
					if (!matrixElims[index].poss.Contains(item)) matrixElims[index].poss.Add(item);
				}
				return;
			}
			ElimItem elimItem = new ElimItem();
			for (int k = 0; k < count; k++)
			{
				Vector2 item = new Vector2(rowi - k - 1, coli);
				elimItem.poss.Add(item);
			}
			if (count == 3)
			{
				elimItem.type = eElimType.ET_THREE;
			}
			else if (count == 4)
			{
				elimItem.type = eElimType.ET_FOUR_VER;
			}
			else
			{
				elimItem.type = eElimType.ET_FIVE;
			}
			matrixElims.Add(elimItem);
		}
	}

	/// <summary>
	/// Expects both lists to be non-empty, with rowElim in one row and colElim in one column. It
	/// returns true when both runs include the cell at (row of rowElim[0], column of colElim[0]).
	/// For row run (2,1),(2,2),(2,3) and column run (1,2),(2,2),(3,2), both tests pass at (2,2).
	/// </summary>
	private bool calElimIntersect(List<Vector2> rowElim, List<Vector2> colElim)
	{
		int row = (int)rowElim[0].x;
		int col = (int)colElim[0].y;
		bool bRowHasCol = false;
		for (int i = 0; i < rowElim.Count; i++)
		{
			if ((int)rowElim[i].y == col)
			{
				bRowHasCol = true;
				break;
			}
		}
		bool bColHasRow = false;
		if (bRowHasCol)
		{
			for (int j = 0; j < colElim.Count; j++)
			{
				if ((int)colElim[j].x == row)
				{
					bColHasRow = true;
					break;
				}
			}
		}
		if (bRowHasCol && bColHasRow)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Every special piece on a cell that this round's matches or prop-add items will clear is set
	/// off through addPropElim.
	/// </summary>
	private void calPropElim()
	{
		foreach (ElimItem item in elimlist)
		{
			foreach (Vector2 pos in item.poss)
			{
				GameObject jelly = matrix[(int)pos.x][(int)pos.y];
				if (!(null == jelly))
				{
					eElimPropType elimPropType = getElimPropType(jelly.name);
					// EP_NULL is the plain, non-special piece type.
					if (elimPropType != eElimPropType.EP_NULL)
					{
						addPropElim(new Vector3(pos.x, pos.y), elimPropType);
					}
				}
			}
		}
		foreach (ElimPropAddItem elimpropAdd in elimpropAddlist)
		{
			foreach (Vector2 pos in elimpropAdd.elimposs)
			{
				GameObject jelly = matrix[(int)pos.x][(int)pos.y];
				if (!(null == jelly))
				{
					eElimPropType elimPropType = getElimPropType(jelly.name);
					if (elimPropType != eElimPropType.EP_NULL)
					{
						addPropElim(new Vector3(pos.x, pos.y), elimPropType);
					}
				}
			}
		}
	}

	private void addPropElim(Vector3 pos, eElimPropType proptype)
	{
		ElimPropItem elimPropItem = new ElimPropItem();
		elimPropItem.propPos = pos;
		elimPropItem.type = proptype;
		List<Vector2> poss = new List<Vector2>();
		// Types without a branch, such as rainbow, get an empty poss list but are still recorded.
		if (elimPropItem.type == eElimPropType.EP_LINE_HOR)
		{
			addBombElim_line_hor(pos, ref poss);
		}
		else if (elimPropItem.type == eElimPropType.EP_LINE_VER)
		{
			addBombElim_line_ver(pos, ref poss);
		}
		else if (elimPropItem.type == eElimPropType.EP_CROSS)
		{
			// A radius of 100 never limits a range of 10. The cross hits up to 10 cells each way
			// along its row and column, at most 40 cells.
			addBombElim(pos, ref poss, 10, 100f, bCross: true);
		}
		else if (elimPropItem.type == eElimPropType.EP_CRACKER)
		{
			// A radius of 2.2 keeps offsets with i*i+j*j at most 4.84. That gives the 4
			// neighbours, the 4 diagonals and the 4 cells two away in a straight line, which is 12
			// cells, since an offset such as (2,1) lies at about 2.24.
			addBombElim(pos, ref poss, 10, 2.2f);
		}
		elimPropItem.poss = poss;
		// The item is recorded before its hit cells are examined. The loop below then sets off
		// each hit cell that holds another special piece, so chains resolve depth-first within
		// this call.
		elimproplist.Add(elimPropItem);
		for (int i = 0; i < poss.Count; i++)
		{
			Vector2 hitPos = poss[i];
			GameObject jelly = matrix[(int)hitPos.x][(int)hitPos.y];
			if (!(null == jelly))
			{
				eElimPropType elimPropType = getElimPropType(jelly.name);
				if (elimPropType != eElimPropType.EP_NULL)
				{
					addPropElim(hitPos, elimPropType);
				}
			}
		}
	}

	/// <summary>
	/// Scans a square of side 2*bombrange+1 around pos and skips the centre. bCross keeps only
	/// offsets in the same row or column, and an offset counts when its Euclidean distance is at
	/// most bombrad.
	/// </summary>
	private void addBombElim(Vector3 pos, ref List<Vector2> poss, int bombrange, float bombrad = 10f, bool bCross = false)
	{
		for (int i = -bombrange; i <= bombrange; i++)
		{
			for (int j = -bombrange; j <= bombrange; j++)
			{
				if ((i != 0 || j != 0) && (!bCross || i == 0 || j == 0))
				{
					float distance = Mathf.Sqrt(i * i + j * j);
					if (!(distance > bombrad))
					{
						int posxindex = (int)pos.x + i;
						int posyindex = (int)pos.y + j;
						addBombElim_add(posxindex, posyindex, ref poss);
					}
				}
			}
		}
	}

	/// <summary>
	/// Covers every column of the row except the piece's own. It is bounded by num_col, not by a
	/// range.
	/// </summary>
	private void addBombElim_line_hor(Vector3 pos, ref List<Vector2> poss)
	{
		for (int i = 0; i < num_col; i++)
		{
			if (i != (int)pos.y)
			{
				int posxindex = (int)pos.x;
				int posyindex = i;
				addBombElim_add(posxindex, posyindex, ref poss);
			}
		}
	}

	private void addBombElim_line_ver(Vector3 pos, ref List<Vector2> poss)
	{
		for (int i = 0; i < num_row; i++)
		{
			if (i != (int)pos.x)
			{
				int posxindex = i;
				int posyindex = (int)pos.y;
				addBombElim_add(posxindex, posyindex, ref poss);
			}
		}
	}

	/// <summary>
	/// Rejects a cell that is off the board, blocked or passed on layer 0, or empty. It also
	/// rejects a cell whose jelly name is in elimEle_jellyDestroy, since addEleElim collects those.
	/// A cell already in an elimlist item, or matched by elimPropContainPos, is rejected too. The
	/// result says whether the cell was added.
	/// </summary>
	private bool addBombElim_add(int posxindex, int posyindex, ref List<Vector2> poss)
	{
		if (posxindex < 0 || posxindex >= num_row)
		{
			return false;
		}
		if (posyindex < 0 || posyindex >= num_col)
		{
			return false;
		}
		if (isBlock(0, posxindex, posyindex))
		{
			return false;
		}
		if (isPassed(0, posxindex, posyindex))
		{
			return false;
		}
		GameObject jelly = matrix[posxindex][posyindex];
		if (jelly == null)
		{
			return false;
		}
		if (elimEle_jellyDestroy.Contains(jelly.name))
		{
			return false;
		}
		Vector2 pos = new Vector2(posxindex, posyindex);
		if (elimContainPos(elimlist, pos) != -1)
		{
			return false;
		}
		if (elimPropContainPos(pos) != -1)
		{
			return false;
		}
		poss.Add(pos);
		return true;
	}

	/// <summary>
	/// Collects element cells, whose jelly names are in elimEle_jellyDestroy, into elimelelist.
	/// Normal jellies in matches and prop-add items reach their four orthogonal neighbours through
	/// range 1 with cross. Each prop reaches cells by its type.
	/// </summary>
	private void calEleElim()
	{
		for (int i = 0; i < elimlist.Count; i++)
		{
			for (int j = 0; j < elimlist[i].poss.Count; j++)
			{
				Vector2 pos = elimlist[i].poss[j];
				if (isNormalJelly((int)pos.x, (int)pos.y))
				{
					addEleElim(eElimPropType.EP_NULL, elimlist[i].poss[j], 1, 10f, bcross: true);
				}
			}
		}
		for (int k = 0; k < elimpropAddlist.Count; k++)
		{
			for (int l = 0; l < elimpropAddlist[k].elimposs.Count; l++)
			{
				Vector2 pos = elimpropAddlist[k].elimposs[l];
				if (isNormalJelly((int)pos.x, (int)pos.y))
				{
					addEleElim(eElimPropType.EP_NULL, elimpropAddlist[k].elimposs[l], 1, 10f, bcross: true);
				}
			}
		}
		for (int m = 0; m < elimproplist.Count; m++)
		{
			ElimPropItem elimPropItem = elimproplist[m];
			switch (elimPropItem.type)
			{
			case eElimPropType.EP_LINE_HOR:
				// linetype 0 keeps only offsets with i of 0, meaning the same row up to 10 columns
				// each side. linetype 1 keeps the same column instead.
				addEleElim(elimPropItem.type, elimPropItem.propPos, 10, 10f, bcross: false, 0);
				break;
			case eElimPropType.EP_LINE_VER:
				addEleElim(elimPropItem.type, elimPropItem.propPos, 10, 10f, bcross: false, 1);
				break;
			case eElimPropType.EP_CRACKER:
				// The same 12-cell shape as the cracker in addPropElim.
				addEleElim(elimPropItem.type, elimPropItem.propPos, 10, 2.2f);
				break;
			case eElimPropType.EP_CROSS:
				addEleElim(elimPropItem.type, elimPropItem.propPos, 10, 100f, bcross: true);
				break;
			}
		}
	}

	private void addEleElim(eElimPropType proptype, Vector2 pos, int range, float rad = 10f, bool bcross = false, int linetype = 2)
	{
		for (int i = -range; i <= range; i++)
		{
			for (int j = -range; j <= range; j++)
			{
				// The filters apply in order: the centre, then off-cross offsets when bcross is
				// set, then the line restriction, then the radius.
				if (i == 0 && j == 0)
				{
					continue;
				}
				if (bcross && i != 0 && j != 0)
				{
					continue;
				}
				if (linetype == 0 && i != 0)
				{
					continue;
				}
				if (linetype == 1 && j != 0)
				{
					continue;
				}
				float distance = Mathf.Sqrt(i * i + j * j);
				if (!(distance > rad))
				{
					int row = (int)pos.x + i;
					int col = (int)pos.y + j;
					if (row < 0 || row >= num_row)
					{
						continue;
					}
					if (col < 0 || col >= num_col)
					{
						continue;
					}
					GameObject jelly = matrix[row][col];
					// A cell is taken only if no elimlist item, elimproplist item or earlier
					// elimelelist entry covers it. A cell reached from several sources therefore
					// keeps the proptype of the first.
					if (!(null == jelly) && elimEle_jellyDestroy.Contains(jelly.name))
					{
						Vector3 cellPos = new Vector3(row, col, 0f);
						bool bFound = false;
						for (int k = 0; k < elimlist.Count; k++)
						{
							if (elimlist[k].poss.Contains(cellPos))
							{
								bFound = true;
								break;
							}
						}
						if (!bFound)
						{
							for (int l = 0; l < elimproplist.Count; l++)
							{
								ElimPropItem elimPropItem = elimproplist[l];
								if (elimPropItem.poss.Contains(cellPos))
								{
									bFound = true;
									break;
								}
							}
							if (!bFound)
							{
								for (int m = 0; m < elimelelist.Count; m++)
								{
									Vector2 elePos = elimelelist[m].pos;
									if (elePos == (Vector2)cellPos)
									{
										bFound = true;
										break;
									}
								}
								if (!bFound)
								{
									if (isSameColorEle(jelly))
									{
										// The source cell at pos must hold a jelly whose name is a
										// key of jellyName2Index. An index from 1 to 20 is used as
										// it is, and 0 or below leaves actionIndex unchanged.
										GameObject srcJelly = matrix[(int)pos.x][(int)pos.y];
										int jellyIndex = MagicElim.jellyName2Index[srcJelly.name];
										ele_sameColor sameColor = jelly.GetComponent<ele_sameColor>();
										if (jellyIndex > 0 && jellyIndex <= 20)
										{
											sameColor.actionIndex = jellyIndex;
										}
										else if (jellyIndex > 0)
										{
											// Indices above 20 fold back with modulo 20, so index
											// 101 gives action index 101 % 20 = 1.
											sameColor.actionIndex = jellyIndex % 20;
										}
									}
									ElimEleItem elimEleItem = new ElimEleItem();
									elimEleItem.propType = proptype;
									elimEleItem.pos = new Vector2(row, col);
									elimelelist.Add(elimEleItem);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// First rebuilds rainbowPosList from every base cell named ele_rainbow4(Clone), each with its
	/// mask cells from getmask. Then it passes each match cell, prop-add cell and prop blast cell
	/// to calBaseElim_add.
	/// </summary>
	private void calBaseElim()
	{
		rainbowPosList.Clear();
		for (int i = 0; i < num_row; i++)
		{
			for (int j = 0; j < num_col; j++)
			{
				if (!(baseMatrix[i][j] == null) && baseMatrix[i][j].name == "ele_rainbow4(Clone)")
				{
					sRainbowPosItem item = new sRainbowPosItem();
					item.type = (int)eElimPropType.EP_RAINBOW_4;
					item.objpos = new Vector2(i, j);
					ele_rainbow4 rainbow4 = baseMatrix[i][j].GetComponent<ele_rainbow4>();
					List<Vector2> poss = new List<Vector2>();
					rainbow4.getmask(ref poss);
					item.poss.AddRange(poss);
					rainbowPosList.Add(item);
				}
			}
		}
		for (int k = 0; k < elimlist.Count; k++)
		{
			for (int l = 0; l < elimlist[k].poss.Count; l++)
			{
				Vector2 pos = elimlist[k].poss[l];
				calBaseElim_add(pos);
			}
		}
		for (int m = 0; m < elimpropAddlist.Count; m++)
		{
			for (int n = 0; n < elimpropAddlist[m].elimposs.Count; n++)
			{
				Vector2 pos = elimpropAddlist[m].elimposs[n];
				calBaseElim_add(pos);
			}
		}
		// Only the blast cells in poss are passed. A prop's own propPos reaches calBaseElim_add
		// only if a match or prop-add item also lists it.
		for (int i = 0; i < elimproplist.Count; i++)
		{
			List<Vector2> poss = elimproplist[i].poss;
			for (int j = 0; j < poss.Count; j++)
			{
				Vector2 pos = poss[j];
				calBaseElim_add(pos);
			}
		}
	}
}
