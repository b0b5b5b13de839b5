namespace CalsaLio.Economy
{
	/// <summary>
	/// A shop item's data.
	/// </summary>
	public class ItemData
	{
		public int price;
	}
}
