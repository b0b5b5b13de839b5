using strange.extensions.signal.impl;

namespace CalsaLio.GameplayUI.Continue
{
	/// <summary>
	/// Dispatched when the continue countdown runs out.
	/// </summary>
	public class OnContinueCompleteSignal : Signal
	{
	}
}
