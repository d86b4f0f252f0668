/*
 * Adapts a SubmitTransactionsBatchService to IProcess by queuing the service's Start on a new task
 * and returning at once.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    internal class SubmitTransactionsBatchProcess : IProcess
    {
        private SubmitTransactionsBatchService SubmitTransactionsBatchService { get; set; }

        public SubmitTransactionsBatchProcess(SubmitTransactionsBatchService submitTransactionsBatchService)
        {
            SubmitTransactionsBatchService = submitTransactionsBatchService;
        }

        public void Start()
        {
            Task.Factory.StartNew(() => SubmitTransactionsBatchService.Start());
        }
    }
}
