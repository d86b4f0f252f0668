/*
 * Pairs one refund transaction's identifier with its status details, forming an item of
 * SubmittedRefundDetails' list.
 */
namespace Norbedor.PayClient.Impl.Model.Transactions
{
  using Newtonsoft.Json;

  using Norbedor.PayClient.Impl.Model;
  using Norbedor.PayClient.Transactions;

  public class SubmittedRefundTransaction
  {
    public string Identifier { get; set; }

    public Norbedor.PayClient.Transactions.TransactionStatusDetails StatusDetails { get; set; }
  }
}
