/*
 * Refund process kinds; the trailing comma after SAME_CARD adds no member.
 */
namespace Norbedor.PayClient.Transactions.Details
{
    public enum RefundDetailsProcess
    {
        UNKNOWN,
        ANY_CARD,
        WITHOUT_CARD,
        SAME_CARD,
    }
}
