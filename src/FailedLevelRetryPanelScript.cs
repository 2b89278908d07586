/*
 * Shows the panel that appears after a failed run, updates the best score, and routes its button
 * clicks. Awake stores the instance and hides the panel, and the static Show and Hide rely on that
 * instance. Each new opening counts one more play and shows an ad on every fifth.
 */
using UnityEngine;

public class FailedLevelRetryPanelScript : MonoBehaviour {
	
	public UILabel bestScoreLabel;
	
	// Use this for initialization
	void Awake ()
	{
		instanceObj=this;
		
		Hide();
	}

	public static FailedLevelRetryPanelScript instanceObj=null;
	
	
	/// <summary>
	/// Dispatches on the clicked child's object name, so renaming a button in the scene silently
	/// disconnects it.
	/// </summary>
	public void OnChildEventEntry(GameObject obj)
	{
		if(obj.name=="RetryButton")
		{
			Hide ();
			BirdController.instanceObj.StartNewGame();
		}
		else if(obj.name=="GameCenterButton")
		{
			GameCenterLogicManager.Instance.ShowLeaderBoard(GP.mLeaderBoardName);
		}
		else if(obj.name=="FacebookButton")
		{
			MyFacebookManager.Instance.FacebookFeedMessage();
		}
		else if(obj.name=="RateButton")
		{
			AdManager.OpenRatePage();
		}
		
	}
	
	/////////////////////////////////////////
	
	public static void Hide()
	{
		NGUITools.SetActiveSelf(instanceObj.gameObject, false);
	}
	
	public static void Show()
	{
		// Returning early when already visible keeps OnShow from running twice for one opening,
		// which would double-count the play and could trigger an extra ad.
		if (instanceObj.gameObject.activeSelf==true)
			return;
		
		NGUITools.SetActiveSelf(instanceObj.gameObject, true);
		instanceObj.OnShow();
	}
	
	public void OnShow()
	{
		GP.mPlayedCount++;
		
		// The score of the run just ended is stored as the new best only when it is strictly
		// higher.
		if(GP.mCurSucceedWallIndex>PlayerRecord.Instance.mBestScore)
		{
			PlayerRecord.Instance.SetBestScore(GP.mCurSucceedWallIndex);
		}
		
		bestScoreLabel.text="BEST: "+PlayerRecord.Instance.mBestScore;
		
		// With the counter starting at 0, ads appear on the 5th, 10th, 15th and later openings.
		if(GP.mPlayedCount % 5==0)
			AdManager.ShowAds();
	}
	//////////////////////////////////
	
	

}
