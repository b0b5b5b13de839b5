using strange.extensions.mediation.impl;

namespace CalsaLio.Leaderboards
{
	/// <summary>
	/// The leaderboard window.
	/// </summary>
	public class LeaderboardWindow : View
	{
	}
}
