/*
 * Logs a shown event and a clicked event for the currency bonus button, both under gameplay/result
 * and both carrying the amount the bonus model currently holds to collect.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Strange;
using CalsaLio.Economy.Bonuses.Currency;
namespace CalsaLio.Analytics.Mediators
{
	public class CurrencyBonusAnalyticsMediator : HButtonMediator<CurrencyBonusButton>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private ICurrencyBonusModel currencyBonusModel;
		public override void OnRegister()
		{
			base.OnRegister();
			View.OnCurrencyShow += OnShowButton;
		}
		private void OnShowButton()
		{
			// The amount is read when the button is shown, so if the model changes before the
			// click, the two events carry different values.
			analytics.LogEvent(factory.CreateEvent("reward_shown").ST1("gameplay").ST2("result").Value(currencyBonusModel.AmountToCollect));
		}
		protected override void OnClick()
		{
			analytics.LogEvent(factory.CreateEvent("reward_clicked").ST1("gameplay").ST2("result").Value(currencyBonusModel.AmountToCollect));
		}
		public override void OnRemove()
		{
			base.OnRemove();
			View.OnCurrencyShow -= OnShowButton;
		}
	}
}
