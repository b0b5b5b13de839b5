namespace TowerBloxx.Scripts.Utils
{
	public static class IntExtensions
	{
		/// <summary>
		/// Inclusive at both ends.
		/// </summary>
		public static bool IsInRange(this int value, int min, int max)
		{
			return value >= min && value <= max;
		}
	}
}
