// Stand-in for the PlayFab SDK (client API): login succeeds locally with an id made from the
// custom id; title data is read from the local JSON file named by the setting PLAYFAB_TITLE_DATA
// (an object of key → value; a value that is not a string is handed on as its JSON text). No file
// gives empty title data. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
	public static class PlayFabSettings
	{
		public static string TitleId;
	}

	public class PlayFabError
	{
		public string ErrorMessage;
	}

	public static class PlayFabClientAPI
	{
		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			resultCallback(new LoginResult { PlayFabId = "local-" + request.CustomId });
		}

		public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			GetTitleDataResult result = new GetTitleDataResult { Data = new Dictionary<string, string>() };
			string path = Environment.GetEnvironmentVariable("PLAYFAB_TITLE_DATA");
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				try
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
							result.Data[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
				}
				catch (Exception e) when (e is JsonException || e is InvalidOperationException)
				{
					errorCallback(new PlayFabError { ErrorMessage = e.Message });
					return;
				}
			}
			resultCallback(result);
		}
	}
}
