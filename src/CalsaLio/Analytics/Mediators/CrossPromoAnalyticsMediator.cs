/*
 * Reports when a promoted game's button is shown and when it is clicked. The handlers attach to
 * the view's OnShow and OnClick on register and detach on remove, and both go through SendEvent,
 * so the two events differ only in name.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Strange;
using CalsaLio.GameplayUI.CrossPromo.Implementation;
namespace CalsaLio.Analytics.Mediators
{
	public class CrossPromoAnalyticsMediator : HMediator<CrossPromoButton>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		public override void OnRegister()
		{
			base.OnRegister();
			View.OnShow += OnGameShow;
			View.OnClick += OnGameClick;
		}
		public override void OnRemove()
		{
			base.OnRemove();
			View.OnShow -= OnGameShow;
			View.OnClick -= OnGameClick;
		}
		private void OnGameShow()
		{
			SendEvent("cross_promo_shown", View.PromotedGameName);
		}
		private void OnGameClick()
		{
			SendEvent("cross_promo_click", View.PromotedGameName);
		}
		private void SendEvent(string eventName, string gameName)
		{
			// The game name is read from the view at the moment each event fires, so it matches
			// whatever the button is promoting then.
			analytics.LogEvent(factory.CreateEvent(eventName).ST1("menu").ST2("button").ST3("cross_promo").Value(1).Parameter("game_name", gameName));
		}
	}
}
