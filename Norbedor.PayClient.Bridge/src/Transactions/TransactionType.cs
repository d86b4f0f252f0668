/*
 * Transaction kinds; UNKNOWN is zero, unlike TransactionParametersType, whose zero member is
 * CHARGE.
 */
namespace Norbedor.PayClient.Transactions
{
    public enum TransactionType
    {
        UNKNOWN,
        CHARGE,
        REFUND,
        PREAUTHORIZE,
        CREDIT,
        ACTIVATION,
        BALANCE_INQUIRY,
        CASHOUT,
        VERIFICATION,
        INCREMENTAL_AUTHORIZATION
    }
}
