/*
 * Holds the state of one level. At Start it loads the level data and copies it into board
 * matrices, targets, star scores, jelly types and spawn positions, then tracks remaining steps,
 * time and score. Other components raise board and prop events through the event_* methods, which
 * forward to any handlers that subscribed. judgeEnd decides win or loss from targets and steps,
 * and the gameOver methods show the end dialog. The scene methods move to the select screen,
 * retry, or go to the next stage, spending power where the player has enough.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class level : MonoBehaviour 
{
	//-------------------------------------------------------------------------------
	public enum eOpMode
	{
		OM_NULL,
		OM_GAMING,
		OMPROP_SWAP,
		OMPROP_CROSS,
		OMPROP_COLOR,
		OMPROP_SINGLE,
		OMPROP_BOMB
		
	}

	//--------------------
	// <[type],[index],[startindex],[endindex],[direction],[delta]>
	// type: 类型, =0,纵向移动   =1,横向移动
	//==============================================================================
	public delegate void movecubeDele( int type, int index, int startindex, int endindex, int direction, float delta );
	//==============================================================================
	public delegate void movestopcubeBeforeDele( int type, int rowi, int coli, float offset );
	public delegate void movestopcubeAfterDele( int type, int index );
	//==============================================================================
	public delegate void elimDele();
	public delegate void elimManualDele();
	//==============================================================================
	public delegate void prop_addStepDele();
	public delegate void prop_addTimeDele();
	public delegate void prop_crossDele();
	public delegate void prop_colorDele();
	public delegate void prop_singleDele();
	public delegate void prop_swapDele();
	public delegate void prop_bombDele();
	//==============================================================================
	public delegate void setstepDele();

	//--------------------
	// <[type],[rowi],[coli],[offset]>
	// type: 类型, =0,纵向移动   =1,横向移动
	//--------------------
	// <[type],[index]>
	// type: 类型, =0,纵向移动   =1,横向移动
	//++++++++++++++++++++

	public struct jellytypeItem
	{
		/// <summary>
		/// One entry is made for each pair of jellyIndexes and jellyRands from the level data,
		/// matched by position.
		/// </summary>
		public int index;
		public int randNumber;
	};


	public class targetItem
	{
		public int targetindex;
		public int number;
		/// <summary>
		/// Starts equal to number. judgeEnd treats the level as won once every target's leftNumber
		/// is 0 or below.
		/// </summary>
		public int leftNumber;
	}


	//--------------------
	public string levelDataDir;

	//--------------------
	public GameObject gameEndDlg_Win;
	public GameObject gameEndDlg_Lose;

	//--------------------
	public int width = 9;
	public int height = 9;
	//--------------------
	public int step = 99;
	/// <summary>
	/// Set to step by readData. levelProp's useStepImp adds 5 to it, and judgeEnd reports a loss at
	/// 0 or below.
	/// </summary>
	public int leftStep;
	public List<targetItem> target = new List<targetItem>();
	public List<int> starScore = new List<int>();
	public List<jellytypeItem> jellytype = new List<jellytypeItem>();

	//--------------------
	public int time;
	public int leftTime;

	//--------------------
	public List<Vector2> fallPosition = new List<Vector2>();

	//--------------------
	public List<List<int> > initMatrix = new List<List<int> >();
	/// <summary>
	/// Uses the same row layout as initMatrix, with row 0 as the bottom row, and is filled with 0
	/// when the level file has fewer than width*height entries; upMatrix follows the same rules.
	/// </summary>
	public List<List<int> > baseMatrix = new List<List<int> >();
	public List<List<int> > upMatrix = new List<List<int> >();

	//--------------------
	int _score;
	//--------------------
	public int score
	{
		get
		{
			// _score is private and is changed only by resetScore and addScore.
			return _score;
		}
	}
	//-------------------------------------------------------------------------------

	public bool bGameOver;

	//--------------------
	public eOpMode curMode = eOpMode.OM_GAMING;

	//--------------------
	public audioManager_game audioSc;

	//--------------------
	public event movecubeDele movecubeEvent;
	//--------------------
	public event movestopcubeBeforeDele movestopcubeBeforeEvent;
	public event movestopcubeAfterDele movestopcubeAfterEvent;
	//--------------------
	public event elimDele elimEvent;
	public event elimManualDele elimManualEvent;
	//-------------------
	public event prop_addStepDele prop_addStepEvent;
	public event prop_addTimeDele prop_addTimeEvent;
	public event prop_crossDele prop_crossEvent;
	public event prop_colorDele prop_colorEvent;
	public event prop_singleDele prop_singleEvent;
	public event prop_swapDele prop_swapEvent;
	public event prop_bombDele prop_bombEvent;
	//--------------------
	public event setstepDele setstepEvent;

	//--------------------
	void Start () 
	{
		bGameOver = false;

		// When curLevelDir is empty, the level is read from the inspector field levelDataDir;
		// otherwise the one-argument readLevel is used. Either call has to fill Data.leveldata
		// before readData runs.
		if ( MagicElim.curLevelDir == string.Empty )
		{
			Data.readLevel( levelDataDir, false );
		}
		else
		{
			Data.readLevel( false );
		}

		curMode = eOpMode.OM_GAMING;

		readData();
	}

	//--------------------
	void Update () 
	{
	
	}

	//--------------------
	void readData()
	{
		//--------------------
		width = Data.leveldata.width;
		// These sizes from the file shape every matrix built below and index the flat source
		// arrays.
		height = Data.leveldata.height;
		//--------------------
		step = Data.leveldata.step;
		//--------------------
		time = Data.leveldata.time;
		//--------------------
		leftStep = step;
		leftTime = time;

		//--------------------
		List<int> targetindexes = Data.leveldata.targetIndexes;
		List<int> targetnumbers = Data.leveldata.targetNumbers;
		// targetNumbers is read at the same index, so it needs at least as many entries as
		// targetIndexes. Every list here is appended to, so readData relies on running once on the
		// fresh lists at Start.
		for ( int i=0; i<targetindexes.Count; i++ )
		{
			targetItem item = new targetItem();
			item.targetindex = targetindexes[i];
			item.number = targetnumbers[i];
			item.leftNumber = item.number;

			target.Add( item );
		}

		//--------------------
		for ( int i=0; i<Data.leveldata.starScore.Count; i++ )
		{
			starScore.Add( Data.leveldata.starScore[i] );
		}


		//--------------------
		List<int> jellyindexes = Data.leveldata.jellyIndexes;
		List<int> jellyrands = Data.leveldata.jellyRands;
		for ( int i=0; i<jellyindexes.Count; i++ )
		{
			jellytypeItem item;
			item.index = jellyindexes[i];
			item.randNumber = jellyrands[i];

			jellytype.Add( item );
		}

		//--------------------
		for ( int i=0; i<Data.leveldata.fallPosition.Count; i+=2 )
		{
			// fallPosition in the file is a flat row, column list, and a trailing odd value is
			// dropped. For example, 8,0,8,1,3 gives (8,0) and (8,1).
			if ( i + 1 >= Data.leveldata.fallPosition.Count )
			{
				break;
			}

			Vector2 fallPos = new Vector2( 
				Data.leveldata.fallPosition[i], 
				Data.leveldata.fallPosition[ i+1 ] );

			fallPosition.Add( fallPos );
		}

		//--------------------
		if (Data.leveldata.initMatrix.Count < width*height)
		{
			// If the file has fewer than width*height entries, the whole board falls back to -1.
			// For a 9x9 level, 80 entries are all ignored.
			for ( int i=0; i < height; i++ )
			{
				initMatrix.Add( new List<int>() );
				for ( int j=0; j < width; j++ )
				{
					initMatrix[i].Add( -1 );
				}
			}
		}
		else
		{
			for ( int i=0; i < height; i++ )
			{
				initMatrix.Add( new List<int>() );
				for ( int j=0; j < width; j++ )
				{
					// The level file stores rows top row first, while row 0 here is the bottom, so
					// the source row is flipped. With height 9 and width 9, i=0 reads srcRow=8,
					// indices 72 to 80.
					int srcRow = (height - 1) - i;
					initMatrix[i].Add( Data.leveldata.initMatrix[srcRow*width+j] );
				}
			}
		}


		//--------------------
		if ( fallPosition.Count == 0 )
		{
			// With no spawn positions in the file, one is derived for each column, and because the
			// list starts empty, index j is column j. Each column starts at the top row and scans
			// down past cells holding -2 or -3, taking the first other cell. If the whole column
			// is -2 or -3, it stays at (height-1, j). For example, column 0 with rows 8 and 7 at
			// -2 gives (6,0). Each Vector2 holds the row in x and the column in y.
			for ( int j=0; j<width; j++ )
			{
				fallPosition.Add( new Vector2( height-1, j ) );
				for ( int i=height-1; i >= 0; i-- )
				{
					if ( initMatrix[i][j] == -2 || initMatrix[i][j] == -3 )
					{
						continue;
					}
					fallPosition[j] = new Vector2( i, j );
					break;
				}
			}
		}
		//--------------------

		//--------------------
		if (Data.leveldata.baseMatrix.Count < width*height)
		{
			for ( int i=0; i < height; i++ )
			{
				baseMatrix.Add( new List<int>() );
				for ( int j=0; j < width; j++ )
				{
					baseMatrix[i].Add( 0 );
				}
			}
		}
		else
		{
			for ( int i=0; i < height; i++ )
			{
				baseMatrix.Add( new List<int>() );
				for ( int j=0; j < width; j++ )
				{
					int srcRow = (height - 1) - i;
					baseMatrix[i].Add( Data.leveldata.baseMatrix[srcRow*width+j] );
				}
			}
		}


		//--------------------
		if (Data.leveldata.upMatrix.Count < width*height)
		{
			for ( int i=0; i < height; i++ )
			{
				upMatrix.Add( new List<int>() );
				for ( int j=0; j < width; j++ )
				{
					upMatrix[i].Add( 0 );
				}
			}
		}
		else
		{
			for ( int i=0; i < height; i++ )
			{
				upMatrix.Add( new List<int>() );
				for ( int j=0; j < width; j++ )
				{
					int srcRow = (height - 1) - i;
					upMatrix[i].Add( Data.leveldata.upMatrix[srcRow*width+j] );
				}
			}
		}

	}

	//--------------------
	public void event_movecube( int type, int index, int startindex, int endindex, int direction, float delta )
	{
		// Each event_* method checks for subscribers first, so raising an event nobody listens to
		// does nothing.
		if ( null != movecubeEvent )
		{
			movecubeEvent( type, index, startindex, endindex, direction, delta );
		}
	}
	public void event_movestopBeforecube( int type, int rowi, int coli, float offset )
	{
		if ( null != movestopcubeBeforeEvent )
		{
			movestopcubeBeforeEvent( type, rowi, coli, offset );
		}
	}
	public void event_movestopAftercube( int type, int index )
	{
		if ( null != movestopcubeAfterEvent )
		{
			movestopcubeAfterEvent( type, index );
		}
	}
	public void event_elimcube()
	{
		if ( null != elimEvent )
		{
			elimEvent();
		}
	}
	public void event_elimcube_manual()
	{
		if ( null != elimManualEvent )
		{
			elimManualEvent();
		}
	}

	public void event_prop_addStep()
	{
		if ( null != prop_addStepEvent )
		{
			prop_addStepEvent();
		}
	}

	public void event_prop_addTime()
	{
		if ( null != prop_addTimeEvent )
		{
			prop_addTimeEvent();
		}
	}

	public void event_prop_cross()
	{
		if ( null != prop_crossEvent )
		{
			prop_crossEvent();
		}
	}

	public void event_prop_color()
	{
		if ( null != prop_colorEvent )
		{
			prop_colorEvent();
		}
	}

	public void event_prop_single()
	{
		if ( null != prop_singleEvent )
		{
			prop_singleEvent();
		}
	}

	public void event_prop_swap()
	{
		if ( null != prop_swapEvent )
		{
			prop_swapEvent();
		}
	}

	public void event_prop_bomb()
	{
		if ( null != prop_bombEvent )
		{
			prop_bombEvent();
		}
	}
	public void event_setstep()
	{
		if ( null != setstepEvent )
		{
			setstepEvent();
		}
	}

	//--------------------
	// 1,战胜, 2,战败
	public int judgeEnd()
	{
		// Targets are checked before steps, so meeting the last target on the final step still
		// counts as a win. An empty target list always returns 1, and leftTime is not consulted.
		bool win = true;
		for ( int i=0; i<target.Count; i++ )
		{
			if ( target[i].leftNumber > 0 )
			{
				win = false;
				break;
			}
		}

		//--------------------
		if ( win )
		{
			return 1;
		}

		if ( leftStep <= 0 )
		{
			return 2;
		}

		return 0;
	}

	//--------------------
	public void gameOverLose()
	{
		// bGameOver is set first; several of levelProp's use methods check it and ignore prop
		// buttons afterwards.
		bGameOver = true;

		//--------------------
		UnityStandardAssets.ImageEffects.Blur blur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
		// The blur is optional: without a Blur component on the main camera, the dialog shows over
		// an unblurred view.
		if ( null != blur )
		{
			blur.enabled = true;
		}

		gameEndDlg_Lose.SetActive( true );

		audioSc.stopBGM();
		audioSc.playgame_lose();
	}

	//--------------------
	public void gameOverWin()
	{
		bGameOver = true;

		//--------------------
		UnityStandardAssets.ImageEffects.Blur blur = Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
		if ( null != blur )
		{
			blur.enabled = true;
		}

		gameEndDlg_Win.SetActive( true );

		audioSc.stopBGM();
		audioSc.playgame_win();
	}


	//--------------------
	public void gameOverbeforeWin()
	{

	}

	//--------------------
	public void loadScene_select()
	{
		SceneManager.LoadScene( "select1" );
	}

	//--------------------
	public void reloadScene()
	{
		// Retrying needs at least 5 power. With 5 or more, Data.setPower gets -5 and level_circle
		// reloads; with less, the player goes to select1 and setPower is not called.
		if ( Data.getPower() < 5 )
		{
			SceneManager.LoadScene( "select1" );
		}
		else
		{	
			Data.setPower( -5 );
			SceneManager.LoadScene( "level_circle" );
		}
	}
	//--------------------
	public void loadScene_nextlevel()
	{
		// For example, with curStageNumber 3 it stops if isLockLevel(5) is true, and goes to
		// select1 if index 4 is past select_stage.targets. Otherwise, with enough power, it moves
		// to stage 4.
		if ( Data.isLockLevel( MagicElim.curStageNumber+2 ) )
		{
			return;
		}

		//--------------------
		if ( MagicElim.curStageNumber+1 >= select_stage.targets.Count )
		{
			SceneManager.LoadScene( "select1" );
			return;
		}

		//--------------------
		if ( Data.getPower() < 5 )
		{
			SceneManager.LoadScene( "select1" );
		}
		else
		{	
			//--------------------
			Data.setPower( -5 );

			// curStageNumber and curLevelDir are updated before the scene loads. level.Start in
			// the new scene then takes the curLevelDir branch and reads this stage's data.
			MagicElim.curStageNumber++;
			select_stage.CStageTarget target = select_stage.targets[MagicElim.curStageNumber];
			MagicElim.curLevelDir = target.dataDir;

			SceneManager.LoadScene( "level_circle" );
		}
	}

	//--------------------
	public void resetScore()
	{
		_score = 0;
	}

	//--------------------
	public void addScore( int points )
	{
		_score += points;
	}
	//-------------------------------------------------------------------------------
}
