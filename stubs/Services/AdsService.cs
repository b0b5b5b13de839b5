// Stand-in for the ads service: ads stay enabled, since nothing was bought; only a test's own call
// turns them off.
using System;
using CalsaLio.Ads.API.Models;

namespace Services
{
	public class AdsService : IAdsEnabledModel
	{
		public bool AreAdsEnabled { get; private set; } = true;

		public event Action<bool> adsStatusChangedEvent;

		public void SetAdsEnabled(bool enabled)
		{
			AreAdsEnabled = enabled;
			adsStatusChangedEvent?.Invoke(enabled);
		}
	}
}
