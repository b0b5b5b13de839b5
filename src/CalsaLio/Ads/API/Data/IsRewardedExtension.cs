namespace CalsaLio.Ads.API.Data
{
	/// <summary>
	/// Tells which ad placements are rewarded, and their bit in RewardedAdsMask.
	/// </summary>
	public static class IsRewardedExtension
	{
		public static bool IsRewarded(this AdPlacement placement)
		{
			return placement != AdPlacement.Interstitial;
		}

		public static RewardedAdsMask GetRewardedAdsMask(this AdPlacement placement)
		{
			switch (placement)
			{
				case AdPlacement.Continue:
					return RewardedAdsMask.Continue;
				case AdPlacement.CurrencyBonus:
					return RewardedAdsMask.CurrencyBonus;
				case AdPlacement.FreeLetter:
					return RewardedAdsMask.FreeLetter;
				case AdPlacement.SpeedUp:
					return RewardedAdsMask.SpeedUp;
			}
			return RewardedAdsMask.None;
		}
	}
}
