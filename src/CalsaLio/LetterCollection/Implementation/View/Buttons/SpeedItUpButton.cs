using CalsaLio.Strange;

namespace CalsaLio.LetterCollection.Implementation.View.Buttons
{
	/// <summary>
	/// The button that speeds up the letters timer for a rewarded ad.
	/// </summary>
	public class SpeedItUpButton : HButton
	{
	}
}
