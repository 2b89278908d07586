/*
 * Global game settings and per-level state shared as static fields by every script, with helpers
 * that reset a level's state and manage item counts. Grid size, screen size and scores are read
 * and written directly by other scripts, so a change here affects all scenes. Item counts live in
 * one six-slot array indexed by the item enum's integer value.
 */
using System;

public static class GP
{
	//language
	public static string mCurLanguage="cn";
	
	
	/// <summary>
	/// LoadGameLevelData overwrites both grid counts with the values from the level file header.
	/// </summary>
	public static int mSlotXCount=8;
	public static int mSlotYCount=8;
	
	public static int mCurGameLevel=1;
	
	public static int mMaxLevelCount=100;
	
	public static int mSlotSpriteCount=5;
	
	//level setting
	public static float mLevelTime=190;
	
	//level difficult
	public static EnumLevelDifficult mCurLevelDifficult=EnumLevelDifficult.Easy;
	
	
	
	//self map its width/height
	public static float mSlotWidth=66f;
	public static float mSlotHeight=66f;
	
	//final scale position map to unity
	public static float mSlotScaleX=0.6f;
	public static float mSlotScaleY=0.6f;
	
	//vertical row count
	public static int mSlotColumnCount=6;
	
	//camera setting
	public static float mCameraOrSize=568f;
	/// <summary>
	/// Filled in at startup as 1136 × width / height, so a 640×1136 screen gives 640.
	/// </summary>
	public static float mTk2dScreenWidth=0;
	public static float mTk2dScreenHeight=1136;
	public static float mTk2dScreenMaxX=0;
	
	//per slot info for a single level
	
	//1.set the total corner count for calc % of the whole level corner
	public static int mCurLevelTotalCorners=0;
	
	//2.set the current left time
	public static float mCurLevelLeftTime=0;
	
	
	//4.current continue succeed link count
	public static int mCurLevelContinueSucceedLinkCount=0;
	public static float mCurLevelLastSucceedLinkTime=0;
	public static int mCurLevelMaxContinueSucceedLinkCount=0;
	
	//5. set and change current score
	public static int mCurLevelScore=0;
	
	
	//6. calc the star level for current level
	public static char mCurLevelStar='0';
	
	
	//7. set the target score for current level
	public static int mCurLevelTargetScore=0;
	
	public static int mDebugInt=1;
	
	////////////////////
	public static int mCurLevelLeftHintCount=5;
	public static int mBestScore=0;
	
	public static float mDistForLowestSlotYPos=0.26408452f;
	public static int mDistForLowestSlotYPosPix=150;
	
	//for star
	public static int mStarNeedScore1=300;
	public static int mStarNeedScore2=700;
	public static int mStarNeedScore3=1200;
	
	public static int mStarScore1=1;
	public static int mStarScore2=2;
	public static int mStarScore3=3;
	////////////////////
	
	public static int mHammerCoinCount=300;
	public static int mCurGotHammerCoinCount=0;
	
	
	//use item
	//Hammer,BlueBrush,GreenBrush,PurpleBrush,RedBrush,YellowBrush
	//left item count for current level
	public static EnumItemType mCurWantUseItem=EnumItemType.None;
	
	/// <summary>
	/// Indexed by (int)EnumItemType, so GetItemCount and SetItemCount need enum values between 0
	/// and 5.
	/// </summary>
	public static int[] mItemCurLeftCountArray=new int[6];
	
	public static bool mHasShowItemAlertForThisLevel=false;
	
	public static int mCurLevelLeftSlotCount=0;
	
	public static int mBonsLeftMaxCount=10;
	
	public static float mForwardTextureMaxHeight=700;
	
	public static string mPackageName="com.cynorio.diamonderase";
	
	public static int mEnterMainMenuSceneCount=0;
	
	public static int mTotalPlayedLevelCount=0;
	
	public static int mLeftLife=3;
	
	public static string mLeaderBoardName="braveFlyerScoreLeaderboard";
	
	public static float mScrollSpeed=0.17f;
	
