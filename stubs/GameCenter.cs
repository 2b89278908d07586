// Stand-in for the iOS Game Center plug-in and its rate popup, a sign-in service, so nothing is
// sent: init signs in and tells the listeners; reportScore keeps the best score per board; showing
// a board prints its score; the rate popup is answered by its caller with an IOSDialogResult.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public string name;
	public object data;
	public EventDispatcher dispatcher;
}

public class EventDispatcher
{
	readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string name, Action handler) { Listeners(name).Add(handler); }

	public void addEventListener(string name, Action<CEvent> handler) { Listeners(name).Add(handler); }

	public void removeEventListener(string name, Action<CEvent> handler) { Listeners(name).Remove(handler); }

	List<Delegate> Listeners(string name) {
		if (!listeners.ContainsKey(name)) listeners[name] = new List<Delegate>();
		return listeners[name];
	}

	/// <summary>A listener whose component has been destroyed is dropped.</summary>
	public void dispatch(string name, object data = null) {
		List<Delegate> list = Listeners(name);
		list.RemoveAll(d => d.Target is UnityEngine.Object && !(UnityEngine.Object)d.Target);
		foreach (Delegate d in list.ToArray()) {
			if (d is Action) ((Action)d)();
			else ((Action<CEvent>)d)(new CEvent { name = name, data = data, dispatcher = this });
		}
	}
}

public static class GameCenterManager
{
	public const string PLAYER_AUTHENTICATED = "player_authenticated";
	public const string PLAYER_AUTHENTICATION_FAILED = "player_authentication_failed";

	public static readonly EventDispatcher dispatcher = new EventDispatcher();
	static readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();

	public static void init() {
		Debug.Log("[GameCenter] player signed in");
		dispatcher.dispatch(PLAYER_AUTHENTICATED);
	}

	public static void reportScore(int score, string leaderboardId) {
		if (!bestScores.ContainsKey(leaderboardId) || score > bestScores[leaderboardId]) bestScores[leaderboardId] = score;
		Debug.Log("[GameCenter] " + leaderboardId + " gets score " + score);
	}

	public static void showLeaderBoard(string leaderboardId) {
		int best;
		bestScores.TryGetValue(leaderboardId, out best);
		Debug.Log("[GameCenter] leaderboard " + leaderboardId + ": best score " + best);
	}
}

public class LeaderBoardScoreData { }

public enum IOSDialogResult { YES, NO, RATED, REMIND, DECLINED }

public static class IOSDialogPopUpEvent
{
	public const string COMPLETE = "complete";
}

public class IOSRateUsPopUp : EventDispatcher
{
	public static IOSRateUsPopUp Create(string title, string message) {
		Debug.Log("[GameCenter] rate popup: " + title + " " + message);
		return new IOSRateUsPopUp();
	}

	public void Answer(IOSDialogResult result) { dispatch(IOSDialogPopUpEvent.COMPLETE, result); }
}
