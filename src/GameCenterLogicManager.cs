/*
 * Handles Game Center sign-in, leaderboard display, score reporting and the iOS rate prompt as a
 * persistent singleton. Start registers the auth listeners and then signs in, and OnAuth sets the
 * flag that the other calls check. A leaderboard request made before sign-in is remembered and
 * carried out when authentication succeeds, while score reports made before then are dropped.
 */
using UnityEngine;

public class GameCenterLogicManager : MonoBehaviour
{
	private enum GameCenterMissionEnum
	{
		None=0,
		ShowLeaderBoard=1
	}
	
    private static GameCenterLogicManager _instance=null;
	public static GameCenterLogicManager Instance {
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		// The first instance to wake becomes the singleton; the !_instance test also replaces one
		// that Unity has destroyed.
		if((_instance==null)||(!_instance))
		{
			_instance=this;
		}
		
		DontDestroyOnLoad(this.gameObject);
	}
	// Use this for initialization
	void Start ()
	{
		// Listeners are added before init is called so the auth result is not missed.
		GameCenterManager.dispatcher.addEventListener(GameCenterManager.PLAYER_AUTHENTICATED, OnAuth);
		GameCenterManager.dispatcher.addEventListener(GameCenterManager.PLAYER_AUTHENTICATION_FAILED, OnAuthFailed);
		LoginGameCenter();
	}
	
	private bool gameCenterLogined=false;
	
	public void LoginGameCenter()
	{
		GameCenterManager.init();
	}
	
	private GameCenterMissionEnum pendingMission=GameCenterMissionEnum.None;
	
	public void ShowLeaderBoard(string id)
	{
		// Not signed in yet: sign in first, and OnAuth shows the board.
		if(!gameCenterLogined)
		{
			pendingMission=GameCenterMissionEnum.ShowLeaderBoard;
			LoginGameCenter();
			return;
		}
		
		GameCenterManager.showLeaderBoard(id);
	}
	
	public void ReportLeaderBoardScore(string id,int score)
	{
		// Scores reported before sign-in are dropped, not queued.
		if(!gameCenterLogined)
			return;
		
		GameCenterManager.reportScore(score,id);
	}
	
    private bool hasInitReportScore=false;
	 
	private void OnAuth()
	{
		gameCenterLogined=true;
		
		Debug.Log("game center authed succeed");
		
		// The stored best score is sent only on the first successful sign-in of the session.
		if(!hasInitReportScore)
		{
			hasInitReportScore=true;
			GameCenterManager.reportScore(PlayerRecord.Instance.mBestScore,GP.mLeaderBoardName);
		}
		
		if(pendingMission==GameCenterMissionEnum.ShowLeaderBoard)
		{
			pendingMission=GameCenterMissionEnum.None;
			GameCenterManager.showLeaderBoard(GP.mLeaderBoardName);
		}
	}
	
	private void OnAuthFailed()
	{
		gameCenterLogined=false;
		Debug.Log("game center authed failed !!!!");
	}
	
	public void ShowRateDialog()
	{
		IOSRateUsPopUp popup=IOSRateUsPopUp.Create("Like this game?","Please rate to support future updates!");
		popup.addEventListener(IOSDialogPopUpEvent.COMPLETE,onRatePopUpClose);
	}
	
	/// <summary>
	/// The listener is removed first so a later popup does not end up with duplicate handlers.
	/// </summary>
	private void onRatePopUpClose( CEvent e )
	{
		( e.dispatcher as IOSRateUsPopUp ).removeEventListener( IOSDialogPopUpEvent.COMPLETE, onRatePopUpClose );
		
		// see what button was clicked
		switch( (IOSDialogResult)e.data )
		{
		case IOSDialogResult.YES:
			Debug.Log( "Yes button pressed" );
			break; 
		case IOSDialogResult.NO:
			Debug.Log( "no button pressed" );
			break;
		case IOSDialogResult.RATED:
			Debug.Log( "rate button pressed" );
			// Only RATED, DECLINED and REMIND store a value (1, 2 and 0); YES and NO only log.
			PlayerRecord.Instance.SetRated(1);
			break;
		case IOSDialogResult.DECLINED:
			Debug.Log( "declined button pressed" );
			
			PlayerRecord.Instance.SetRated(2);
			
			break;
		case IOSDialogResult.REMIND:
			Debug.Log( "remind button pressed" );
			
			PlayerRecord.Instance.SetRated(0);
			break;
		}
	}
	
	/////////
	private void OnLeaderBoardScoreLoaded(CEvent e)
	{
		LeaderBoardScoreData lb=e.data as LeaderBoardScoreData;
	}
	/////////
	
}
