namespace CalsaLio.Analytics
{
	/// <summary>
	/// Sends analytics events.
	/// </summary>
	public interface IAnalyticsService
	{
		void LogEvent(AnalyticsEvent e);
	}
}
