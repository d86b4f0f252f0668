/*
 * Adapts an AmendTransactionService to the IProcess interface: Start returns at once and the
 * service's own Start runs later on a task queued through Task.Factory.StartNew.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class AmendTransactionProcess : IProcess
    {
        public AmendTransactionService AmendTransactionService { get; set; }

        public AmendTransactionProcess(AmendTransactionService amendTransactionService)
        {
            AmendTransactionService = amendTransactionService;
        }

        public void Start()
        {
            Task.Factory.StartNew(() => AmendTransactionService.Start());
        }
    }
}
