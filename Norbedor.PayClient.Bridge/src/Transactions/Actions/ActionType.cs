/*
 * Has a single action kind, SIGNATURE, which is zero and so also the default.
 */
namespace Norbedor.PayClient.Transactions.Actions
{
    public enum ActionType
    {
        SIGNATURE
    }
}
