/*
 * Two scan modes; SINGLE is zero and is therefore the default value.
 */
namespace Norbedor.PayClient.Model.Scanner
{
    public enum ScanMode
    {
        SINGLE,
        CONTINUOUS
    }
}
