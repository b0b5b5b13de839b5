using CalsaLio.Strange;

namespace CalsaLio.LetterCollection.Implementation.View.Buttons
{
	/// <summary>
	/// The button that gives a free letter for a rewarded ad.
	/// </summary>
	public class FreeLetterButton : HButton
	{
	}
}
