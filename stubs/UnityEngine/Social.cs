// Stand-in for Unity's engine (UnityEngine): Social with a local user that signs in locally.
using System;

namespace UnityEngine.SocialPlatforms
{
public interface ILocalUser
{
	bool authenticated { get; }
	string userName { get; }
	string id { get; }
	void Authenticate(Action<bool> callback);
}
}

namespace UnityEngine
{
public static class Social
{
	class LocalUser : SocialPlatforms.ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get { return "LocalPlayer"; } }
		public string id { get { return "local"; } }
		public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
	}

	public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
}
}
