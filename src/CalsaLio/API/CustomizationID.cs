namespace CalsaLio.API
{
	/// <summary>
	/// The customization presets.
	/// </summary>
	public enum CustomizationID
	{
		Classic,
		Night,
		Gold
	}
}
