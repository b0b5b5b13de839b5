/*
 * Logs rate_shown and rate_clicked for the rate button under menu/button, with the current game
 * state as ST3. Every click is logged, but the shown event is deduplicated through a flag on
 * RateButtonAnalyticsModel.
 */
using CalsaLio.Analytics.Models;
using CalsaLio.Strange;
using CalsaLio.GameplayUI.Rater.API;

namespace CalsaLio.Analytics.Mediators
{
    public class RateButtonAnalyticsMediator : HButtonMediator<RaterButton>
    {
        [Inject] private IAnalyticsService analytics;
        [Inject] private AnalyticsEventFactory factory;
        [Inject] private GameStateAnalyticsModel gameStateAnalytics;
        [Inject] private RateButtonAnalyticsModel rateButtonAnalyticsModel;

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnShow += OnButtonShown;
        }

        protected override void OnClick()
        {
            SendEvent("rate_clicked");
        }

        private void OnButtonShown()
        {
            // The flag lives on the injected model rather than on this mediator. Once it is set,
            // later shows return here without logging.
            if (rateButtonAnalyticsModel.WasRateShownEventAlreadySent)
                return;

            SendEvent("rate_shown");
            rateButtonAnalyticsModel.WasRateShownEventAlreadySent = true;
        }

        private void SendEvent(string eventName)
        {
            analytics.LogEvent(factory.CreateEvent(eventName).ST1("menu").ST2("button").ST3(gameStateAnalytics.State));
        }

        public override void OnRemove()
        {
            // Detaches the show handler before the base removal runs.
            View.OnShow -= OnButtonShown;
            base.OnRemove();
        }
    }
}
