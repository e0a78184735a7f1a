// Stand-in for the Google Play Games plugin types that the plugin fragments in src/ name; nothing in
// the game calls them, so they are empty.
namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}
