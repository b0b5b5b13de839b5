using strange.extensions.mediation.impl;

namespace CalsaLio.Settings
{
	/// <summary>
	/// The settings window.
	/// </summary>
	public class SettingsWindow : View
	{
	}
}
