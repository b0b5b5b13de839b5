using CalsaLio.API;
using strange.extensions.signal.impl;

namespace CalsaLio.Economy.Customization
{
	/// <summary>
	/// Dispatched with the preset the player chose.
	/// </summary>
	public class OnCustomizationActivatedSignal : Signal<CustomizationID>
	{
	}

	/// <summary>
	/// Dispatched with the preset the player unlocked.
	/// </summary>
	public class OnCustomizationUnlockedSignal : Signal<CustomizationID>
	{
	}

	/// <summary>
	/// Dispatched with the preset the player failed to unlock.
	/// </summary>
	public class OnCustomizationUnlockFailedSignal : Signal<CustomizationID>
	{
	}
}
