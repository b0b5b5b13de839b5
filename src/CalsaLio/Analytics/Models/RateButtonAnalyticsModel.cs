using JetBrains.Annotations;

namespace CalsaLio.Analytics.Models
{
	/// <summary>
	/// Remembers whether the rate button's show event was already sent.
	/// </summary>
	[UsedImplicitly]
	public class RateButtonAnalyticsModel
	{
		public bool WasRateShownEventAlreadySent { get; set; }
	}
}
