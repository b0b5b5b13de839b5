using CalsaLio.Strange;

namespace CalsaLio.Settings
{
	/// <summary>
	/// The button that opens the privacy policy.
	/// </summary>
	public class PrivacyPolicyButton : HButton
	{
	}
}
