/*
 * Four workflow kinds; POS is zero, so an unset value reads as POS.
 */
namespace Norbedor.PayClient.Model.Transactions
{
    public enum TransactionWorkflowType
    {
        POS,
        MOTO,
        GIFT_CARD,
        ALTERNATIVE_PAYMENT_METHOD
    }
}
