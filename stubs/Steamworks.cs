// Stand-in for the Steam client library (Steamworks, Steamworks.Data): a sign-in platform with no
// client running. Init leaves it invalid, nothing turns it valid, so every caller's Steam path stays off.
namespace Steamworks
{
	public static class SteamClient
	{
		public static bool IsValid => false;
		public static bool IsLoggedOn => false;

		public static void Init(uint appid, bool asyncCallbacks = true) { }
	}

	public struct Friend
	{
		public ulong Id;
		public string Name => "";
		public bool IsOnline => false;
		public int SteamLevel => 0;
	}

	public static class SteamFriends
	{
		public static IEnumerable<Friend> GetFriends() => Array.Empty<Friend>();
		public static bool SetRichPresence(string key, string value) => false;
	}
}

namespace Steamworks.Data
{
	public struct Achievement
	{
		public Achievement(string name) { }

		public bool Trigger(bool apply = true) => false;
	}
}
