using CalsaLio.API;
using CalsaLio.Config;

namespace CalsaLio.Economy
{
	/// <summary>
	/// The prices of the customization presets.
	/// </summary>
	public class EconomyConfig : AbstractConfig
	{
		private readonly ItemData[] items =
		{
			new ItemData { price = 0 },
			new ItemData { price = 250 },
			new ItemData { price = 500 }
		};

		public ItemData GetItemData(CustomizationID id)
		{
			return items[(int)id];
		}
	}
}
