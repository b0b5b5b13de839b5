/*
 * Logs presets_clicked when the customization button is pressed, tagged with the current game
 * state from GameStateAnalyticsModel (menu, pause or game_end), so clicks can be split by where
 * they happened.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Strange;
using CalsaLio.Analytics.Models;
using CalsaLio.GameplayUI.BottomMenu;
namespace CalsaLio.Analytics.Mediators
{
	public class CustomizationButtonAnalyticsMediator : HButtonMediator<CustomizationButton>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private GameStateAnalyticsModel gameStateAnalytics;
		protected override void OnClick()
		{
			analytics.LogEvent(factory.CreateEvent("presets_clicked").ST1("menu").ST2("button").ST3(gameStateAnalytics.State));
		}
	}
}
