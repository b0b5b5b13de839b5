/*
 * Logs launch and focus events: back_opened with value 1 on game restart, and focus_lost or resume
 * from PauseManager.OnPause depending on whether the app is pausing or resuming.
 */
using JetBrains.Annotations;
using CalsaLio.Core.Signals;
using CalsaLio.Utils;
namespace CalsaLio.Analytics.Models
{
	[UsedImplicitly]
	public class LaunchAnalyticsModel
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private GameRestartSignal gameRestart;
		public void Init()
		{
			gameRestart.AddListener(OnGameRestart);
			PauseManager.OnPause += OnApplicationPause;
		}
		private void OnGameRestart()
		{
			analytics.LogEvent(factory.CreateEvent("back_opened").ST1("launch").Value(1));
		}
		private void OnApplicationPause(bool pauseStatus)
		{
			// True means the app is pausing. Only the resume branch carries a value.
			if (pauseStatus)
				analytics.LogEvent(factory.CreateEvent("focus_lost").ST1("gameplay"));
			else
				analytics.LogEvent(factory.CreateEvent("resume").ST1("launch").Value(1));
		}
	}
}
