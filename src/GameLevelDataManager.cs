/*
 * Loads, stores and saves the level layouts as a 1-based array of GameLevelData, read lazily from
 * a text resource. The file has a "$" header with grid width and height, then per level a "#" line
 * with its number and target score followed by one comma-separated line per grid row. SaveToFile
 * writes the same format that LoadGameLevelData reads.
 */
using UnityEngine;
using System.IO;
using System;

public static class GameLevelDataManager
{
	public static int mTotalLevel=0;
	
	public static bool mHasLoaded=false;
	
	private static GameLevelData[] mGameLevelDataArray=null;
	
	
	public static int GetInternalGameLevel(EnumLevelDifficult diff,int level)
	{
		int internalLevel=level;
		if(diff==EnumLevelDifficult.Middle)
		{
			internalLevel+=30;
		}
		else if(diff==EnumLevelDifficult.Hard)
		{
			internalLevel+=60;
		}
		
		// Out-of-range results reset to the first level of the band, so Hard level 45 gives 105,
		// which is over 100 and becomes 61.
		if(internalLevel<=0||internalLevel>GP.mMaxLevelCount)
		{
			if(diff==EnumLevelDifficult.Middle)
			{
				internalLevel=31;
			}
			else if(diff==EnumLevelDifficult.Hard)
			{
				internalLevel=61;
			}
			else
			{
				//set back to first level
				internalLevel=1;
			}
		}
		
		return internalLevel;
	}
	
    public static GameLevelData GetGameLevelData(int level)
	{
		// The first request triggers the load, so any level lookup may read the resource file.
		if(mHasLoaded==false)
		{
			LoadGameLevelData();
			
			mHasLoaded=true;
		}
		
		// Indices are 1-based; slot 0 is never filled by loading or appending.
		return mGameLevelDataArray[level];
	}

	public static void Clear()
	{
		// Needs the array created by LoadGameLevelData before it runs.
		for(int i=0;i<GP.mMaxLevelCount;i++)
		{
			mGameLevelDataArray[i]=null;
		}
		
		mTotalLevel=0;
	}
	
	public static void SaveToFile()
	{
		string totalStr=string.Empty;
		
		totalStr+="$"+GP.mSlotXCount+"$"+GP.mSlotYCount;
		
		for(int i=1;i<=mTotalLevel;i++)
		{
			GameLevelData tempData=GameLevelDataManager.GetGameLevelData(i);
			
			if(tempData==null)
				break;
			
			totalStr+="\n#"+i+"#"+tempData.mTargetScore+GameLevelDataManager.GetLevelDataString(tempData);
			
		}
		
		
		Debug.Log(totalStr);
		
		
		
		// The path is relative to the working directory, so it points into the project's Resources
		// folder only when run from the project root.
		StreamWriter sw=new StreamWriter("Assets/Resources/LevelData/LevelData.txt",false);
		
		sw.Write(totalStr);
		sw.Flush();
		sw.Close();
	}
	
	public static void AppendOneLevelData(GameLevelData da)
	{
		// Incrementing first makes the first appended level land at index 1.
		mTotalLevel++;
		
		mGameLevelDataArray[mTotalLevel]=da;
	}
	
	public static string GetLevelDataString(GameLevelData data)
	{
		string returnStr=string.Empty;
		
		for(int j=0;j<GP.mSlotYCount;j++)
		{
			string tempStr=string.Empty;
			
			for(int i=0;i<GP.mSlotXCount;i++)
			{
				if(i==0)
				{
					tempStr=string.Empty+data.mSlotDataArray[i,j];
				}
				else
				{
					tempStr=tempStr+","+data.mSlotDataArray[i,j];
				}
			}
			
			// Each row starts with a newline, so the result can follow the "#" line directly.
			returnStr=returnStr+"\n"+tempStr;
			
			
		}
		
		
		Debug.Log(returnStr);
		
		return returnStr;
	}
	
	
	public static void LoadGameLevelData()
	{
		// One extra slot lets levels be indexed from 1 to mMaxLevelCount.
		mGameLevelDataArray=new GameLevelData[GP.mMaxLevelCount+1];
		
		Clear();
		
		TextAsset binFile = Resources.Load("LevelData/LevelData") as TextAsset;
		StringReader sr = new StringReader(binFile.text);
		string s;
		
		int curLevel=0;
		int curLevelRow=0;

		
		while ((s = sr.ReadLine()) != null)
		{
			if(s.StartsWith("$"))
			{
				//header
				//$86$12
				string [] tempStrArray=s.Split('$');
				
				// Updating the grid counts before any level line is read makes the following
				// GameLevelData grids take the file's size, so the header must come first.
				GP.mSlotXCount=int.Parse(tempStrArray[1]);
				GP.mSlotYCount=int.Parse(tempStrArray[2]);
			}
			else if(s.StartsWith("#"))
			{
				//new line:
				//#1#1#6
				
				string [] tempStrArray=s.Split('#');
				
				// Splitting "#1#500" gives "", "1", "500", so index 2 is the target score; the
				// level number in the file is ignored and a running counter is used instead.
				int tempTargetScore=int.Parse(tempStrArray[2]);
				
				curLevel++;
				
				mGameLevelDataArray[curLevel]=new GameLevelData();
				mTotalLevel=curLevel;
				mGameLevelDataArray[curLevel].mTargetScore=tempTargetScore;
				
				
				curLevelRow=0;
				
			}
			else
			{
				// Blank lines are skipped so they don't consume a row.
				if(s.Trim()==string.Empty)
					continue;
				
				// common data
				string [] tempStrArray=s.Split(',');
				
				
				for(int i=0;i<GP.mSlotXCount;i++)
				{
					mGameLevelDataArray[curLevel].SetSlotData(i,curLevelRow,int.Parse(tempStrArray[i]));
				}
				
				
				// Rows past the grid height are dropped by SetSlotData's bounds check.
				curLevelRow++;
				
			}
		}
	}
}
