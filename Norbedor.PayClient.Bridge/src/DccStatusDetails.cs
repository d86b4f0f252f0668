/*
 * Repeats three DccStatus names and adds specific not-applied reasons and two error kinds.
 */
namespace Norbedor.PayClient
{

    public enum DccStatusDetails
    {
        NOT_AVAILABLE,
        APPLIED,
        NOT_APPLIED,
        NOT_APPLIED_BY_SHOPPER,
        NOT_APPLIED_SAME_CURRENCY,
        ERROR_DCC_QUERY_SERVER,
        ERROR_DCC_QUERY_CLIENT
    }
}
