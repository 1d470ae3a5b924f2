// Stand-in for Google Play Games (saved games): each saved game is a file in the local folder
// named by the setting GPGS_SAVED_GAMES (default: a folder under the temp folder). Opening needs a
// signed-in Social.localUser; reading a game never written answers InternalError. There is no
// selection UI: it closes at once.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success = 1, InternalError = -2, AuthenticationError = -3 }

	public enum SelectUIStatus { SavedGameSelected = 1, UserClosedUI = 2 }

	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public struct SavedGameMetadataUpdate { }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
	}

	class LocalSavedGame : ISavedGameMetadata
	{
		public string Filename { get; set; }
	}

	class LocalSavedGameClient : ISavedGameClient
	{
		internal static string PathOf(string file)
		{
			string dir = Environment.GetEnvironmentVariable("GPGS_SAVED_GAMES");
			if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "zombie_saved_games");
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, file);
		}

		/// <summary>
		/// Ignores source and resolutionStrategy and neither creates nor checks the file, unlike
		/// Google Play Games, which opens or creates the cloud save and resolves conflicts.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (Social.localUser.authenticated) callback(SavedGameRequestStatus.Success, new LocalSavedGame { Filename = filename });
			else callback(SavedGameRequestStatus.AuthenticationError, null);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			string path = PathOf(metadata.Filename + ".sav");
			if (File.Exists(path)) completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(path));
			else completedCallback(SavedGameRequestStatus.InternalError, null);
		}

		/// <summary>
		/// Writes and answers Success without checking sign-in and drops updateForMetadata, whereas
		/// Google Play Games also applies the metadata change.
		/// </summary>
		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			File.WriteAllBytes(PathOf(metadata.Filename + ".sav"), updatedBinaryData);
			callback(SavedGameRequestStatus.Success, metadata);
		}

		public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			callback(SelectUIStatus.UserClosedUI, null);
		}
	}
}
