using CalsaLio.Strange;
using strange.extensions.mediation.impl;

namespace CalsaLio.Analytics.Mediators.Base
{
	/// <summary>
	/// Base of the mediators that log the closing of a window, which happens when it is destroyed.
	/// </summary>
	public abstract class WindowAnalyticsMediatorBase<T> : HMediator<T> where T : View
	{
		public override void OnRemove()
		{
			base.OnRemove();
			LogCloseEvent();
		}

		protected abstract void LogCloseEvent();
	}
}
