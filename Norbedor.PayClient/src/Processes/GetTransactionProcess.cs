/*
 * Adapts a GetTransactionService to IProcess, queuing the service's Start on a new task so that
 * the caller returns at once.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class GetTransactionProcess : IProcess
    {
        public GetTransactionProcess(GetTransactionService getTransactionService)
        {
            GetTransactionService = getTransactionService;
        }

        private GetTransactionService GetTransactionService { get; }

        public void Start()
        {
            Task.Factory.StartNew(() => GetTransactionService.Start());
        }
    }
}
