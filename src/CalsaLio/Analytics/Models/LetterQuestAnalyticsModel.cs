using JetBrains.Annotations;

namespace CalsaLio.Analytics.Models
{
	/// <summary>
	/// Logs letter-quest events in the menu/letters context.
	/// </summary>
	[UsedImplicitly]
	public class LetterQuestAnalyticsModel
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;

		public void LogAnalytics(string eventName, string st3 = null)
		{
			AnalyticsEvent e = factory.CreateEvent(eventName).ST1("menu").ST2("letters");
			if (st3 != null)
				e.ST3(st3);
			analytics.LogEvent(e);
		}
	}
}
