/*
 * Logs game_exited under gameplay when the restart button is pressed. The value is the score
 * IScoreModel holds at that moment, so a current score of 42 sends the value 42.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Score;
using CalsaLio.Strange;
using CalsaLio.GameplayUI.BottomMenu;
namespace CalsaLio.Analytics.Mediators
{
	public class RestartButtonAnalyticsMediator : HButtonMediator<RestartButton>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private IScoreModel score;
		protected override void OnClick()
		{
			analytics.LogEvent(factory.CreateEvent("game_exited").ST1("gameplay").Value(score.CurrentScore));
		}
	}
}
