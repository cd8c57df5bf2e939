// Stand-in for Prime31's GoogleSkuInfo: one product of the store listing.
public class GoogleSkuInfo
{
	public string productId { get; set; }
	public string price { get; set; }
}
