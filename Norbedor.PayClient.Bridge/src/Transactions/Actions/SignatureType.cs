/*
 * Two signature kinds; DIGITAL is zero and therefore the default value.
 */
namespace Norbedor.PayClient.Transactions.Actions
{
    public enum SignatureType
    {
        DIGITAL,
        ON_RECEIPT
    }
}
