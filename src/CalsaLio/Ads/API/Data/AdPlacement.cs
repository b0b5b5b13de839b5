namespace CalsaLio.Ads.API.Data
{
	/// <summary>
	/// The places where an ad can be shown.
	/// </summary>
	public enum AdPlacement
	{
		Continue,
		CurrencyBonus,
		FreeLetter,
		SpeedUp,
		Interstitial
	}
}
