using CalsaLio.Strange;

namespace CalsaLio.Settings
{
	/// <summary>
	/// The toggle that turns music on or off.
	/// </summary>
	public class MusicToggle : HToggle
	{
	}
}
