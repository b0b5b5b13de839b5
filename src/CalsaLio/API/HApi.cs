namespace CalsaLio.API
{
	/// <summary>
	/// The game's door to the SDK. The SDK's context sets it up when it starts.
	/// </summary>
	public static class HApi
	{
		public static GameplayApi Gameplay { get; internal set; }
		public static UtilsApi Utils { get; internal set; }
		public static DevelopmentApi Development { get; internal set; }
	}
}
