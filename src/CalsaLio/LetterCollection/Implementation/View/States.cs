namespace CalsaLio.LetterCollection.Implementation.View
{
	/// <summary>
	/// The letters window's states.
	/// </summary>
	public enum States
	{
		NORMAL,
		TIMER
	}
}
