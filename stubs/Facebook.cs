// Stand-in for the Facebook SDK, a sign-in service, so nothing is sent: Init and Login succeed and
// call back; Feed, AppRequest and PublishInstall print what would be sent and call back.
using System.Collections.Generic;
using UnityEngine;

public class FBResult
{
	public string Text { get; private set; }

	public FBResult(string text) { Text = text; }
}

public static class FB
{
	public delegate void FacebookDelegate(FBResult result);
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);

	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse) {
		Debug.Log("[FB] init");
		onInitComplete();
	}

	/// <summary>
	/// Login never asks the player and ignores the scope: IsLoggedIn becomes true at once, where
	/// the real SDK shows a dialog that can be declined.
	/// </summary>
	public static void Login(string scope, FacebookDelegate callback) {
		IsLoggedIn = true;
		Send("login, asking for " + scope, callback);
	}

	public static void Logout() { IsLoggedIn = false; }

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
		Dictionary<string, string[]> properties = null, FacebookDelegate callback = null) {
		Send("feed to '" + toId + "': " + linkName + " | " + linkCaption + " | " + link, callback);
	}

	public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null) {
		Send("app request '" + title + "': " + message + (to == null ? string.Empty : " to " + string.Join(",", to)), callback);
	}

	public static void PublishInstall(FacebookDelegate callback) { Send("publish install", callback); }

	static void Send(string what, FacebookDelegate callback) {
		Debug.Log("[FB] " + what);
		if (callback != null) callback(new FBResult("{\"sent\":true}"));
	}
}
