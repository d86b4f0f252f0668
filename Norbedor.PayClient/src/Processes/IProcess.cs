namespace Norbedor.PayClient.Processes
{
  /// <summary>
  /// Interface for a process that needs to be started.
  /// </summary>
  public interface IProcess
  {
    /// <summary>
    /// Starts this process.
    /// </summary>
    void Start();
  }
}
