/*
 * Activates Play Games and signs in at startup, reports achievements by enum name, and saves or
 * reads one named cloud slot. A save takes a fresh AllData of the current state, turns it into
 * bytes through GameDataManager, opens the slot with the longest-playtime conflict rule and
 * commits it. Save and load both answer the SettingsManager found in the scene, on success and on
 * failure alike.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Google Play Games: sign-in, achievements and the cloud save. The cloud callbacks go to the open
/// SettingsManager (uploadResult / OnSavedGameDataRead).
/// </summary>
public class GameServiceManager : Singleton<GameServiceManager>
{
	/// <summary>
	/// TopUIController builds the day names as "SuccessClearDay" + day, every 15th day and day 365.
	/// </summary>
	public enum en_achievement
	{
		/// <summary>
		/// SetAchievement sends each member's name unchanged as the achievement id, so renaming a
		/// member changes the id it reports.
		/// </summary>
		SuccessClearDay15, SuccessClearDay30, SuccessClearDay45, SuccessClearDay60, SuccessClearDay75,
		SuccessClearDay90, SuccessClearDay105, SuccessClearDay120, SuccessClearDay135, SuccessClearDay150,
		SuccessClearDay165, SuccessClearDay180, SuccessClearDay195, SuccessClearDay210, SuccessClearDay225,
		SuccessClearDay240, SuccessClearDay255, SuccessClearDay270, SuccessClearDay285, SuccessClearDay300,
		SuccessClearDay315, SuccessClearDay330, SuccessClearDay345, SuccessClearDay360, SuccessClearDay365,
		SummonDrdan,
		SummonLumberjackLarry,
		SummonFarmerPhil,
		SummonCheerleaderChelsey,
		SummonBabyBen,
	}

	// 클라우드 저장 데이터
	public AllData allData = new AllData();

	private readonly string savedGameName = "ZombieSavedGame";

	void Awake()
	{
		PlayGamesPlatform.Activate();
		// Signed in at launch: achievements (SetAchievement) are only recorded for a signed-in player.
		Social.localUser.Authenticate((bool success) => { });
	}

	public void SignInGoogle(Action callback)
	{
		// The callback runs only on success, so a failed sign-in ends the retry of ShowAchievement
		// or a ranking tab.
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				callback();
			}
		});
	}

	public string GetGoogleUserName()
	{
		return Social.localUser.userName;
	}

	public void SetAchievement(en_achievement achievement)
	{
		// Progress 100.0 unlocks it outright; the result is ignored.
		PlayGamesPlatform.Instance.ReportProgress(achievement.ToString(), 100.0, (bool success) => { });
	}

	public void ShowAchievement()
	{
		if (Social.localUser.authenticated)
		{
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
		else
		{
			// After a successful sign-in this runs again and then finds the player authenticated.
			SignInGoogle(ShowAchievement);
		}
	}

	public void ShowSelectUI()
	{
		PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI("Saved Games", 4, false, true, (SelectUIStatus status, ISavedGameMetadata game) => { });
	}

	public void SaveToCloud()
	{
		allData = new AllData();
		allData.UpdateData();
		// The bytes are taken before the slot opens, so the save holds the state at the time of
		// the call.
		byte[] data = Singleton<GameDataManager>.GetInstance.ObjectToByteArray(allData);

		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(savedGameName, DataSource.ReadCachedOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus status, ISavedGameMetadata game) => {
			if (status == SavedGameRequestStatus.Success)
			{
				PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, new SavedGameMetadataUpdate(), data, (SavedGameRequestStatus commitStatus, ISavedGameMetadata written) => {
					GetSettingsManager().uploadResult(commitStatus == SavedGameRequestStatus.Success);
				});
			}
			else
			{
				GetSettingsManager().uploadResult(false);
			}
		});
	}

	public void LoadFromCloud()
	{
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(savedGameName, DataSource.ReadCachedOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus status, ISavedGameMetadata game) => {
			if (status == SavedGameRequestStatus.Success)
			{
				PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, GetSettingsManager().OnSavedGameDataRead);
			}
			else
			{
				// A failed open goes to the same callback with null data, so the settings screen
				// handles both outcomes in one place.
				GetSettingsManager().OnSavedGameDataRead(status, null);
			}
		});
	}

	private SettingsManager GetSettingsManager()
	{
		return (SettingsManager)FindObjectOfType(typeof(SettingsManager));
	}
}