	private static int[] mLevelTargetScoreArray=new int[]{
		500,520,540,560,580,600,630,660,700,740,
		780,820,860,900,950,1000,1020,1030,1040,1050,
		1060,1070,1080,1090,1100,1100,1100,1150,1160,1170,
		1180,1190,1200,1210,1220,1230,1240,1250,1280,1300,
		1310,1320,1330,1340,1350,1360,1370,1380,1390,1400,
		1410,1420,1430,1440,1450,1460,1470,1480,1490,1500,
		1520,1540,1560,1580,1600,1620,1640,1660,1680,1700,
		1750,1800,1850,1900,1950,2000,2050,2100,2150,2200,
		1750,1800,1850,1900,1950,2000,2050,2100,2150,2200,
		1750,1800,1850,1900,1950,2000,2050,2100,2150,2200
	};
	
	
	public static void ResetItem()
	{
		ClearItem();
		
		// Random.Range with int arguments excludes its upper bound, so both picks fall between 1
		// and 5 and slot 0 is never granted here.
		int temp1=UnityEngine.Random.Range(1,6);
		int temp2=UnityEngine.Random.Range(1,6);
		
		if(temp1==temp2)
		{
			temp2=UnityEngine.Random.Range(1,6);
		}
		
		// When the reroll still collides, the next slot is taken, wrapping past 5 to 1, so temp1 =
		// 5 gives temp2 = 1 and two different items always get one use each.
		if(temp1==temp2)
		{
			temp2=(temp1+1)%6;
			if(temp2==0)
			{
				temp2=1;
			}
		}
		
		mItemCurLeftCountArray[temp1]=1;
		mItemCurLeftCountArray[temp2]=1;
	}
	
	private static void ClearItem()
	{
		for(int i=0;i<mItemCurLeftCountArray.Length;i++)
		{
			mItemCurLeftCountArray[i]=0;
		}
	}
	
	
	
	public static void ResetCurLevelData()
	{
		//clear score
		mCurLevelScore=0;
		mCurLevelStar='0';
		
		mCurGotHammerCoinCount=0;
		
		mCurWantUseItem=EnumItemType.None;
		mHasShowItemAlertForThisLevel=false;
		
		// With the default 8 × 8 grid this starts the level with 64 slots left.
		mCurLevelLeftSlotCount=mSlotXCount*mSlotYCount;
		
		// All item counts are zeroed here too, so ResetItem must run after this call for the level
		// to start with items.
		ClearItem();
	}
	
	
	public static int GetItemCount(EnumItemType itemType)
	{
		return mItemCurLeftCountArray[(int)itemType];
	}
	
	public static void SetItemCount(EnumItemType itemType,int count)
	{
		mItemCurLeftCountArray[(int)itemType]=count;
	}
	
	/// <summary>
	/// FailedLevelRetryPanelScript reads this as the score of the run just ended.
	/// </summary>
	public static int mCurSucceedWallIndex=0;
	
	public static int GetSpriteIdByItemType(EnumItemType itemType)
	{
		if(itemType==EnumItemType.BlueBrush)
		{
			return 2;
		}   
		else if(itemType==EnumItemType.RedBrush)
		{
			return 4;
		}
		else if(itemType==EnumItemType.YellowBrush)
		{
			return 0;
		}
		else if(itemType==EnumItemType.PurpleBrush)
		{
			return 1;
		}
		else if(itemType==EnumItemType.GreenBrush)
		{
			return 3;
		}
		
		// Hammer, None and any other unlisted type fall back to 0, the same sprite as YellowBrush.
		return 0;
	}

	
	public static bool HasAnyItem()
	{
		if(GetItemCount(EnumItemType.Hammer)>0)
			return true;
		
		if(GetItemCount(EnumItemType.BlueBrush)>0)
			return true;
		
		if(GetItemCount(EnumItemType.GreenBrush)>0)
			return true;
		
		if(GetItemCount(EnumItemType.PurpleBrush)>0)
			return true;
		
		if(GetItemCount(EnumItemType.RedBrush)>0)
			return true;
		
		if(GetItemCount(EnumItemType.YellowBrush)>0)
			return true;
		
		return false;
	}
	
	
	public static int GetTargetScore(int level)
	{
		int baseScore=960;
		
		// Rises by 20 per level from 960, so level 1 needs 960, and the 2700 cap is reached at
		// level 88 and held beyond it.
		int targetScore=baseScore+(level-1)*20;
		
		if(targetScore>2700)
		{
			targetScore=2700;
		}
		
		return targetScore;
	}
	
	public static int mPlayedCount = 0;
}
