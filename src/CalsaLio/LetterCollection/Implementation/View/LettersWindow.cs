namespace CalsaLio.LetterCollection.Implementation.View
{
	/// <summary>
	/// The letters window, showing either the letters or the timer.
	/// </summary>
	public class LettersWindow : strange.extensions.mediation.impl.View
	{
		public States State = States.NORMAL;
	}
}
