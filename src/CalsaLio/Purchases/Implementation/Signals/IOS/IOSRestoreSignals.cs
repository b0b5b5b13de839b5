using CalsaLio.Purchases.Implementation;
using strange.extensions.signal.impl;

namespace CalsaLio.Purchases.Implementation.Signals.IOS
{
	/// <summary>
	/// Dispatched when restore is clicked before any purchase was restored.
	/// </summary>
	public class OnRestoreClickSignal : Signal
	{
	}

	/// <summary>
	/// Dispatched when restore is clicked after a purchase was restored.
	/// </summary>
	public class OnRestoreClickAfterRestoreSignal : Signal
	{
	}

	/// <summary>
	/// Dispatched when an iOS restore fails.
	/// </summary>
	public class OnIOSRestoreFailureSignal : Signal
	{
	}

	/// <summary>
	/// Dispatched with the restored product when an iOS restore completes.
	/// </summary>
	public class OnIOSRestoreCompleteSignal : Signal<ProductInfo>
	{
	}
}
