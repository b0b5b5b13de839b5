using System;

namespace CalsaLio.Ads.API.Data
{
	/// <summary>
	/// A set of rewarded ad placements, one bit each.
	/// </summary>
	[Flags]
	public enum RewardedAdsMask
	{
		None = 0,
		Continue = 1,
		CurrencyBonus = 2,
		FreeLetter = 4,
		SpeedUp = 8
	}
}
