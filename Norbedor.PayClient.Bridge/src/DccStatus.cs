/*
 * Four status values; NOT_AVAILABLE comes first, so it is the zero default.
 */
namespace Norbedor.PayClient
{
    public enum DccStatus
    {
        NOT_AVAILABLE, APPLIED, NOT_APPLIED, ERROR
    }
}
