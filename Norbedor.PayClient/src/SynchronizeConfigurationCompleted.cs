using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Delegate invoked when the synchronize configuration has been completed successfully or with an error.
    /// </summary>
    /// <param name="configurationDetails">Configuration details, only when sync configuration process succeeds.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void SynchronizeConfigurationCompleted(ConfigurationDetails configurationDetails, Error error);
}
