/*
 * Holds a shopper's email address and identifier.
 */
namespace Norbedor.PayClient.Transactions.Details
{
	public class ShopperDetails
	{
		public string Email { get; set; }

		public string Identifier { get; set; }

		public ShopperDetails()
		{
		}
	}
}
