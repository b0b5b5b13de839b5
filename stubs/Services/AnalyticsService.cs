// Stand-in for the analytics backend the SDK sends its events to: prints each event on one line
// and keeps them for the tests.
using System.Collections.Generic;
using CalsaLio.Analytics;
using UnityEngine;

namespace Services
{
	public class AnalyticsService : IAnalyticsService
	{
		public readonly List<string> Events = new List<string>();

		public void LogEvent(AnalyticsEvent e)
		{
			Events.Add(e.ToString());
			Host.Print("analytics: " + e);
		}
	}
}
