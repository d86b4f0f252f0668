/*
 * Customer verification kinds; UNKNOWN is zero and is kept apart from the explicit NONE.
 */
namespace Norbedor.PayClient.Transactions.Details
{
    public enum PaymentDetailsCustomerVerification
    {
        UNKNOWN,
        NONE,
        SIGNATURE,
        PIN,
        PIN_AND_SIGNATURE,
        CUSTOMER_DEVICE
    }
}
