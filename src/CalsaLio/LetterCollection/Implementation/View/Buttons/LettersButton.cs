using CalsaLio.Strange;

namespace CalsaLio.LetterCollection.Implementation.View.Buttons
{
	/// <summary>
	/// The button that opens the letters window.
	/// </summary>
	public class LettersButton : HButton
	{
	}
}
