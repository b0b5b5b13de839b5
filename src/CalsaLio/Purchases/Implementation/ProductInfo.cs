namespace CalsaLio.Purchases.Implementation
{
	/// <summary>
	/// A store product: its shop id and price in cents.
	/// </summary>
	public class ProductInfo
	{
		public string ShopId { get; }
		public int PriceCents { get; }

		public ProductInfo(string shopId, int priceCents)
		{
			ShopId = shopId;
			PriceCents = priceCents;
		}
	}
}
