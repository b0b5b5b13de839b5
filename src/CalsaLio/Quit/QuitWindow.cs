using strange.extensions.mediation.impl;

namespace CalsaLio.Quit
{
	/// <summary>
	/// The exit prompt window.
	/// </summary>
	public class QuitWindow : View
	{
	}
}
