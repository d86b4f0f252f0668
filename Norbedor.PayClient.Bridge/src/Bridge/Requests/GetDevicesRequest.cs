namespace Norbedor.PayClient.Bridge.Requests
{
    /// <summary>
    /// Gets a refresh list of devices registered on the Bridge.
    /// </summary>
    public class GetDevicesRequest
    {
    }
}
