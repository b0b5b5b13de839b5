using CalsaLio.Strange;

namespace CalsaLio.Analytics.Mediators.Base
{
	/// <summary>
	/// Base of the mediators that log a button's clicks.
	/// </summary>
	public abstract class ButtonAnalyticsMediatorBase<T> : HButtonMediator<T> where T : HButton
	{
	}
}
