/*
 * Small helpers for the UI: resetting a tween's finish callback and formatting a count with
 * thousands separators.
 */
using UnityEngine;

public static class GHelper
{
	public static void SetTweenOnFinish(UITweener tweener,EventDelegate.Callback callback)
	{
		// Existing finish handlers are removed first, so only this callback remains, registered as
		// one-shot.
		tweener.onFinished.Clear();
		EventDelegate.Add(tweener.onFinished,callback,true);
	}
	
	public static string GetCoinCountStr(int count)
	{
		string tempStr=string.Empty+count;
		
		
		string newTempStr=string.Empty;
		
		int dec_count=0;
		
		// Walks the digits from the right and puts a comma before every third digit, so 1234567
		// becomes "1,234,567".
		for(int i=tempStr.Length-1;i>=0;i--)
		{
			if(dec_count%3==0&&dec_count>0)
			{
				newTempStr=tempStr[i]+","+newTempStr;
			}
			else
			{
				newTempStr=tempStr[i]+newTempStr;
			}
			
			dec_count++;
		}
		
		return newTempStr;
	}
	
	
}
