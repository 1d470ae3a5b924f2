// Stand-in for the PlayFab SDK (client request and result models): the fields the game sets and reads.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	public class LoginWithCustomIDRequest
	{
		public string TitleId;
		public bool? CreateAccount;
		public string CustomId;
	}

	public class LoginResult
	{
		public string PlayFabId;
	}

	public class GetTitleDataRequest
	{
	}

	public class GetTitleDataResult
	{
		public Dictionary<string, string> Data;
	}
}
