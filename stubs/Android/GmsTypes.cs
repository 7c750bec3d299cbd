// Stand-in for the Android Google Play services binding (not its code): types only, named by the
// files in src/Com. No job calls them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public interface PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
