using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.Continue
{
	/// <summary>
	/// The continue screen's button that declines the continue.
	/// </summary>
	public class SkipContinueButton : HButton
	{
	}
}
