using System;

namespace CalsaLio.Ads.API.Models
{
	/// <summary>
	/// Whether ads are enabled, and their changes.
	/// </summary>
	public interface IAdsEnabledModel
	{
		bool AreAdsEnabled { get; }
		event Action<bool> adsStatusChangedEvent;
	}
}
