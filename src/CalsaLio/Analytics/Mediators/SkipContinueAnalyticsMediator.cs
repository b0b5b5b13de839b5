/*
 * Logs no_thanks_button_click when the skip-continue button is pressed and no_thanks_button_shown
 * when the button is enabled.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Analytics.Models;
using CalsaLio.Strange;
using CalsaLio.GameplayUI.Continue;
using UnityEngine;
namespace CalsaLio.Analytics.Mediators
{
	public class SkipContinueAnalyticsMediator : HButtonMediator<SkipContinueButton>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private ContinueAnalyticsModel continueAnalytics;
		protected override void OnClick()
		{
			analytics.LogEvent(factory.CreateEvent("no_thanks_button_click").ST1("gameplay").ST2("continue"));
		}
		/// <summary>
		/// Unity calls OnEnable each time the component becomes enabled. ContinueAnalyticsModel
		/// gates the log, so nothing is sent before the first game start signal.
		/// </summary>
		private void OnEnable()
		{
			if (continueAnalytics.CanLogContinue)
				analytics.LogEvent(factory.CreateEvent("no_thanks_button_shown").ST1("gameplay").ST2("continue"));
		}
	}
}
