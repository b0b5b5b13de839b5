using System;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.Currency
{
	/// <summary>
	/// The button that collects the currency bonus; raises OnCurrencyShow each time it is shown.
	/// </summary>
	public class CurrencyBonusButton : HButton
	{
		public event Action OnCurrencyShow;

		protected override void OnEnable()
		{
			base.OnEnable();
			OnCurrencyShow?.Invoke();
		}
	}
}
