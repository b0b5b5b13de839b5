/*
 * Logs sound_turned_on or sound_turned_off under menu/options whenever the sound effects toggle
 * changes, choosing the name from the new value passed to OnClick.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Strange;
using CalsaLio.Settings;
namespace CalsaLio.Analytics.Mediators
{
	public class SfxAnalyticsMediator : HToggleMediator<SfxToggle>
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		protected override void OnClick(bool value)
		{
			LogEvent(value ? "sound_turned_on" : "sound_turned_off");
		}
		private void LogEvent(string eventName)
		{
			analytics.LogEvent(factory.CreateEvent(eventName).ST1("menu").ST2("options"));
		}
	}
}
