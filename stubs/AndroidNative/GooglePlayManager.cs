// Stand-in for the phone's Google Play games services (player, achievements, leaderboards); it also keeps the server's state.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayResult {
	public bool isSuccess;

	public GooglePlayResult(bool isSuccess) {
		this.isSuccess = isSuccess;
	}
}

public class GPAchievement {
	public string id;
	public GPAchievementState state;

	public GPAchievement(string id, GPAchievementState state) {
		this.id = id;
		this.state = state;
	}
}

public class GPLeaderBoard {
	public string id;
	public long score;	// the player's best; tests may set it

	public GPLeaderBoard(string id) {
		this.id = id;
	}

	/// <summary>
	/// Both arguments are ignored here: each board keeps one score, with no separate collections or
	/// time spans.
	/// </summary>
	public int GetScore(GPCollectionType collection, GPBoardTimeSpan span) {
		return (int)score;
	}
}

public class GooglePlayManager : Singletone<GooglePlayManager> {
	// server-side state: tests may preset it before a load
	public Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	public Dictionary<string, GPLeaderBoard> leaderBoards = new Dictionary<string, GPLeaderBoard>();

	private static bool connected {
		get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; }
	}

	public void loadPlayer() { StartCoroutine(Answer("player_loaded")); }
	public void loadAchievements() { StartCoroutine(Answer("achievements_loaded")); }
	public void loadLeaderBoards() { StartCoroutine(Answer("leaderboards_loeaded")); }

	public void submitScore(string boardId, long score) {
		if(connected) {
			GPLeaderBoard board = GetLeaderBoard(boardId);
			if(score > board.score)
				board.score = score;
		}
		StartCoroutine(Answer("score_submited"));
	}

	public void reportAchievementById(string id) {
		if(!connected)
			return;
		GPAchievement a;
		if(!achievements.TryGetValue(id, out a)) {
			a = new GPAchievement(id, GPAchievementState.STATE_REVEALED);
			achievements[id] = a;
		}
		a.state = GPAchievementState.STATE_UNLOCKED;
	}

	public GPLeaderBoard GetLeaderBoard(string id) {
		GPLeaderBoard board;
		if(!leaderBoards.TryGetValue(id, out board)) {
			board = new GPLeaderBoard(id);
			leaderBoards[id] = board;
		}
		return board;
	}

	/// <summary>
	/// Prints the list to the log instead of opening the Google Play achievements screen.
	/// </summary>
	public void showAchivmentsUI() {
		Debug.Log("Achievements:");
		foreach(GPAchievement a in achievements.Values)
			Debug.Log("  " + a.id + " " + a.state);
	}

	public void showLeaderBoardsUI() {
		Debug.Log("Leaderboards:");
		foreach(GPLeaderBoard b in leaderBoards.Values)
			Debug.Log("  " + b.id + " " + b.score);
	}

	// answers on a later frame; a request made while not signed in fails
	private IEnumerator Answer(string eventName) {
		bool ok = connected;
		yield return null;
		dispatch(eventName, new GooglePlayResult(ok));
	}
}
