/*
 * Two transaction modes; ONLINE is zero and thus the default value.
 */
namespace Norbedor.PayClient.Transactions
{
    public enum TransactionMode
    {
        ONLINE,
        OFFLINE
    }
}
