/*
 * Links the game to Google Play Games. Awake subscribes to the connection and manager events and
 * starts the plugin, and if a connection already exists it loads the player, achievements and
 * leaderboards right away. Loaded achievements copy their unlocked state into Data flags. Loaded
 * leaderboards only raise the stored overall stats, never lower them, and then save them.
 * OnDestroy removes the same listeners while the plugin objects still exist, and static helpers
 * connect, disconnect, submit scores and unlock achievements.
 */
using UnityEngine;
using System.Collections.Generic;

public class Google : MonoBehaviour {

	void Awake() { 

		//Subscribe to all events using the code below
		GooglePlayConnection.instance.addEventListener ("player_connected", OnPlayerConnected);
		GooglePlayConnection.instance.addEventListener ("player_disconnected", OnPlayerDisconnected);
		
		GooglePlayManager.instance.addEventListener ("player_loaded", OnPlayerInfoLoaded);
		GooglePlayManager.instance.addEventListener ("score_submited", OnScoreSubmited);
		
		// If the connection is already up when this component wakes, the connected event may not
		// fire again, so the player, achievements and boards are loaded here directly.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}
		
		//And you have to ALWAYS initialize plugin to warm it up
		GooglePlayConnection.instance.start(5);

		// These event names must match those removed in OnDestroy exactly, or the listeners stay
		// attached after this component is gone.
		GooglePlayManager.instance.addEventListener ("achievements_loaded", OnAchievementsLoaded);

		GooglePlayManager.instance.addEventListener ("leaderboards_loeaded", OnLeaderboardsLoaded);
	}
	
	void OnDestroy() {
		// IsDestroyed is checked first so that teardown skips plugin objects that have already
		// been destroyed.
		if(!GooglePlayConnection.IsDestroyed) {
			GooglePlayConnection.instance.removeEventListener ("player_connected", OnPlayerConnected);
			GooglePlayConnection.instance.removeEventListener ("player_disconnected", OnPlayerDisconnected);
		}
		
		if(!GooglePlayManager.IsDestroyed) {
			GooglePlayManager.instance.removeEventListener ("player_loaded", OnPlayerInfoLoaded);
			GooglePlayManager.instance.removeEventListener ("score_submited", OnScoreSubmited);
			GooglePlayManager.instance.removeEventListener ("achievements_loaded", OnAchievementsLoaded);
			GooglePlayManager.instance.removeEventListener ("leaderboards_loeaded", OnLeaderboardsLoaded);
		}
	}
	
