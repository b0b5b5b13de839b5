using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Rater.API
{
	/// <summary>
	/// The button that asks the player to rate the game.
	/// </summary>
	public class RaterButton : HButton
	{
	}
}
