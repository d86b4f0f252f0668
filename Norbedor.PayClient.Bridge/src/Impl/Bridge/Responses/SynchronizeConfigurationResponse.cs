namespace Norbedor.PayClient.Impl.Bridge.Responses
{
    using Norbedor.PayClient.Transactions;

    /// <summary>
    /// This response holds information for the status of the active configuration.
    /// </summary>
    public class SynchronizeConfigurationResponse
    {
        /// <summary>
        /// Active configuration information.
        /// </summary>
        public ConfigurationDetails ConfigurationDetails { get; set; }
    }
}
