using CalsaLio.Ads.API.Data;
using CalsaLio.Config;

namespace CalsaLio.Ads.Configs
{
	/// <summary>
	/// Which rewarded placements become free or hidden once ads are removed.
	/// </summary>
	public class RemoveAdsConfig : AbstractConfig
	{
		public RewardedAdsMask FreePlacementsWithRemoveAdsMask = RewardedAdsMask.Continue;
		public RewardedAdsMask PlacementsHiddenAfterRemoveAds = RewardedAdsMask.CurrencyBonus;
	}
}
