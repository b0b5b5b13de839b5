using CalsaLio.API;

namespace CalsaLio.Analytics.Extensions
{
	/// <summary>
	/// Turns a customization preset into its analytics name.
	/// </summary>
	public static class CustomizationIDExtensions
	{
		public static string ToAnalytics(this CustomizationID id)
		{
			return id.ToString().ToLowerInvariant();
		}
	}
}
