// Stand-in for Prime31's GooglePurchase: one purchase as the billing events report it.
public class GooglePurchase
{
	public string productId { get; set; }

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId;
	}
}
