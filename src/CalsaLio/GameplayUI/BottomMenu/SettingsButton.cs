using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.BottomMenu
{
	/// <summary>
	/// The button that opens the settings window.
	/// </summary>
	public class SettingsButton : HButton
	{
	}
}
