/*
 * Logs rank_clicked when the leaderboard button is pressed, tagged with the current game state
 * from GameStateAnalyticsModel (menu, pause or game_end), so clicks can be split by where they
 * happened.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Strange;
using CalsaLio.Analytics.Models;
using CalsaLio.GameplayUI.Leaderboards;
namespace CalsaLio.Analytics.Mediators
{
	public class LeaderboardButtonAnalyticsMediator : HButtonMediator<LeaderboardButton>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private GameStateAnalyticsModel gameStateAnalytics;
		protected override void OnClick()
		{
			analytics.LogEvent(factory.CreateEvent("rank_clicked").ST1("menu").ST2("button").ST3(gameStateAnalytics.State));
		}
	}
}
