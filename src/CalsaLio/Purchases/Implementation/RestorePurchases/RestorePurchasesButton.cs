using CalsaLio.Strange;

namespace CalsaLio.Purchases.Implementation.RestorePurchases
{
	/// <summary>
	/// The button that restores the purchases.
	/// </summary>
	public class RestorePurchasesButton : HButton
	{
	}
}
