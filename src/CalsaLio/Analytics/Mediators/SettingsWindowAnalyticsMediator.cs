/*
 * Supplies the close event for the settings window to the shared window base. Its options_closed
 * event puts the current game state in ST2, while the button mediators put the state in ST3.
 */
using CalsaLio.Analytics.Mediators.Base;
using CalsaLio.Analytics.Models;
using CalsaLio.Settings;
using strange.extensions.mediation.impl;

namespace CalsaLio.Analytics.Mediators
{
    public class SettingsWindowAnalyticsMediator : WindowAnalyticsMediatorBase<SettingsWindow>
    {
        [Inject] private IAnalyticsService analytics;
        [Inject] private AnalyticsEventFactory factory;
        [Inject] private GameStateAnalyticsModel gameStateAnalytics;

        protected override void LogCloseEvent()
        {
            analytics.LogEvent(factory.CreateEvent("options_closed").ST1("menu").ST2(gameStateAnalytics.State));
        }
    }
}
