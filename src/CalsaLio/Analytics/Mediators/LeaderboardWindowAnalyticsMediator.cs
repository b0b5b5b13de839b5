/*
 * Supplies the close event for the leaderboard window. The shared window base decides when
 * LogCloseEvent runs, and this class only builds rank_closed with menu/button and the current game
 * state as ST3.
 */
using CalsaLio.Analytics.Mediators.Base;
using CalsaLio.Analytics.Models;
using CalsaLio.Leaderboards;
using strange.extensions.mediation.impl;

namespace CalsaLio.Analytics.Mediators
{
    public class LeaderboardWindowAnalyticsMediator : WindowAnalyticsMediatorBase<LeaderboardWindow>
    {
        [Inject] private IAnalyticsService analytics;
        [Inject] private AnalyticsEventFactory factory;
        [Inject] private GameStateAnalyticsModel gameStateAnalytics;

        protected override void LogCloseEvent()
        {
            analytics.LogEvent(factory.CreateEvent("rank_closed").ST1("menu").ST2("button").ST3(gameStateAnalytics.State));
        }
    }
}
