/*
 * Builds and caches a comma-separated list of rewarded ad placement names for analytics. The list
 * is built the first time it is read and rebuilt when the ads status event fires or
 * RemoveAdsConfig changes. Init must run before a build with ads disabled, because that path reads
 * config.
 */
using System.Linq;
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Ads.Configs;
using CalsaLio.Config;
using JetBrains.Annotations;

namespace CalsaLio.Analytics.Models
{
    [UsedImplicitly]
    public class AdsEnabledAnalyticsModel
    {
        [Inject] private IAdsEnabledModel adsEnabledModel;
        [Inject] private IConfigService configService;

        private RemoveAdsConfig config;
        /// <summary>
        /// Null means the list hasn't been built yet, and the getter checks for that to trigger the
        /// first build.
        /// </summary>
        private string rewardedAdsString;

        public string RewardAdsStringForAnalytics
        {
            get
            {
                if (rewardedAdsString == null)
                    GenerateRewardedAdsString(adsEnabledModel.AreAdsEnabled);
                return rewardedAdsString;
            }
        }

        private void GenerateRewardedAdsString(bool newAdsStatus)
        {
            rewardedAdsString = GenerateString(newAdsStatus);
        }

        private void OnChanged(AbstractConfig newConfig)
        {
            GenerateRewardedAdsString(adsEnabledModel.AreAdsEnabled);
        }

        private string GenerateString(bool adsStatus)
        {
            var allValues = System.Enum.GetValues(typeof(AdPlacement)).Cast<AdPlacement>();
            // With ads enabled, every rewarded placement is listed. With ads disabled, a rewarded
            // placement is listed only if its rewarded mask is in neither config mask. The names
            // come from the G format and are joined by commas with no spaces.
            var rewardedValues = adsStatus
                ? allValues.Where(IsRewardedExtension.IsRewarded)
                : allValues.Where(x => x.IsRewarded() && CanRewardedBeShown(x));

            return string.Join(",", rewardedValues.Select(placement => placement.ToString("G")).ToArray());
        }

        private bool CanRewardedBeShown(AdPlacement placement)
        {
            return !config.FreePlacementsWithRemoveAdsMask.HasFlag(placement.GetRewardedAdsMask()) &&
                   !config.PlacementsHiddenAfterRemoveAds.HasFlag(placement.GetRewardedAdsMask());
        }

        public void Init()
        {
            adsEnabledModel.adsStatusChangedEvent += GenerateRewardedAdsString;
            config = configService.GetConfig<RemoveAdsConfig>();
            config.OnChanged += OnChanged;
        }

        /// <summary>
        /// Detaches both subscriptions when the object is finalized. config is checked for null
        /// because it is only assigned in Init.
        /// </summary>
        ~AdsEnabledAnalyticsModel()
        {
            adsEnabledModel.adsStatusChangedEvent -= GenerateRewardedAdsString;
            if (config != null) config.OnChanged -= OnChanged;
        }
    }
}
