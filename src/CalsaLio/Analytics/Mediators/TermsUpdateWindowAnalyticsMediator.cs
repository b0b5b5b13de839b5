/*
 * Logs gdpr_displayed under menu/options from Start, which Unity runs once per component, so each
 * window instance reports a single display.
 */
using CalsaLio.GDPR.API.Windows;
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Analytics.Mediators
{
    public class TermsUpdateWindowAnalyticsMediator : HMediator<TermsUpdateWindow>
    {
        [Inject] private IAnalyticsService analytics;
        [Inject] private AnalyticsEventFactory factory;

        private void Start()
        {
            analytics.LogEvent(factory.CreateEvent("gdpr_displayed").ST1("menu").ST2("options"));
        }
    }
}
