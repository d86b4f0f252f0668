/*
 * Device connection states; the zero default is ON_DEMAND, not UNKNOWN.
 */
namespace Norbedor.PayClient
{
    public enum DeviceConnection
    {
        ON_DEMAND,
        ESTABLISHED,
        UNAVAILABLE,
        UNKNOWN
    }
}
