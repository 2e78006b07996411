/*
 * Builds the match board and answers questions about its cells. It keeps three parallel [row][col]
 * grids: matrix for pieces, baseMatrix for floor tiles and upMatrix for overlays, plus matrixPoss
 * for each cell's local position. Start sets spacing and the level reference, then setcube lays
 * out positions and spawns all layers, and adjustcube recolors pieces so the opening board holds
 * no ready matches and at least one color has three pieces. Most queries classify a cell by the
 * name of its GameObject against name or index tables. winAward turns leftover moves into timed
 * particle, transform and elimination steps through Invoke.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public partial class cube : MonoBehaviour {

	
	void Start () {
		
		// Spacing must be set before setcube, because matrixPoss is computed from these values.
		space_width = 1.15f;
		space_height = 1.15f;
		
		bStarting = true;
		bAniming = false;
		
		// levelsc must be assigned before setcube, which returns early without it.
		levelsc = Camera.main.GetComponent<level> ();
		
		setcube ();
		
		// Subscribed only after the board exists, so a manual elimination event never sees a
		// half-built grid.
		levelsc.elimManualEvent += elim_Event_manual;
	}
	
	void Update () {
		// While an animation runs, player input handling in operationUpdate is skipped for the
		// whole frame.
		if(bAniming){
			return;
		}
		
		
			operationUpdate();
	}
	/// <summary>
	/// Fills matrixPoss with the centered cell positions, creates pieces, floor tiles and overlays,
	/// then runs adjustcube and applies the start boosters (startProp). This must run after levelsc
	/// is set, and it does nothing when levelsc is null.
	/// </summary>
	public void setcube(){
		if (null == levelsc) {
			return;
		}
		
		num_row = levelsc.height;
		num_col = levelsc.width;
		
		// Columns are centered: with 8 columns, j=0 gives 1.15*(0-4+0.5) = -4.025 and j=7 gives
		// 4.025. With 7 columns, j=0 gives -3.45 and j=6 gives 3.45.
		for (int i=0; i<num_row; i++) {
			matrixPoss.Add(new List<Vector3>());
			matrix.Add(new List<GameObject>(num_col));
			
			for(int j=0;j<num_col;j++){
				float posx = 0;
				float posy = 0;
				if(num_col%2==0){
					posx = space_width * (j-num_col/2 + 0.5f);
				}
				else{
					posx = space_width * (j-num_col/2);
				}
				// Rows get no half-cell shift for even counts, so 8 rows span -4.6 to 3.45. Row 0
				// is lowest because y grows with i.
				posy = space_height * (i-num_row/2);

				Vector3 pos = new Vector3(posx,posy);
				
				matrixPoss[i].Add(pos);
			}
		}
		
		for(int i=0;i<num_row;i++){
			for(int j=0;j<num_col;j++){
				// An initMatrix value of -1 asks for a weighted random piece. Any other value is a
				// fixed piece index, and 0 leaves the cell empty.
				if(levelsc.initMatrix[i][j] == -1){
					// The slot is added as null first so makejelly_fix can assign matrix[i][j] by
					// index.
					matrix[i].Add(null);
					makeJelly_random(i,j);
				}
				else{
					matrix[i].Add(null);
					makejelly_fix(i,j, levelsc.initMatrix[i][j]);
				}
			}
		}
		
		// Floor tiles and overlays are spawned from their own level grids, after the pieces.
		makebase ();
		makeup ();
		
		// Recoloring runs after every layer exists, because the checks in calMatrixElim can depend
		// on all three grids.
		adjustcube ();

		startProp ();
	}
	/// <summary>
	/// Rebuilds the board from initMatrix. Existing pieces are destroyed first, adjustcube runs
	/// again, and the floor tiles and overlays are then rebuilt.
	/// </summary>
	public void resetcube(){
	



		// Only the pieces are destroyed here. Their slots are overwritten by makejelly_fix, and
		// matrixPoss is reused because the board size has not changed.
		for (int i=0; i<num_row; i++) {
			for(int j=0;j<num_col;j++){
				if(matrix[i][j]==null)
					continue;

				Destroy(matrix[i][j]);
			}
		}

		for(int i=0;i<num_row;i++){
			for(int j=0;j<num_col;j++){
					if(levelsc.initMatrix[i][j] == -1){
						makeJelly_random(i,j);
					}
					else{
						makejelly_fix(i,j, levelsc.initMatrix[i][j]);

					}

			}
		}

		adjustcube ();

		fixmove ();

		// Both layers are emptied completely because makebase and makeup append new rows; without
		// the Clear calls, the row count would double.
		for (int i=0; i<num_row; i++) {
			for(int j=0;j<num_col;j++){
				Destroy(baseMatrix[i][j]);
				Destroy(upMatrix[i][j]);
			}
			baseMatrix[i].Clear();
			upMatrix[i].Clear();
		}
		baseMatrix.Clear ();
		upMatrix.Clear ();
		
		makebase ();
		makeup ();
	}
	/// <summary>
	/// Counts each plain color (index%20 over positive indexes), sorts cells into stick-sweet cells
	/// and everything else, then breaks up runs found by calMatrixElim(true).
	/// </summary>
	void adjustcube(){
		List<int> count = new List<int>(new int[20]);
		List<Vector2> randomlist = new List<Vector2> (); //普通泡泡
		List<Vector2> randomlist_other = new List<Vector2> ();//其他

		
		for (int i=0; i<num_row; i++) {
			for ( int j=0; j<num_col;j++){
				if(matrix[i][j]==null){
					randomlist_other.Add(new Vector2(i,j));
				}
				else{
					int index = MagicElim.jellyName2Index[matrix[i][j].name];
					if(index>0){ //normal jelly
						count[index%20]++;
					}
					else if(index==constI_ele_stickSweet1 || index == constI_ele_stickSweet2 || index == constI_ele_stickSweet3){
						randomlist.Add(new Vector2(i,j));
					}
					else{
						randomlist_other.Add(new Vector2(i,j));
					}
				}//end of if...else
			}//end of for j ...
		}//end of for i ..
		
		// If no color has at least three pieces, one cell becomes a random plain color. A
		// stick-sweet cell is preferred, and any other cell, including an empty one, is used
		// otherwise.
		bool bneedTransform = true;
		for (int i=0; i<count.Count; i++) {
			if(count[i]>=3){
				bneedTransform = false;
				break;
			}
		}

		if(bneedTransform){
			Vector2 pos;
			if(randomlist.Count>0){
				int randIndex = UnityEngine.Random.Range(0,randomlist.Count);
				pos = randomlist[randIndex];
			}
			else{
				int randIndex = UnityEngine.Random.Range(0,randomlist_other.Count);
				pos = randomlist_other[randIndex]; 
			}

			transformObj_manual((int)pos.x, (int)pos.y,getRandomJellyIndex(true), false);
		}
		
		// With true, calMatrixElim fills elimlist and elimpropAddlist with the runs present on the
		// fresh board, and the loops below recolor cells to break them.
		calMatrixElim (true);
		
		for (int i=0; i<elimlist.Count; i++) {
			List<Vector2> item = elimlist[i].poss;
			int type = 0;
			// type is 1 when the first two cells share y, that is, the run goes along a column.
			if(item[0].y==item[1].y){
				type = 1;
			}
			// Recoloring the middle cell splits a run of 3 to 5 into parts shorter than three. For
			// 5 cells this is item[2].
			Vector2 middle = item[item.Count/2];
			adjustcube_jelly(middle,type);
		}

		for (int i=0; i<elimpropAddlist.Count; i++) {
			List<Vector2> item = elimpropAddlist[i].elimposs;
			eElimPropType proptype = elimpropAddlist[i].type;
			// A cross shape is split into its row part and its column part, and each part is
			// broken on its own.
			if(proptype == eElimPropType.EP_CROSS){
				List<Vector2> rowItem = new List<Vector2>();
				List<Vector2> colItem = new List<Vector2>();
				adjustcube_getcrossline(item, ref rowItem, ref colItem);
				adjustcube_line(rowItem);
				adjustcube_line(colItem);
			}else{
				adjustcube_line(item);
			}
		}
	}
	/// <summary>
	/// Recolors every third cell starting at the third, so no three untouched cells stay in a row.
	/// A 4-cell line changes item[2], a 7-cell line changes item[2] and item[5], and 9 or more
	/// change 2, 5 and 8. item must hold at least two cells.
	/// </summary>
	void adjustcube_line(List<Vector2> item){
		int type = 0;
		if (item [0].y == item [1].y) {
			type = 1;
		}
		if (item.Count <= 5) {
			Vector2 middle = item [item.Count / 2];
			adjustcube_jelly(middle,type);
		}
		else if (item.Count <= 8) {
			adjustcube_jelly(item[2], type);
			adjustcube_jelly(item[5], type);
		}
		else {
			adjustcube_jelly(item [2], type);
			adjustcube_jelly(item [5], type);
			adjustcube_jelly(item [8], type);
		}
	}
	/// <summary>
	/// Replaces the piece at pos with the first level color that differs from itself and from its
	/// four orthogonal neighbors. If every level color is taken, the piece is left as it is. A
	/// neighbor that is a rainbow ice piece counts with its current color. A neighbor missing from
	/// the name table, or an empty neighbor, leaves its slot at 0.
	/// </summary>
	void adjustcube_jelly(Vector2 pos, int type){
		GameObject self = matrix [(int)pos.x] [(int)pos.y];

		if (self == null)
			return;
		if (!MagicElim.jellyName2Index.ContainsKey(self.name))
			return;

		int selfindex = MagicElim.jellyName2Index [self.name] ;
		// Only the color part is compared. Special pieces share a color with index%20, so for
		// example 23 and 3 count as the same color.
		selfindex %= 20;

		int first = 0;
		int second = 0;
		int third = 0; 
		int fourth = 0;
		if (((int)pos.x - 1) >= 0 && matrix[(int)pos.x - 1][(int)pos.y] != null && MagicElim.jellyName2Index.ContainsKey(matrix[(int)pos.x - 1][(int)pos.y].name)) {
			first = MagicElim.jellyName2Index [matrix [(int)pos.x - 1] [(int)pos.y].name];
			// A neighbor with a non-positive table index other than rainbow ice keeps that raw
			// value, which is compared against level colors as it stands.
			if (first > 0) {
				first %= 20;
			} else {
				if(matrix [(int)pos.x - 1] [(int)pos.y].name == constStr_ele_rainbowIce ){
					first = matrix [(int)pos.x - 1] [(int)pos.y].GetComponent<ele_rainbowIce>().curColorIndex;
				}
			}
		}
		if (((int)pos.x + 1) < num_row && matrix[(int)pos.x + 1][(int)pos.y] != null && MagicElim.jellyName2Index.ContainsKey(matrix[(int)pos.x + 1][(int)pos.y].name)) {
			second = MagicElim.jellyName2Index [matrix [(int)pos.x + 1] [(int)pos.y].name];
			if (second > 0) {
				second %= 20;
			} else {
				if(matrix [(int)pos.x + 1] [(int)pos.y].name == constStr_ele_rainbowIce ){
					second = matrix [(int)pos.x + 1] [(int)pos.y].GetComponent<ele_rainbowIce>().curColorIndex;
				}
			}
		}
		if (((int)pos.y - 1) >= 0 && matrix[(int)pos.x][(int)pos.y - 1] != null && MagicElim.jellyName2Index.ContainsKey(matrix[(int)pos.x][(int)pos.y - 1].name)) {
			fourth = MagicElim.jellyName2Index [matrix [(int)pos.x] [(int)pos.y - 1].name];
			if (fourth > 0) {
				fourth %= 20;
			} else {
				if(matrix[(int)pos.x][(int)pos.y - 1].name == constStr_ele_rainbowIce ){
					fourth = matrix [(int)pos.x] [(int)pos.y - 1].GetComponent<ele_rainbowIce>().curColorIndex;
				}
			}
		}
		if (((int)pos.y + 1) < num_col && matrix[(int)pos.x][(int)pos.y + 1] != null && MagicElim.jellyName2Index.ContainsKey(matrix[(int)pos.x][(int)pos.y + 1].name)) {
			third = MagicElim.jellyName2Index [matrix [(int)pos.x] [(int)pos.y + 1].name];
			if (third > 0) {
				third %= 20;
			} else {
				if(matrix [(int)pos.x] [(int)pos.y + 1].name == constStr_ele_rainbowIce){
					third = matrix [(int)pos.x] [(int)pos.y + 1].GetComponent<ele_rainbowIce>().curColorIndex;
				}
			}
		}

		// Example: self 3, neighbors 1, 3, 5 and 0, level colors [1,2,3,4,5]; index 1 is skipped,
		// and 2 is chosen.
		for (int i=0; i< levelsc.jellytype.Count; i++) {
			int index = levelsc.jellytype[i].index;
			if( index ==selfindex ){ continue; }
			if( index ==first ){ continue; }
			if( index ==second ){ continue; }
			if( index ==third ){ continue; }
			if( index ==fourth ){ continue; }

			// The new piece is stored in matrix at once, so later adjustcube_jelly calls compare
			// against the new color.
			Destroy(self);
			makejelly_fix((int)pos.x,(int)pos.y,index);
			break;
		}
	}
	/// <summary>
	/// Splits a cross-shaped cell list in order. If the first two cells share a row, the leading
	/// cells in that row go to rowitem and the rest to colitem; otherwise the leading cells in
	/// item[0]'s column go to colitem and the rest to rowitem. Example:
	/// [(2,1),(2,2),(2,3),(3,2),(4,2)] gives row [(2,1),(2,2),(2,3)] and col [(3,2),(4,2)].
	/// </summary>
	void adjustcube_getcrossline(List<Vector2> item, ref List<Vector2> rowitem, ref List<Vector2> colitem){
		int rowindex = -1;
		int colindex = -1;
	
		if(item[0].x == item[1].x){
			if(item[0].y != item[1].y){
				rowindex = (int)item[0].x;
				int i=0;
				for(;i<item.Count;i++){
					if(item[i].x == rowindex){
						rowitem.Add(item[i]);
					}else{
						break;
					}
				}
				
				for(;i<item.Count;i++){
					colitem.Add(item[i]);
				}
				
				return;
			}
		}
		
		colindex = (int)item[0].y;
		int j=0;
		for(;j<item.Count;j++){
			if(item[j].y == colindex){
				colitem.Add(item[j]);
			}else{
				break;
			}
		}
		
		for(;j<item.Count;j++){
			rowitem.Add(item[j]);
		}
	}
	void makeJelly_random(int row, int col){
		makejelly_fix (row, col, getRandomJellyIndex());
	}
	/// <summary>
	/// Weighted pick over levelsc.jellytype. With weights 3, 5 and 2, the sum is 10 and rand is in
	/// 1..10; rand=4 passes running sum 3 and stops at 8, so the second entry is chosen.
	/// </summary>
	int getRandomJellyIndex(bool bnormalJelly = false){
		int weightsum = 0;
		for(int i=0;i<levelsc.jellytype.Count;i++){
			weightsum += levelsc.jellytype[i].randNumber;
		}
		int rand = UnityEngine.Random.Range (1, weightsum+1);

		int runningsum = 0;
		int index = 1;
		for(int i=0;i<levelsc.jellytype.Count;i++){
			level.jellytypeItem item = levelsc.jellytype[i];
			runningsum += item.randNumber;
			if(runningsum >= rand){
				index = item.index;
				break;
			}
		}
		// The chosen index is kept if it is 0..8, or if it is a start element and bnormalJelly is
		// false. Otherwise the first level type's index is used.
		if(index >= 0 && index <= 8 || (isStartEle(index) && !bnormalJelly) ){
		}else{
			index = levelsc.jellytype[0].index;
		}
		return index;
	}
	/// <summary>
	/// Maps a piece index to a prefab by range. The else-if order matters, since most branches test
	/// only their upper bound. Negative indexes go through index_data2ele. 1..20 go through
	/// index_data2obj, and 21..40 use cracker slot index-21, so 23 uses slot 2. Unmatched values
	/// fall back to prefab_jellys[0].
	/// </summary>
	void makejelly_fix(int row, int col, int index){
		GameObject obj = null;
		if(index<0){
			obj = Instantiate (prefab_elements [index_data2ele [index]]);
		}else if(index == 0){
			// Index 0 clears the cell and spawns nothing.
			Destroy(matrix[row][col]);
			matrix[row][col] = null;
			return;
		}else if(index <= 20){
			obj = Instantiate (prefab_jellys [index_data2obj[index]]);
		}else if(index <= 40){
			obj = Instantiate (prefab_jellyCrackers [ index-21 ]);
		}else if(index>=constI_jellyCross_green && index <=100){
			obj = Instantiate (prefab_jellyCross [ index-constI_jellyCross_green]);
		}else if(index>=constI_jellyLineHor_green && index <=120){
			obj = Instantiate (prefab_jellyLine_hor [ index-constI_jellyLineHor_green]);
		}else if(index>=constI_jellyLineVer_green && index <=140){
			obj = Instantiate (prefab_jellyLine_ver [ index-constI_jellyLineVer_green]);
		}else if(index>=constI_jellyChain_green && index <=300){
			// Chain prefabs are grouped in blocks of eight per band of twenty indexes, picked by
			// (index%20)-1 inside the band.
			int band = (index-constI_jellyEffect_Max)/20;
			obj = Instantiate (prefab_jellyChains [(index%20)-1+(band*8)]);
		}else if(index>=constI_ele_can_green && index <=320){
			obj = Instantiate (prefab_jellyCan [ index-constI_ele_can_green ]);
		}else if(index>=constI_ele_lightning_green && index <=420){
			obj = Instantiate (prefab_eleLightning [ index-constI_ele_lightning_green]);
		}else if(index>=constI_ele_lightning_green_stop && index <=440){
			obj = Instantiate (prefab_eleLightning[ index-constI_ele_lightning_green_stop+8]);
		}else if(index >= constI_jelly_piece_green && index <= 600){
			obj = Instantiate (prefab_jellyPieces[index-constI_jelly_piece_green]);
		}else{
			obj = Instantiate (prefab_jellys [0]);
		}

		// Pieces are parented to the board and placed at local cell positions, so moving the board
		// moves them all.
		obj.transform.SetParent(transform);
		obj.transform.localPosition = matrixPoss [row] [col];

		matrix[row][col] = obj;
	}
	void makebase(){
		for ( int i=0; i<num_row; i++) {
			baseMatrix.Add(new List<GameObject>(num_col));
			for( int j=0; j<num_col; j++){
				baseMatrix[i].Add(null);
				makebase_fix(i, j, levelsc.baseMatrix[i][j]);
			}
		}
	}

	/// <summary>
	/// Index 0 means no floor tile, and the slot stays null. Other values are mapped to a prefab
	/// slot through index_data2baseEle.
	/// </summary>
	void makebase_fix(int rowi, int coli, int index){
		if (index == 0)
			return;
		int prefabindex = index_data2baseEle[index];
		
		GameObject prefab = prefab_base_elements [prefabindex];
		GameObject obj = Instantiate (prefab);
		obj.transform.SetParent(transform);
		obj.transform.localPosition = matrixPoss [rowi] [coli];

		
		baseMatrix [rowi] [coli] = obj;
	}

	void makeup(){
		for ( int i=0; i<num_row; i++) {
			upMatrix.Add(new List<GameObject>(num_col));
			for( int j=0; j<num_col; j++){
				upMatrix[i].Add(null);
				makeup_fix(i, j, levelsc.upMatrix[i][j]);
			}
		}
	}
	
	/// <summary>
	/// Same pattern as makebase_fix, for the overlay layer and index_data2upEle.
	/// </summary>
	void makeup_fix(int rowi, int coli, int index){
		if (index == 0)
			return;
		int prefabindex = index_data2upEle[index];
		
		GameObject prefab = prefab_up_elements [prefabindex];
		GameObject obj = Instantiate (prefab);
		obj.transform.SetParent(transform);
		obj.transform.localPosition = matrixPoss [rowi] [coli];
		
		
		upMatrix [rowi] [coli] = obj;
	}


	/// <summary>
	/// Returns the (row, col) cell under a world point in x and y, or (-1,-1) if none. Local cell
	/// positions are made world positions by adding transform.position only. Bounds are strict, so
	/// a point exactly on a cell edge matches neither cell.
	/// </summary>
	public Vector3 getcubepositon(Vector3 pos){
		Vector3 cell = new Vector3();
		cell.x = cell.y = -1;
		
		for (int i=0; i<num_row; i++) {
			bool bfind = false;
			for(int j=0;j<num_col;j++){
				Vector3 worldpos = matrixPoss[i][j];
				worldpos += transform.position;

				if(pos.x < worldpos.x+space_width/2 && pos.x > worldpos.x-space_width/2
				   && pos.y < worldpos.y+space_height/2 && pos.y > worldpos.y-space_height/2)
				{
					cell.x = i;
					cell.y = j;
					bfind = true;
					break;
				}
			}
			if(bfind)
				break;
		}
		return cell;
	}
	/// <summary>
	/// Gives how far a piece sits from its home cell: along x for type 0, otherwise along y. A
	/// piece at local x 1.0 in a cell at 1.15 gives -0.15. An empty cell gives 0.
	/// </summary>
	public float getOffset(int type, int row, int col){
		GameObject obj = matrix [row] [col];
		if (null == obj) {
			return 0;
		}
		Vector3 objpos = obj.transform.localPosition;
		Vector3 pos = matrixPoss[row][col];
		
		float offset = 0;
		if (type == 0) {
			offset = objpos.x - pos.x;
		} else {
			offset = objpos.y - pos.y;
		}
		return offset;
	}
	
	bool isNormalJelly(int row, int col){
		if(row<0 || row>=num_row || col<0 || col>=num_col){
			return false;
		}
		if(matrix[row][col] == null){
			return false;
		}
		if( normalJellyNames.Contains(matrix[row][col].name) ){
			return true;
		}
		return false;
	}
	bool isNormalJelly(GameObject obj){
		if (null == obj) {
			return false;
		}
		if (normalJellyNames.Contains (obj.name)) {
			return true;
		}
		return false;
	}
	
	
	public bool isBlock(int row, int col){
		return isBlock (0, row, col);
	}
	/// <summary>
	/// Out-of-range cells count as blocking, so scans stop at the board edge. An empty cell never
	/// blocks. type 0 checks the row block list and any other type checks the column list.
	/// </summary>
	public bool isBlock(int type, int row, int col){
		if(row<0 || row>=num_row || col<0 || col>=num_col){
			return true;
		}
		if(matrix[row][col] == null){
			return false;
		}
		if(type == 0){
			for(int i=0;i<blockNames_row.Length; i++){
				if(matrix[row][col].name == blockNames_row[i])
					return true;
			}
		}else{
			for(int i=0;i<blockNames_col.Length; i++){
				if(matrix[row][col].name == blockNames_col[i])
					return true;
			}
		}
		
		return false;
	}
	public bool isBlockEle(int row, int col){
		return isBlockEle (0, row, col);
	}
	/// <summary>
	/// Like isBlock, but checks blocking names in all three layers. A cell is free only if none of
	/// its layer objects has a blocking name.
	/// </summary>
	public bool isBlockEle(int type, int row, int col){
		if(row<0 || row>=num_row || col<0 || col>=num_col){
			return true;
		}
		if(matrix[row][col] == null && baseMatrix[row][col] == null && upMatrix[row][col]==null){
			return false;
		}
		if(type == 0){
			for(int i=0;i<blockEleNames_row.Length; i++){
				if(matrix[row][col] != null && matrix[row][col].name == blockEleNames_row[i])
					return true;
				if(baseMatrix[row][col] != null && baseMatrix[row][col].name == blockEleNames_row[i])
					return true;
				if(upMatrix[row][col] != null && upMatrix[row][col].name == blockEleNames_row[i])
					return true;
			}
		}else{
			for(int i=0;i<blockEleNames_col.Length; i++){
				if(matrix[row][col] != null && matrix[row][col].name == blockEleNames_col[i])
					return true;
				if(baseMatrix[row][col] != null && baseMatrix[row][col].name == blockEleNames_col[i])
					return true;
				if(upMatrix[row][col] != null && upMatrix[row][col].name == blockEleNames_col[i])
					return true;
			}
		}
		
		return false;
	}
	
	public bool isPassed(int row, int col){
		return isPassed (0, row, col);
	}
	/// <summary>
	/// Expects in-range indices, unlike isBlock. An empty cell is never passable.
	/// </summary>
	public bool isPassed(int type, int row, int col){
		if(matrix[row][col] == null){
			return false;
		}
		
		if(type == 0){
			for(int i=0;i<passNames_row.Length; i++){
				if(matrix[row][col].name == passNames_row[i])
					return true;
			}
		}else{
			for(int i=0;i<passNames_col.Length; i++){
				if(matrix[row][col].name == passNames_col[i])
					return true;
			}
		}
		return false;
	}
	public bool isPassedEle(int row, int col){
		// Returns true if any layer's object name is in passEleNames.
		if(matrix[row][col] == null && baseMatrix[row][col] == null && upMatrix[row][col]==null){
			return false;
		}
		
		for(int i=0;i<passEleNames.Length; i++){
			if(matrix[row][col] != null && matrix[row][col].name == passEleNames[i])
				return true;

			if(baseMatrix[row][col] != null && baseMatrix[row][col].name == passEleNames[i])
				return true;

			if(upMatrix[row][col] != null && upMatrix[row][col].name == passEleNames[i])
				return true;
		}

		
		return false;
	}
	public bool isFallingEle(int row, int col){
		GameObject obj = matrix [row] [col];
		if (null == obj) {
			return false;
		}
		if(obj.name == constStr_ele_rainDrop){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false for a null cell. It returns true only when the piece's name is listed in
	/// emptyNames.
	/// </summary>
	public bool isEmpty(int row, int col){
		if(null == matrix[row][col]){
			return false;
		}
		for(int i=0;i<emptyNames.Length; i++){
			if(matrix[row][col].name == emptyNames[i])
				return true;
		}
		
		return false;
	}
	bool isNormalEle(int rowi, int coli){
		if(null == matrix[rowi][coli]){
			return false;
		}
		if(normalEleNames.Contains(matrix[rowi][coli].name)){
			return true;
		}
		return false;
	}
	bool isBaseEle(int rowi, int coli){
		if(null == baseMatrix[rowi][coli]){
			return false;
		}
		if(baseEleNames.Contains(baseMatrix[rowi][coli].name)){
			return true;
		}
		return false;
	}
	bool isBaseMultiEle(int rowi, int coli){
		if(null == baseMatrix[rowi][coli]){
			return false;
		}
		if(baseMultiEleNames.Contains(baseMatrix[rowi][coli].name)){
			return true;
		}
		return false;
	}
	bool isUpEle(int rowi, int coli){
		GameObject obj = upMatrix[rowi][coli];
		if(null == obj){
			return false;
		}
		return true;
	}
	bool isChainJelly(GameObject ele){
		if(null == ele){
			return false;
		}
		if(chainJellyNames.Contains(ele.name)){
			return true;
		}
		return false;
	}
	bool isCanEle(GameObject ele){
		if(null == ele){
			return false;
		}
		if(canEleNames.Contains(ele.name)){
			return true;
		}
		
		return false;
	}
	bool isSameColorEle(GameObject ele){
		if (null == ele) {
			return false;
		}
		if(samecolorEleNames.Contains(ele.name)){
			return true;
		}
		return false;
	}
	bool isLightningEle(GameObject ele){
		if (null == ele) {
			return false;
		}
		if(lightningEleNames.Contains(ele.name)){
			return true;
		}
		return false;
	}
	bool isLightningStopEle(GameObject ele){
		if (null == ele) {
			return false;
		}
		if(lightningStopEleNames.Contains(ele.name)){
			return true;
		}
		return false;
	}
	bool isJellyPieceEle(GameObject ele){
		if (null == ele) {
			return false;
		}
		if(jellyPieceNames.Contains(ele.name)){
			return true;
		}
		return false;
	}
	
	bool isJellyLineIndex_hor(int index){
		if(jellyLineHorIndexes.Contains(index)){
			return true;
		}
		return false;
	}
	bool isJellyLineIndex_ver(int index){
		if(jellyLineVerIndexes.Contains(index)){
			return true;
		}
		return false;
	}
	bool isJellyCrackerIndex(int index){
		if(jellyCrackerIndexes.Contains(index)){
			return true;
		}
		return false;
	}
	bool isJellyCrossIndex(int index){
		if (jellyCrossIndexes.Contains(index)) {
			return true;
		}
		return false;
	}

	public bool canDestroy(int row, int col){
		return canDestroy (matrix[row][col]);
	}
	/// <summary>
	/// A null object counts as destroyable, so empty cells never stop a destroy check.
	/// </summary>
	public bool canDestroy(GameObject obj){
		if (null == obj) {
			return true;
		}
		for (int i=0; i<destroyNames.Length; i++) {
			if(obj.name == destroyNames[i])
				return true;
		}
		return false;
	}
	public bool canSelfTransform(GameObject obj){
		if (null == obj) {
			return false;
		}
		for (int i=0; i<selfTransformNames.Length; i++) {
			if(obj.name == selfTransformNames[i])
				return true;
		}
		return false;
	}
	bool isStartEle(GameObject obj){
		if (null == obj) {
			return false;
		}
		
		if (startEleName.Contains (obj.name)) {
			return true;
		}
		return false;
	}
	bool isStartEle(int eleIndex){
		if (startEleIndex.Contains (eleIndex)) {
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Spends leftover moves, up to 10 of them, on random plain pieces, one move per
	/// piece. It then starts the particle flight, the transform after 0.5 s and the elimination
	/// after 1.2 s. It returns false when no moves or no plain pieces remain.
	/// </summary>
	bool winAward(){
		if( levelsc.leftStep<=0 ){
			return false;
		}

		awardAnimList.Clear ();

		List<Vector2> randomlist = new List<Vector2> ();
		for (int i=0; i<num_row; i++) {
			for ( int j=0; j<num_col;j++){
				if(isNormalJelly(i,j)){
					randomlist.Add (new Vector2(i,j));
				}
			}//end of for j ...
		}//end of for i ..
		if (randomlist.Count == 0) {
			return false;
		}
		
		// Each pick is removed from randomlist, so one award never lands on the same cell twice.
		for (int i=0; (levelsc.leftStep>0 && i<10 && randomlist.Count>0); i++) {

			// Stops when the plain pieces run out; the moves left are spent in the next round.
			int rand = UnityEngine.Random.Range (0, randomlist.Count);
			Vector2 pos = randomlist [rand];
			
			randomlist.RemoveAt (rand);
			
			awardlist.Add (pos);
			levelsc.leftStep--;
		}
		
		// The step display is refreshed once, after all moves for this round are deducted.
		levelsc.event_setstep ();
		for (int i=0; i<awardlist.Count; i++) {
			
			CAwardAnimItem animitem = new CAwardAnimItem();
			
			Vector2 item = awardlist [i];
			// The target is the cell's position plus the board's local position, in the same space
			// as the particle's start point.
			animitem.destPos = (Vector2)matrixPoss [(int)item.x] [(int)item.y];
			animitem.destPos += (Vector2)transform.localPosition;
			animitem.particle = Instantiate(prefab_awardPosParticle);

			// Every particle starts at the same fixed point and flies to its own cell.
			animitem.particle.transform.localPosition = new Vector3(-3.4f, 6.6f);
			
			awardAnimList.Add(animitem);
		}
		awardAnimDelta ();
		// The timings are staggered so pieces transform at 0.5 s while particles are still flying,
		// and eliminate at 1.2 s.
		Invoke ("transformAward", 0.5f);
		Invoke ("eliminateAward", (12.0f / 10.0f));

		
		audioSc.playgame_awardEffect ();
		return true;
	}
	/// <summary>
	/// Moves each award particle 0.4 units per call toward its target. When movetoDest_linear
	/// returns false, the particle is stopped and dropped from the list. The index is not advanced
	/// after a removal, because RemoveAt shifts the next item into slot i.
	/// </summary>
	void awardAnimDelta(){
		bool bnotDone = false;
		for(int i=0; i<awardAnimList.Count;){
			Vector2 dest = awardAnimList[i].destPos;
			GameObject particle = awardAnimList[i].particle;

			if(!MagicElim.movetoDest_linear(ref particle, dest, 10.0f/25.0f)){
				awardAnimList[i].particle.GetComponent<ParticleSystem>().Stop();
				awardAnimList.RemoveAt(i);
			}else{
				bnotDone = true;
				i++;
			}
		}

		if(bnotDone){
			// The method schedules itself again about once per 1/60 s while any particle is still
			// moving, and stops when the list is empty.
			Invoke ("awardAnimDelta", 0.016666668f);		
		}
	}
	bool isBadEle(Vector2 pos){
		GameObject obj = matrix [(int)pos.x] [(int)pos.y];
		if (null == obj) {
			return false;
		}
		if(badEleNames.Contains(obj.name)) return true;

		return false;
	}
	/// <summary>
	/// Finds the unbroken run of rows around rowindex in one column, bounded by a column block, a
	/// blocking element in any layer, or a rain drop. Example: with 9 rows, rowindex 4 and blockers
	/// at rows 1 and 7, the result is 2..6. If the start cell itself blocks, the result is the
	/// empty range rowindex+1..rowindex-1.
	/// </summary>
	void getBoundary_col(int rowindex, int colindex, ref int startrow, ref int endrow){
		startrow = 0;
		endrow = num_row - 1;
		for (int i=rowindex; i>=0; i--) {
			if(isBlock(1, i, colindex) || isBlockEle(1, i, colindex) || isFallingEle(i, colindex)){
				startrow = i+1;
				break;
			}
		}
		for (int i=rowindex; i<num_row; i++) {
			if(isBlock(1, i, colindex) || isBlockEle(1, i, colindex) || isFallingEle(i, colindex)){
				endrow = i-1;
				break;
			}
		}
	}
	/// <summary>
	/// Same scan along a row, using the row block lists (type 0), to give the startcol..endcol run
	/// around colindex.
	/// </summary>
	void getBoundary_row(int rowindex, int colindex, ref int startcol, ref int endcol){
		startcol = 0;
		endcol = num_col - 1;
		for (int i=colindex; i>=0; i--) {
			if(isBlock(0, rowindex, i) || isBlockEle(0, rowindex, i) || isFallingEle(rowindex, i)){
				startcol = i+1;
				break;
			}
		}
		for (int i=colindex; i<num_col; i++) {
			if(isBlock(0, rowindex, i) || isBlockEle(0, rowindex, i) || isFallingEle(rowindex, i)){
				endcol = i-1;
				break;
			}
		}
	}




}
