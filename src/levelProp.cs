/*
 * Handles the prop buttons of a level. Each use method first ignores input while the cube board is
 * starting, and most also ignore it while the game is over or animating. Add-step, cross, color
 * and bomb are applied at once only on stages picked by freeUseProp. Otherwise the apply method is
 * stored in AdsManager.awardDele and propdlg opens, where showPropAds plays a rewarded ad that
 * runs it on completion. Applying a board prop switches the cube to that op mode, swaps the UI
 * through setPropUI and registers resetPropUI to restore it when the prop move ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelProp : MonoBehaviour 
{
	//--------------------
	public enum EPropType
	{ 
		PT_Addstep, 
		PT_Single, 
		PT_Swap, 
		PT_Color, 
		PT_Cross, 
		PT_Bomb 
	};

	//-----------------
	public class sPropNumberLimit
	{
		public int addstep;
		public int single;
		public int swap;
		public int color;
		public int cross;
		public int bomb;
	};

	//--------------------
	GameObject cubeObj;
	cube cubeSc;

	//--------------------
	public cubeBG cubeBGSc;

	//--------------------
	public GameObject propMask;

	//--------------------
	public GameObject pauseBtn;

	//--------------------
	public GameObject stepTextObj;
	//--------------------
	public GameObject colorTextObj;
	//--------------------
	public GameObject crossTextObj;
	//--------------------
	public GameObject singleTextObj;
	//--------------------
	public GameObject swapTextObj;
	//--------------------
	public GameObject bombTextObj;
	//--------------------
	public Sprite numberBG;
	public Sprite numberAdd;
	//--------------------

	//--------------------
	public GameObject buttonPanel;
	//--------------------
	public GameObject panelSingle;
	//--------------------
	public GameObject panelSwap;
	//--------------------
	public GameObject panelColor;
	//--------------------
	public GameObject panelCross;
	//--------------------
	public GameObject panelBomb;
	//--------------------
	public GameObject propdlg;
	//--------------------
	public level levelSc;
	//--------------------
	public audioManager_game audioSc;

	//--------------------
	public sPropNumberLimit propNumberLimit = new sPropNumberLimit();

	//--------------------
	public AdsManager adsSc;

	//--------------------
	public bool bDebug = false;
	//--------------------

	//--------------------
	void Start () 
	{
		cubeObj = GameObject.Find( "cube" );
		// Needs a GameObject named cube with a cube component in the scene, since each use method
		// reads cubeSc.
		cubeSc = cubeObj.GetComponent<cube>();
	}

	//--------------------
	void Update () 
	{
	
	}

	//--------------------
	public void useStep()
	{
		if ( cubeSc.bStarting )
		{
			return;
		}

		if ( levelSc.bGameOver )
		{
			return;
		}

		if ( cubeSc.bAniming )
		{
			return;
		}
		//-------------------------------------------------------------------------------
		// 不足prop数量时，其他道具调用时弹窗
		if ( freeUseProp( EPropType.PT_Addstep ) )
		{
			useStepImp();
		}
		else
		{	
			// The prop is not free on this stage, so useStepImp is stored as the reward and the
			// dialog opens. It runs only if the rewarded video finishes.
			adsSc.awardDele = new AdsManager.awardDelegate( useStepImp );
			propdlg.SetActive( true );
		}
	}
	//--------------------
	public void useStepImp()
	{
		// Adds 5 steps and raises setstep so its subscribers see the new count.
		levelSc.leftStep += 5;
		levelSc.event_setstep();
	}

	//--------------------
	public void useTime()
	{
		if ( cubeSc.bStarting )
		{
			return;
		}

		//--------------------
		if ( !bDebug )
		{
			// Outside debug mode, both Data's add-step count and propNumberLimit.addstep must be
			// positive. Neither is decremented here.
			if ( Data.getProp_addstep() <= 0 )
			{
				return;	// 道具数量不足
			}
			if ( propNumberLimit.addstep <= 0 )
			{
				return;	// 道具数量用完
			}
		}

		// The time prop only raises the level event, so its effect lives in whatever subscribed.
		levelSc.event_prop_addTime();
	}

	//--------------------
	public void usedSwap()
	{
		if ( cubeSc.bStarting )
		{
			return;
		}

		//--------------------
		if ( !bDebug )
		{
			// Swap has no ad path: without stock or limit, the press is simply ignored.
			if ( Data.getProp_swap() <= 0 )
			{
				return;	// 道具数量不足
			}
			if ( propNumberLimit.swap <= 0 )
			{
				return;	// 道具数量用完
			}
		}

		//--------------------
		if ( cubeSc.setOpMode( "swap" ) )
		{
			setPropUI();

			panelSwap.SetActive( true );
			// resetPropUI is handed to cube, which calls it when the prop move is over, undoing
			// setPropUI.
			cubeSc.propMoveOverCallBack = resetPropUI;
		}
	}

	//--------------------
	public void usedCross()
	{
		if ( cubeSc.bStarting )
		{
			return;
		}

		//--------------------
		if ( levelSc.bGameOver )
		{
			return;
		}

		if ( cubeSc.bAniming )
		{
			return;
		}
		//-------------------------------------------------------------------------------
		// 不足prop数量时，其他道具调用时弹窗
		if ( freeUseProp( EPropType.PT_Cross ) )
		{
			// Cross, color and bomb follow the same free-or-ad split as useStep.
			usedCrossImp();
		}
		else
		{	
			adsSc.awardDele = new AdsManager.awardDelegate( usedCrossImp );
			propdlg.SetActive( true );
		}
	}
	//--------------------
	public void usedCrossImp()
	{
		//--------------------
		if ( cubeSc.setOpMode( "cross" ) )
		{
			setPropUI();

			panelCross.SetActive( true );
			cubeSc.propMoveOverCallBack = resetPropUI;
		}
	}

	//--------------------
	public void usedColor()
	{
		if ( cubeSc.bStarting )
		{
			return;
		}

		//--------------------
		if ( levelSc.bGameOver )
		{
			return;
		}

		if ( cubeSc.bAniming )
		{
			return;
		}
		//-------------------------------------------------------------------------------
		// 不足prop数量时，其他道具调用时弹窗
		if ( freeUseProp( EPropType.PT_Color ) )
		{
			usedColorImp();
		}
		else
		{	
			adsSc.awardDele = new AdsManager.awardDelegate( usedColorImp );
			propdlg.SetActive( true );
		}
	}
	//--------------------
	public void usedColorImp()
	{
		//--------------------
		if ( cubeSc.setOpMode( "color" ) )
		{
			setPropUI();

			panelColor.SetActive( true );
			cubeSc.propMoveOverCallBack = resetPropUI;
		}
	}

	//--------------------
	public void usedSingle()
	{
		// Single checks only bStarting and has no stock, limit or ad path before setting its op
		// mode.
		if ( cubeSc.bStarting )
		{
			return;
		}

		//--------------------
		if ( cubeSc.setOpMode( "single" ) )
		{
			setPropUI();
			//--------------------
			panelSingle.SetActive( true );
			cubeSc.propMoveOverCallBack = resetPropUI;
		}
	}

	//--------------------
	public void usedBomb()
	{
		if ( cubeSc.bStarting )
		{
			return;
		}

		//--------------------
		if ( levelSc.bGameOver )
		{
			return;
		}

		if ( cubeSc.bAniming )
		{
			return;
		}
		//-------------------------------------------------------------------------------
		// 不足prop数量时，其他道具调用时弹窗
		if ( freeUseProp( EPropType.PT_Bomb ) )
		{
			usedBombImp();
		}
		else
		{	
			adsSc.awardDele = new AdsManager.awardDelegate( usedBombImp );
			propdlg.SetActive( true );
		}
	}
	//--------------------
	public void usedBombImp()
	{
		//--------------------
		if ( cubeSc.setOpMode( "bomb" ) )
		{
			setPropUI();
			//--------------------
			panelBomb.SetActive( true );
			cubeSc.propMoveOverCallBack = resetPropUI;
		}
	}

	//--------------------
	void setPropUI()
	{
		// Hides the buttons and pause, shows the mask and lightens the board background while a
		// prop mode is active; resetPropUI reverses each of these steps.
		buttonPanel.SetActive( false );
		//--------------------
		propMask.SetActive( true );
		//--------------------
		pauseBtn.SetActive( false );

		cubeBGSc.lightBGColor();
	}

	//--------------------
	void resetPropUI()
	{
		buttonPanel.SetActive( true );

		propMask.SetActive( false );
		pauseBtn.SetActive( true );

		cubeBGSc.resetBGColor();

		// All five panels are hidden whichever one was shown, so one reset serves every prop.
		panelSingle.SetActive( false );
		panelSwap.SetActive( false );
		panelColor.SetActive( false );
		panelCross.SetActive( false );
		panelBomb.SetActive( false );

		audioSc.playprop_use();
	}

	//--------------------
	//-------------------------------------------------------------------------------
	// 不足prop数量时
	bool freeUseProp( EPropType type )
	{
		// The map is rebuilt on each call, and its keys are compared with curStageNumber+1. With
		// curStageNumber 26, key 27 matches, so only color is free there, and add-step, cross or
		// bomb go through the ad dialog. With curStageNumber 20, key 21 makes add-step free.
		Dictionary<int, EPropType> levelPropDict = new Dictionary<int, EPropType>();
		levelPropDict.Add( 19 + 2, EPropType.PT_Addstep );
		levelPropDict.Add( 27, EPropType.PT_Color );
		levelPropDict.Add( 32, EPropType.PT_Cross );
		levelPropDict.Add( 37, EPropType.PT_Bomb );


		//--------------------
		{
			if ( levelPropDict.ContainsKey( MagicElim.curStageNumber+1 ) &&
				 levelPropDict[ MagicElim.curStageNumber+1 ] == type )
			{
				return true;
			}
		}

		return false;
	}
	//-------------------------------------------------------------------------------
	public void showPropAds()
	{
		//-------------------------------------------------------------------------------
		// show ads and award prop
		//-------------------------------------------------------------------------------
		adsSc.ShowRewardedAd_Unity();
		//-------------------------------------------------------------------------------
	}
}
