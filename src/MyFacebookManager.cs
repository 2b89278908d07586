/*
 * Wraps the Facebook SDK for feed posts and app requests. If the user is not logged in, the
 * requested action is stored in pendingMission, a login is started, and LoginCallback runs the
 * stored action after a successful login. The SDK is initialised once in Start, and the object
 * survives scene loads so the singleton stays valid. The remaining fields configure alternative
 * friend-selector, direct-request and full-feed calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyFacebookManager : MonoBehaviour
{
    public bool IncludeFeedProperties = false;

    // Variables to model out what properties we'll use in the calls

    #region AppRequest Vars

    public string FriendSelectorTitle = string.Empty;
    /// <summary>
    /// Configures CallAppRequestAsFriendSelector. FriendSelectorMax is parsed as a number, and
    /// FriendSelectorExcludeIds is split on commas.
    /// </summary>
    public string FriendSelectorMessage = "Derp";
    public string FriendSelectorFilters = @"[""all"",""app_users"",""app_non_users""]";
    public string FriendSelectorData = "{}";
    public string FriendSelectorExcludeIds = string.Empty;
    public string FriendSelectorMax = string.Empty;

    public string DirectRequestTitle = string.Empty;
    public string DirectRequestMessage = "Herp";
    /// <summary>
    /// Private and never assigned in the shown code, so CallAppRequestAsDirectRequest throws while
    /// it stays empty.
    /// </summary>
    string DirectRequestTo = string.Empty;
    #endregion

    #region Feed Vars

    public string FeedToId = string.Empty;
    public string FeedLink = string.Empty;
    public string FeedLinkName = string.Empty;
    public string FeedLinkCaption = string.Empty;
    public string FeedLinkDescription = string.Empty;
    public string FeedPicture = string.Empty;
    public string FeedMediaSource = string.Empty;
    public string FeedActionName = string.Empty;
    public string FeedActionLink = string.Empty;
    public string FeedReference = string.Empty;
    /// <summary>
    /// Passed to FB.Feed only when IncludeFeedProperties is true.
    /// </summary>
    Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

    #endregion

    /// <summary>
    /// Holds the last parse error message from CallAppRequestAsFriendSelector.
    /// </summary>
    string status = "Ready";

    static MyFacebookManager _instance = null;
    public static MyFacebookManager Instance
    {
        get { return _instance; }
    }

    bool isInited=false;
    bool missionFinished = false;
    List<FBMissionData> fbMissionDataList = new List<FBMissionData>();
    int updateFrameCount = 0;

    private enum FBMissionEnum
    {
        None,
        Login,
        Feed,
        AppRequest,
    }
    /// <summary>
    /// Holds at most one deferred action. A second request made before login completes replaces the
    /// first.
    /// </summary>
    FBMissionEnum pendingMission = FBMissionEnum.None;
    private class FBMissionData
    {
        public FBMissionEnum missionType;
        public string param1;
    }
    void Awake() {
        // The `!_instance` check also treats a destroyed Unity object as absent. Only the first
        // live instance is kept, but every instance is still marked DontDestroyOnLoad.
        if (_instance == null || !_instance)
            _instance = this;
        DontDestroyOnLoad(transform.gameObject);
    }
    bool isInit = false;
	void Start ()
    {
        CallFBInit();
    }

    private string lastResponse = string.Empty;
    private void Callback(FBResult result)
    {
        
    }
    #region public API

    public void LoginFacebook()
    {
        // When already logged in this does nothing, so a pending mission set just before would
        // stay set until a later login callback.
        if (!FB.IsLoggedIn)
        {
            CallFBLogin();
        }
        
    }

    public void FBMission_Login()
    {
        FBMissionData fbmission = new FBMissionData();
        fbmission.missionType = FBMissionEnum.Login;
        fbMissionDataList.Add(fbmission);
    }
    public void FBMission_Feed()
    {
        FBMissionData fbmission = new FBMissionData();
        fbmission.missionType = FBMissionEnum.Feed;
        fbMissionDataList.Add(fbmission);
    }
    public void FBMission_AppRequest()
    {
        FBMissionData fbmission = new FBMissionData();
        fbmission.missionType = FBMissionEnum.AppRequest;
        fbMissionDataList.Add(fbmission);
    }
    #endregion



    void CallFBInit()
    {
        FB.Init(OnInitComplete,OnHideUnity, null);  
    }
    private void OnInitComplete()
    {
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        isInit = true;
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    void CallFBLogin()
    {
        FB.Login("email,publish_actions", LoginCallback);
    }
    void LoginCallback(FBResult result)
    {

        // A failed or cancelled login leaves pendingMission in place, and the next successful
        // login will run it.
        if (FB.IsLoggedIn)
        {
           DePendingMission();
        }  
    }
    void DePendingMission()
    {
        if (pendingMission == FBMissionEnum.Feed)
        {
            CallFBFeedMessage();
        }
        else if (pendingMission == FBMissionEnum.AppRequest)
        {
            CallAppRequest();
        }
        // Cleared after dispatch so each deferred action runs once.
        pendingMission = FBMissionEnum.None;
    }


    void CallFBLogout()
    {
        FB.Logout();
    }

    public bool IsFBLogined()
    {
        return FB.IsLoggedIn;
    }
    public void CallAppRequest()
    {
        FB.AppRequest(
            message: "Come play this great game!",
            title: "Play Friend Smash with me!"
        );   
    }
    public void CallFBFeedMessage()
    {
        // The best score is read when the post is built, so the post carries the current record.
        string message = "I'm just playing Brave Forest Flyer! My best score : " + PlayerRecord.Instance.mBestScore;
        string linkName = message;
        string linkCaption = message;
        FB.Feed(
            linkCaption: linkCaption,
            linkName: linkName,
            link: "http://itunes.apple.com/app/idYOUR_APP_ID",
            picture: string.Empty
        );   
      
    }

    public void FacebookFeedMessage()
    {
        if (FB.IsLoggedIn)
        {
            CallFBFeedMessage();
        }
        else
        {
            // Records the action before starting login so the login callback can complete it.
            pendingMission = FBMissionEnum.Feed;
            LoginFacebook();
        }
    }

    public void FacebookAppRequest()
    {
        if (FB.IsLoggedIn)
        {
            CallAppRequest();
        }
        else
        {
            // Same deferral as the feed: store the action, log in, and let LoginCallback run it.
            pendingMission = FBMissionEnum.AppRequest;
            LoginFacebook();
        }
    }

    public void CallFBPublishInstall()
    {
        FB.PublishInstall(PublishComplete);

    }
    private void PublishComplete(FBResult result)
    {
		Debug.Log("publish response: " + result.Text);

    }

    void CallAppRequestAsFriendSelector()
    {
        // Filter out apprequest From strings to just Ids
        int? maxRecipients = null;
        // An empty string means no limit. For example, "5" becomes 5, while "abc" leaves the limit
        // null and stores the parse error in status.
        if (FriendSelectorMax != string.Empty)
        {
            try
            {
                maxRecipients = int.Parse(FriendSelectorMax);
            }
            catch (System.Exception e)
            {
                status = e.Message;
            }
        }

        // Despite its name, this holds the excluded ids: "1,2" becomes ["1","2"], and an empty
        // string passes null.
        string[] filters = FriendSelectorExcludeIds == string.Empty ? null : FriendSelectorExcludeIds.Split(',');
        string friendSelectorFilters = FriendSelectorFilters;

        FB.AppRequest(
            FriendSelectorMessage,
            null,
            friendSelectorFilters,
            filters,
            maxRecipients,
            FriendSelectorData,
           FriendSelectorTitle,
            Callback
        );
    }

    void CallAppRequestAsDirectRequest()
    {
        // Throws when no recipients are set, instead of sending an empty request.
        if (DirectRequestTo == string.Empty)
        {
            throw new System.ArgumentException("\"To Comma Ids\" must be specificed", "to");
        }

        string title = DirectRequestTitle;
        FB.FacebookDelegate uiResponse = this.Callback;

        // The comma-separated recipient string is split into an id array, such as "10,20" becoming
        // ["10","20"].
        FB.AppRequest(DirectRequestMessage, DirectRequestTo.Split(','), string.Empty, null, null, string.Empty, title, uiResponse);
    }

    void CallFBFeed()
    {
        Dictionary<string, string[]> properties = null;
        // Properties are sent only when enabled; otherwise null is passed.
        if (IncludeFeedProperties)
        {
            properties = FeedProperties;
        }

        FB.Feed(
            FeedToId,
            FeedLink,
            FeedLinkName,
            FeedLinkCaption,
            FeedLinkDescription,
            FeedPicture,
            FeedMediaSource,
            FeedActionName,
            FeedActionLink,
            FeedReference,
            properties,
            Callback
        );
    }
}
