using strange.extensions.signal.impl;

namespace CalsaLio.Score
{
	/// <summary>
	/// Dispatched with the new best score when it changes.
	/// </summary>
	public class OnBestScoreChangeSignal : Signal<int>
	{
	}
}
