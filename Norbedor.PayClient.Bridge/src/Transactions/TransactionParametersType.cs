/*
 * Transaction parameter kinds; CHARGE is zero, so unset values read as CHARGE, with no UNKNOWN
 * member to catch them.
 */
namespace Norbedor.PayClient.Transactions
{
    public enum TransactionParametersType
    {
        CHARGE,
        REFUND,
        CAPTURE,
        TIP_ADJUST,
        ACTIVATION,
        BALANCE_INQUIRY,
        CASHOUT,
        VERIFICATION,
        INCREMENTAL_AUTHORIZATION
    }
}
