// Stand-in for the app store: every restore click is answered unpaid, with nothing to restore;
// only a test's own call restores a product.
using CalsaLio.Purchases.Implementation;
using CalsaLio.Purchases.Implementation.Signals.IOS;

namespace Services
{
	public class StoreService
	{
		[Inject] private OnRestoreClickSignal restoreClick;
		[Inject] private OnRestoreClickAfterRestoreSignal restoreClickAfterRestore;
		[Inject] private OnIOSRestoreFailureSignal restoreFailure;
		[Inject] private OnIOSRestoreCompleteSignal restoreComplete;

		[PostConstruct]
		private void Listen()
		{
			restoreClick.AddListener(restoreFailure.Dispatch);
			restoreClickAfterRestore.AddListener(restoreFailure.Dispatch);
		}

		public void Restore(ProductInfo product)
		{
			restoreComplete.Dispatch(product);
		}
	}
}
