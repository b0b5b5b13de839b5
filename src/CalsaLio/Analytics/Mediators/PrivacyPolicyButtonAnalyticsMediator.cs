/*
 * Logs gdpr_clicked under menu/options each time the privacy policy button is pressed, with no
 * state or value attached.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Strange;
using CalsaLio.Settings;

namespace CalsaLio.Analytics.Mediators
{
	public class PrivacyPolicyButtonAnalyticsMediator : HButtonMediator<PrivacyPolicyButton>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;

		protected override void OnClick()
		{
			analytics.LogEvent(factory.CreateEvent("gdpr_clicked").ST1("menu").ST2("options"));
		}
	}
}
