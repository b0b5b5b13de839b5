/*
 * Logs iOS purchase-restore events and remembers whether a restore has completed. Init subscribes
 * four signals, and each handler passes through OnIOSRestoreEvent into LogAnalytics under
 * menu/options. A completed restore also sets the flag that RestorePurchasesAnalyticsMediator
 * reads to pick its signal.
 */
using JetBrains.Annotations;
using CalsaLio.Purchases.Implementation;
using CalsaLio.Purchases.Implementation.Signals.IOS;
using CalsaLio.Utils.PlayerPrefs;
namespace CalsaLio.Analytics.Models
{
	[UsedImplicitly]
	public class IOSRestoreAnalyticsModel
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private OnRestoreClickAfterRestoreSignal iosRestoreClickAfterRestore;
		[Inject]
		private OnRestoreClickSignal iosRestoreClick;
		[Inject]
		private OnIOSRestoreCompleteSignal iosRestoreComplete;
		[Inject]
		private OnIOSRestoreFailureSignal iosRestoreFailure;
		/// <summary>
		/// Kept through BoolPP under a fixed key, so every instance reads and writes the same
		/// stored flag.
		/// </summary>
		private readonly BoolPP isPurchaseRestored = new BoolPP("CalsaLio.Analytics.isPurchaseRestored");
		public bool IsPurchaseRestored
		{
			get => isPurchaseRestored;
			private set => isPurchaseRestored.Value = value;
		}
		public void Init()
		{
			iosRestoreClickAfterRestore.AddListener(OnIOSRestoreClickedAfterRestore);
			iosRestoreClick.AddListener(OnIOSRestoreClicked);
			iosRestoreFailure.AddListener(OnIOSRestoreFailed);
			iosRestoreComplete.AddListener(OnIOSRestoreCompleted);
		}
		private void OnIOSRestoreClickedAfterRestore()
		{
			OnIOSRestoreEvent("restore_ios_iap_clicked_after_restore");
		}
		private void OnIOSRestoreClicked()
		{
			OnIOSRestoreEvent("restore_ios_iap_clicked");
		}
		private void OnIOSRestoreFailed()
		{
			OnIOSRestoreEvent("restore_ios_iap_failed");
		}
		private void OnIOSRestoreCompleted(ProductInfo productInfo)
		{
			OnIOSRestoreEvent("restore_ios_iap_completed", productInfo);
			IsPurchaseRestored = true;
		}
		private void OnIOSRestoreEvent(string eventName, ProductInfo productInfo = null)
		{
			// Only the completed handler passes product info. For the other handlers both
			// null-conditionals give null, so no ST3 or value is set.
			LogAnalytics(eventName, "menu", "options", productInfo?.ShopId, productInfo?.PriceCents);
		}
		private void LogAnalytics(string StandardEventName, string st1, string st2, string st3, int? value)
		{
			AnalyticsEvent e = factory.CreateEvent(StandardEventName).ST1(st1).ST2(st2);
			// ST3 and the value are added only when present; for example, a completed restore
			// priced at 199 cents adds the shop id as ST3 and 199 as the value.
			if (st3 != null)
				e.ST3(st3);
			if (value != null)
				e.Value(value.Value);
			analytics.LogEvent(e);
		}
	}
}
