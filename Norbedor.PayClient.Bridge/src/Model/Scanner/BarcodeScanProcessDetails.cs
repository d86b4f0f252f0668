/*
 * A snapshot of scan progress; State and StateDetails are nullable, so either may be unset.
 */
namespace Norbedor.PayClient.Model.Scanner
{
    public class BarcodeScanProcessDetails
    {
        public BarcodeScanState? State { get; set; }

        public BarcodeScanStateDetails? StateDetails { get; set; }

        public string[] Information { get; set; }
    }
}
