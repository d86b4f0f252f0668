namespace Norbedor.PayClient.Impl.Bridge.Requests
{
    /// <summary>
    /// This request is used to trigger a synchronization of system configuration between a 
    /// configuration service and the respective host endpoint of the Bridge.
    /// </summary>
    public class SynchronizeConfigurationRequest
    {
    }
}
