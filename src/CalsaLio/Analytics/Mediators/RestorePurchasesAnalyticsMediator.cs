/*
 * Turns a restore purchases click into one of two signals. IOSRestoreAnalyticsModel listens to
 * both and does the logging.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Purchases.Implementation.Signals.IOS;
using CalsaLio.Analytics.Models;
using CalsaLio.Strange;
using CalsaLio.Purchases.Implementation.RestorePurchases;
namespace CalsaLio.Analytics.Mediators
{
	public class RestorePurchasesAnalyticsMediator : HButtonMediator<RestorePurchasesButton>
	{
		[Inject]
		private OnRestoreClickSignal restoreClicked;
		[Inject]
		private OnRestoreClickAfterRestoreSignal restoreClickedAfterRestore;
		[Inject]
		private IOSRestoreAnalyticsModel restoreAnalyticsModel;
		protected override void OnClick()
		{
			// IOSRestoreAnalyticsModel sets this flag after a completed restore, so later clicks
			// go to the after-restore signal instead.
			if (restoreAnalyticsModel.IsPurchaseRestored)
				restoreClickedAfterRestore.Dispatch();
			else
				restoreClicked.Dispatch();
		}
	}
}
