using CalsaLio.Strange;

namespace CalsaLio.Settings
{
	/// <summary>
	/// The toggle that turns sound effects on or off.
	/// </summary>
	public class SfxToggle : HToggle
	{
	}
}
