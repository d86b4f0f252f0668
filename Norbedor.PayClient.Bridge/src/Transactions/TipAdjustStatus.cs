/*
 * Tip adjust statuses; UNKNOWN is zero and is kept apart from NOT_ADJUSTABLE.
 */
namespace Norbedor.PayClient.Transactions
{
    public enum TipAdjustStatus
    {
        UNKNOWN,
        ADJUSTABLE,
        NOT_ADJUSTABLE,
        ADJUSTED
    }
}
