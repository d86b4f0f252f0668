using Norbedor.PayClient.Transactions.Actions;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// When an action is required this delegate is called, passing the required action.
    /// </summary>
    /// <param name="type">The action required from the user for stated transaction to continue.</param>
    public delegate void TransactionActionRequired(ActionType type);
}
