namespace CalsaLio.Analytics
{
	/// <summary>
	/// Creates analytics events by name.
	/// </summary>
	public class AnalyticsEventFactory
	{
		public AnalyticsEvent CreateEvent(string name)
		{
			return new AnalyticsEvent(name);
		}
	}
}
