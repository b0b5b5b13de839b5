using System.Collections.Generic;
using System.Text;

namespace CalsaLio.Analytics
{
	/// <summary>
	/// A named analytics event with optional ST1, ST2, ST3, value and extra parameters.
	/// </summary>
	public class AnalyticsEvent
	{
		private readonly string name;
		private string st1;
		private string st2;
		private string st3;
		private int? value;
		private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

		public AnalyticsEvent(string name)
		{
			this.name = name;
		}

		public AnalyticsEvent ST1(string st1)
		{
			this.st1 = st1;
			return this;
		}

		public AnalyticsEvent ST2(string st2)
		{
			this.st2 = st2;
			return this;
		}

		public AnalyticsEvent ST3(string st3)
		{
			this.st3 = st3;
			return this;
		}

		public AnalyticsEvent Value(int value)
		{
			this.value = value;
			return this;
		}

		public AnalyticsEvent Parameter(string key, string value)
		{
			parameters.Add(new KeyValuePair<string, string>(key, value));
			return this;
		}

		public override string ToString()
		{
			var text = new StringBuilder(name);
			if (st1 != null)
				text.Append(" st1=").Append(st1);
			if (st2 != null)
				text.Append(" st2=").Append(st2);
			if (st3 != null)
				text.Append(" st3=").Append(st3);
			if (value != null)
				text.Append(" value=").Append(value.Value);
			foreach (var parameter in parameters)
				text.Append(' ').Append(parameter.Key).Append('=').Append(parameter.Value);
			return text.ToString();
		}
	}
}