	/// <summary>
	/// Does nothing when already connected. Otherwise it asks the plugin to connect, and the
	/// player_connected event then triggers the loading.
	/// </summary>
	public static void Connect() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			return;
		}
		GooglePlayConnection.instance.connect();
	}
	
	/// <summary>
	/// Disconnects only from the connected state and does nothing in any other state.
	/// </summary>
	public static void Disconnect() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.instance.disconnect();
			return;
		}
	}
	
	private void OnPlayerDisconnected() {
	}
	
	/// <summary>
	/// The results arrive later through OnPlayerInfoLoaded, OnAchievementsLoaded and
	/// OnLeaderboardsLoaded.
	/// </summary>
	private void OnPlayerConnected() {
		GooglePlayManager.instance.loadPlayer();
		LoadAchievements();
		LoadLeaderboards();
	}
	
	private void OnScoreSubmited(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;


	}

	private void OnPlayerInfoLoaded(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
		if(result.isSuccess) {
		} else {
		}
	}

	private void OnAchievementsLoaded(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
		if(result.isSuccess) {
			// Each known achievement id sets one Data flag to whether it is unlocked, so a locked
			// state clears the flag. Ids not listed here are ignored.
			foreach(KeyValuePair<string, GPAchievement> pair in GooglePlayManager.instance.achievements) 
			{
				// Equals is an ordinal string comparison, so keys must match the AchievementType
				// ids exactly, including case.
				if(pair.Key.Equals(AchievementType.HAILMARY)){
					Data.AchievementHailMary = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.TOTALRECALL)){
					Data.AchievementTotalRecall = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.COREGASM)){
					Data.AchievementCoreGasm = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.MATRIX)){
					Data.AchievementMatrix = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.RAVER)){
					Data.AchievementRaver = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.BEGINNING)){
					Data.AchievementBeginning = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.DENIED)){
					Data.AchievementDenied = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.HOUR)){
					Data.Achievement3600 = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.ARITHMAGIC)){
					Data.AchievementArithmagic = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.BROKENIN)){
					Data.AchievementBrokenIn = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.PACIFIST)){
					Data.AchievementPacifist = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.WARHAWK)){
					Data.AchievementWarhawk = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.SOLAR)){
					Data.AchievementSolar = pair.Value.state == GPAchievementState.STATE_UNLOCKED;
				} 
				else if(pair.Key.Equals(AchievementType.ALTEREGO)){
					Data.AchievementAlterEgo = pair.Value.state == GPAchievementState.STATE_UNLOCKED;


				}
			}


		} else {
		}
	}

	private void OnLeaderboardsLoaded(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
		if(result.isSuccess) {
			// Each of the four boards is queried for its public, all-time score.
			int Cores = GooglePlayManager.instance.GetLeaderBoard(LeaderboardTypes.CORES).GetScore(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME);
			int Levels = GooglePlayManager.instance.GetLeaderBoard(LeaderboardTypes.LEVELS).GetScore(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME);
			int Score = GooglePlayManager.instance.GetLeaderBoard(LeaderboardTypes.SCORE).GetScore(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME);
			int Time = GooglePlayManager.instance.GetLeaderBoard(LeaderboardTypes.TIME).GetScore(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME);
			// Local values only go up, so a server score below the stored one leaves the stored
			// value unchanged.
			if(Cores>Data.OverallCores){
				Data.OverallCores = Cores;
			}
			if(Levels>Data.OverallLevels){
				Data.OverallLevels = Levels;
			}
			if(Score>Data.OverallScore){
				Data.OverallScore = Score;
			}
			// The time value is divided by 1000 with integer division, which drops the remainder:
			// 125999 becomes 125 before the comparison.
			if(Time/ 1000 > Data.OverallTime){
				Data.OverallTime = Time/ 1000;
			}
			// Saved even when none of the four values changed.
			Data.WriteOverall();
		} else {
		}
	}
	
	public static void LoadAchievements() {
		GooglePlayManager.instance.loadAchievements();
	}
	
	public static void LoadLeaderboards() {
		GooglePlayManager.instance.loadLeaderBoards();
	}
	
	public static void SubmitOverallLeaderboardScore(string type, int val) {
		// The id and value go straight to the plugin, with no comparison against the local stats.
		GooglePlayManager.instance.submitScore(type, val);
	}
	
	public static void UnlockAchievement(string type) {

		// The sound plays before the report, whether or not the achievement was already unlocked.
		MasterAudio.PlaySound("Achievement Unlocked");
		GooglePlayManager.instance.reportAchievementById(type);
	}


}
/// <summary>
/// Leaderboard ids used as keys when OnLeaderboardsLoaded reads the boards.
/// </summary>
public class LeaderboardTypes
{
	public const string CORES = "leaderboard_corestruction_count";
	public const string LEVELS = "leaderboard_terminus_array_factor";
	public const string SCORE = "leaderboard_highest_score";
	public const string TIME = "leaderboard_core_exposure";


}

/// <summary>
/// Achievement ids compared against the keys of the plugin's achievement dictionary in
/// OnAchievementsLoaded.
/// </summary>
public class AchievementType
{
	public const string HAILMARY = "ACHIEVEMENT_ID_HAIL_MARY";
	public const string TOTALRECALL = "ACHIEVEMENT_ID_TOTAL_RECALL";
	public const string COREGASM = "ACHIEVEMENT_ID_COREGASM";
	public const string MATRIX = "ACHIEVEMENT_ID_MATRIX";
	public const string RAVER = "ACHIEVEMENT_ID_RAVER";
	public const string BEGINNING = "ACHIEVEMENT_ID_BEGINNING";
	public const string DENIED = "ACHIEVEMENT_ID_DENIED";
	public const string HOUR = "ACHIEVEMENT_ID_3600";
	public const string ARITHMAGIC = "ACHIEVEMENT_ID_ARITHMAGIC";
	public const string BROKENIN = "ACHIEVEMENT_ID_BROKEN_IN";
	public const string PACIFIST = "ACHIEVEMENT_ID_PACIFIST";

	public const string WARHAWK = "ACHIEVEMENT_ID_WARHAWK";
	public const string SOLAR = "ACHIEVEMENT_ID_SOLAR";
	public const string ALTEREGO = "ACHIEVEMENT_ID_ALTEREGO";


}

/// <summary>
/// Product ids that GoogleBilling.init registers with the billing plugin. The music id also appears
/// as a literal in OnBillingConnected.
/// </summary>
public class PurchaseType
{
	public const string FREEZE1 = "freeze_level_1";
	public const string FREEZE2 = "freeze_level_2";
	public const string FREEZE3 = "freeze_level_3";
	public const string SKIP1 = "skips_level_1";
	public const string SKIP2 = "skips_level_2";
	public const string SKIP3 = "skips_level_3";
	public const string UBER1 = "uber_level_1";
	public const string UBER2 = "uber_level_2";
	public const string UBER3 = "uber_level_3";
	public const string MUSIC = "music_tracks";

}
