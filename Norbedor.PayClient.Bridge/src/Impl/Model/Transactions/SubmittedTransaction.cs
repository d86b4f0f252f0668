/*
 * Describes a submitted transaction by identifier and status, nesting its refund information.
 */
namespace Norbedor.PayClient.Impl.Model.Transactions
{
  using Newtonsoft.Json;

  using Norbedor.PayClient.Impl.Model;
  using Norbedor.PayClient.Transactions;

  public class SubmittedTransaction
  {
    public string Identifier { get; set; }

    public Norbedor.PayClient.Transactions.TransactionStatusDetails StatusDetails { get; set; }

    /// <summary>
    /// Null until set, so check it before reading refundTransactions.
    /// </summary>
    public SubmittedRefundDetails RefundDetails { get; set; }
  }
}
