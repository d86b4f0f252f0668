/*
 * Refund statuses; UNKNOWN is zero, and the trailing comma adds no member.
 */
namespace Norbedor.PayClient.Transactions.Details
{
    public enum RefundDetailsStatus
    {
        UNKNOWN,
        NON_REFUNDABLE,
        REFUNDABLE_PARTIAL_AND_FULL,
        REFUNDABLE_FULL_ONLY,
        REFUNDED,
    }
}
