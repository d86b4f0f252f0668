/*
 * Transaction statuses; UNKNOWN is zero, and INCONCLUSIVE, the last member, is eight.
 */
namespace Norbedor.PayClient.Transactions
{
    public enum TransactionStatus
    {
        UNKNOWN,
        INITIALIZED,
        PENDING,
        APPROVED,
        ACCEPTED,
        DECLINED,
        ERROR,
        ABORTED,
        INCONCLUSIVE
    }
}
