// Stand-in for Unity's engine (UnityEngine): Application. Scene loads are done by Engine (at the end of
// the frame); OpenURL only records the address in Engine.OpenedURLs; the language comes from
// Engine.SystemLanguage.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public static class Application
{
	public static string loadedLevelName { get; internal set; } = "";
	public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }

	public static void LoadLevel(string name) { Engine.LoadLevel(name, false); }
	public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true); }
	public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); }
	public static void Quit() { Engine.Quit(); }
}

public enum SystemLanguage { Arabic, Chinese, English, German, Indonesian, Japanese, Korean, Russian, Spanish }
}
