/*
 * Adapts a ScanBarcodeService to IAbortableProcess. Start and Abort each queue the matching
 * service call on a new task, so neither blocks the caller.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class ScanBarcodeProcess : IAbortableProcess
    {
        private ScanBarcodeService ScanBarcodeService { get; set; }
        public ScanBarcodeProcess(ScanBarcodeService service)
        {
            ScanBarcodeService = service;
        }

        public void Start()
        {
            Task.Factory.StartNew(() => ScanBarcodeService.Start());
        }

        public void Abort(AbortOperationCompleted abortOperationCompleted)
        {
            // The abort runs on its own task, independent of the task running Start, so it can be
            // issued while the scan is still waiting for its response.
            Task.Factory.StartNew(() => ScanBarcodeService.Abort(abortOperationCompleted));
        }
    }
}
