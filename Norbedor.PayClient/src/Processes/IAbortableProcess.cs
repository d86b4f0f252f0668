using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
  /// <summary>
  /// Interface for a process that can be aborted.
  /// </summary>
  public interface IAbortableProcess : IProcess
  {
    /// <summary>
    /// Aborts this process.
    /// </summary>
    /// <param name="abortOperationCompleted">The callback invoked when abort process has been completed.</param>
    void Abort(AbortOperationCompleted abortOperationCompleted);
  }
}
