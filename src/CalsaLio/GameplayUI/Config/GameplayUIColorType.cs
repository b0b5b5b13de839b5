namespace CalsaLio.GameplayUI.Config
{
	/// <summary>
	/// The gameplay UI elements that take a colour from the config.
	/// </summary>
	public enum GameplayUIColorType
	{
		TopBar,
		ResumeButton
	}
}
