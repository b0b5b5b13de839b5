using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.BottomMenu
{
	/// <summary>
	/// The button that opens the customization presets.
	/// </summary>
	public class CustomizationButton : HButton
	{
	}
}
