namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// Transaction states numbered in the listed order, with CREATED as zero and the default; the
    /// count runs through to INCONCLUSIVE, which is fourteen.
    /// </summary>
    public enum TransactionState
    {
        CREATED,
        CONNECTING_TO_ACCESSORY,
        PREPARING,
        INITIALIZING_TRANSACTION,
        WAITING_FOR_CARD_PRESENTATION,
        WAITING_FOR_CARD_REMOVAL,
        WAITING_FOR_SCAN,
        PROCESSING,
        APPROVED,
        ACCEPTED,
        DECLINED,
        ABORTED,
        FAILED,
        NOT_REFUNDABLE,
        INCONCLUSIVE
    }
}
