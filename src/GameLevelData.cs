/*
 * Holds one level's target score and its grid of slot values, sized from the current GP grid
 * counts at construction.
 */
using UnityEngine;



/// <summary>
/// this class for restore the level data
/// </summary>
public class GameLevelData
{
	public int mDifficult;
	
	public int mTargetScore;
	
	public int[,] mSlotDataArray;
	
	public GameLevelData()
	{
		mSlotDataArray=new int[GP.mSlotXCount,GP.mSlotYCount];
	}
	
	public int GetSlotData(int x,int y)
	{
		return mSlotDataArray[x,y];
	}
	
	public void SetSlotData(int x,int y,int val)
	{
		// Writes with x or y at or past the grid counts are ignored; GetSlotData does no such
		// check.
		if(x>=GP.mSlotXCount||y>=GP.mSlotYCount)
			return;
		
		mSlotDataArray[x,y]=val;
	}
}
