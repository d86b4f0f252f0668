/*
 * Holds a refund's overall status together with the refund transactions submitted under it.
 */
namespace Norbedor.PayClient.Impl.Model.Transactions
{
  using System.Collections.Generic;

  using Newtonsoft.Json;

  using Norbedor.PayClient.Impl.Model;
  using Norbedor.PayClient.Transactions.Details;

  public class SubmittedRefundDetails
  {
    public Norbedor.PayClient.Transactions.Details.RefundDetailsStatus status { get; set; }

    /// <summary>
    /// Null until assigned, since nothing here creates the list.
    /// </summary>
    public List<SubmittedRefundTransaction> refundTransactions { get; set; }
  }
}
