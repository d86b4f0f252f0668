/*
 * Refund transaction codes; UNKNOWN is zero and so the default value.
 */
namespace Norbedor.PayClient.Transactions
{
    public enum RefundTransactionCode
    {
        UNKNOWN,
        REFUND_BEFORE_CLEARING,
        REFUND_AFTER_CLEARING,
        PARTIAL_CAPTURE
    }
}
