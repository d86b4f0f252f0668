/*
 * Verification outcomes; an unset field of this type reads as UNKNOWN, which is zero.
 */
namespace Norbedor.PayClient.Model.Transactions
{
    public enum TransactionVerificationResult
    {
        UNKNOWN,
        PASSED,
        NOT_PASSED,
        NOT_CHECKED
    }
}
