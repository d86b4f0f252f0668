namespace Norbedor.PayClient.Transactions.Process
{
	/// <summary>
	/// Base of every step that TransactionProcessParameters.Builder.AddStep takes.
	/// </summary>
	public abstract class ProcessStepParameters
	{
	}
}
