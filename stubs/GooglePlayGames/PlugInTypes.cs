// Stand-in for the Google Play Games plug-in (not its code): types only, named by the plug-in
// files in src/GooglePlayGames. No job calls them.
namespace GooglePlayGames
{
	public class TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration { }
	public enum CommonStatusCodes { }
	public class PlayerStats { }
	public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
}
