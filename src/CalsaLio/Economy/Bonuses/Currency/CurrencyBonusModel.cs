using CalsaLio.Score;
using JetBrains.Annotations;

namespace CalsaLio.Economy.Bonuses.Currency
{
	/// <summary>
	/// The currency bonus pays the run's score.
	/// </summary>
	[UsedImplicitly]
	public class CurrencyBonusModel : ICurrencyBonusModel
	{
		[Inject] private IScoreModel score;

		public int AmountToCollect => score.CurrentScore;
	}
}
