namespace CalsaLio.Economy.Bonuses.Currency
{
	/// <summary>
	/// The currency bonus the player can collect.
	/// </summary>
	public interface ICurrencyBonusModel
	{
		int AmountToCollect { get; }
	}
}
