using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Boots the game through host/'s scenes, as the program does, with its own PlayerPrefs folder;
/// the test then acts through Program.Do steps as a player would.
/// </summary>
public abstract class GameRun : IDisposable
{
	protected readonly string prefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameRun()
	{
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", prefsDir);
		Environment.SetEnvironmentVariable("GPGS_SAVED_GAMES", Path.Combine(prefsDir, "gpgs"));
		Engine.Reset();
	}

	/// <summary>Launches the game ("Intro") and runs the steps (frames:N, call:..., touch:..., ...).</summary>
	protected void Start(params string[] steps)
	{
		Program.Boot();
		Steps(steps);
	}

	protected static Player Player => Singleton<Player>.GetInstance;
	protected static StageController Stage => Singleton<StageController>.GetInstance;
	protected static DialogManager Dialogs => Singleton<DialogManager>.GetInstance;

	protected static AllData ReadSave() { return GameDataManager.Deserialize<AllData>(PlayerPrefs.GetString("gamedatas")); }

	protected static void WriteSave(AllData d)
	{
		PlayerPrefs.SetString("gamedatas", GameDataManager.Serialize(d));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A returning player (prologue and first-battle tutorial done) in the battle, notice confirmed;
	/// tipsSeen: the tip boxes too (the first one pauses the day's first spawn).
	/// </summary>
	protected Player ToBattle(bool tipsSeen = false)
	{
		PlayerPrefs.SetInt("prologueSkip", 1);
		PlayerPrefs.SetInt("battleTutoSkip", 1);
		if (tipsSeen)
			foreach (en_tutoBoxType t in Enum.GetValues(typeof(en_tutoBoxType)))
				PlayerPrefs.SetInt("TUTO_" + t, 1);
		Start("frames:600", "call:NoticeManager.OnClickConfrim", "frames:60");
		return UnityEngine.Object.FindObjectOfType<Player>();
	}

	protected void Steps(params string[] steps)
	{
		foreach (string s in steps)
			Program.Do(s);
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(prefsDir))
			Directory.Delete(prefsDir, true);
	}
}
