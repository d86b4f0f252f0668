/*
 * Payment schemes with implicit values counted from zero in declaration order, so UNKNOWN is the
 * default and inserting a member renumbers every member after it.
 */
namespace Norbedor.PayClient.Transactions.Details
{
    public enum PaymentDetailsScheme
    {
        UNKNOWN,
        AMERICAN_EXPRESS,
        DINERS,
        DISCOVER,
        DISCOVER_COMMON_DEBIT,
        GH_LINK,
        JCB,
        UNION_PAY,
        UNION_PAY_COMMON_DEBIT,
        MAESTRO,
        MASTERCARD,
        MASTERCARD_COMMON_DEBIT,
        VISA,
        VISA_COMMON_DEBIT,
        VISA_ELECTRON,
        VISA_INTERLINK,
        ALIPAY,
        CYBERSOURCE_TOKEN,
        VALUE_LINK,
        CARTES_BANCAIRES,
        WECHAT_PAY
    }
}
