// Stand-in for Google Play Games (GooglePlayGames): activating it leaves Social as it is, whose
// stand-in signs in at once.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Activate() { return new PlayGamesPlatform(); }
	}
}

namespace GooglePlayGames.BasicApi
{
	// The game names this namespace in a using but calls nothing in it.
	internal class Namespace { }
}
