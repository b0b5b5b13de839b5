using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Leaderboards
{
	/// <summary>
	/// The button that opens the leaderboard.
	/// </summary>
	public class LeaderboardButton : HButton
	{
	}
}
