/*
 * Logs customization preset events (chosen, unlocked and locked), each with the preset id as a
 * parameter. Init wires the three signals. The unlock and lock events send the item price from
 * EconomyConfig as the value, while chosen sends 1.
 */
using JetBrains.Annotations;
using CalsaLio.API;
using CalsaLio.Analytics.Extensions;
using CalsaLio.Config;
using CalsaLio.Economy;
using CalsaLio.Economy.Customization;
namespace CalsaLio.Analytics.Models
{
	[UsedImplicitly]
	public class CustomizationAnalyticsModel
	{
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private IConfigService config;
		[Inject]
		private OnCustomizationActivatedSignal onCustomizationActivated;
		[Inject]
		private OnCustomizationUnlockedSignal onCustomizationUnlocked;
		[Inject]
		private OnCustomizationUnlockFailedSignal onCustomizationUnlockFailed;
		public void Init()
		{
			onCustomizationActivated.AddListener(LogPresetChosen);
			onCustomizationUnlocked.AddListener(OnCustomizationUnlockedHandler);
			onCustomizationUnlockFailed.AddListener(LogPresetLocked);
		}
		/// <summary>
		/// Public so other code can log an unlock with its own ST1 and ST2; the signal path passes
		/// menu/custom. The price is looked up when the event is logged, so it reflects the current
		/// config.
		/// </summary>
		public void LogPresetUnlocked(CustomizationID customizationID, string st1, string st2)
		{
			analytics.LogEvent(factory.CreateEvent("preset_unlocked").ST1(st1).ST2(st2).Value(config.GetConfig<EconomyConfig>().GetItemData(customizationID).price).Parameter("preset_id", customizationID.ToAnalytics()));
		}
		private void OnCustomizationUnlockedHandler(CustomizationID customizationID)
		{
			LogPresetUnlocked(customizationID, "menu", "custom");
		}
		private void LogPresetChosen(CustomizationID customizationID)
		{
			analytics.LogEvent(factory.CreateEvent("preset_chosen").ST1("menu").ST2("custom").Value(1).Parameter("preset_id", customizationID.ToAnalytics()));
		}
		/// <summary>
		/// Runs on a failed unlock and uses the same price lookup as the unlock event, so both
		/// events report the same value for one preset.
		/// </summary>
		private void LogPresetLocked(CustomizationID customizationID)
		{
			analytics.LogEvent(factory.CreateEvent("preset_locked").ST1("menu").ST2("custom").Value(config.GetConfig<EconomyConfig>().GetItemData(customizationID).price).Parameter("preset_id", customizationID.ToAnalytics()));
		}
	}
}
