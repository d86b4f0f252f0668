/*
 * Adapts a QueryTransactionsService to IProcess: Start queues the service's Start on a new task,
 * so the query runs without blocking the caller.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class QueryTransactionsProcess : IProcess
    {
        private QueryTransactionsService QueryTransactionsService { get; set; }

        public QueryTransactionsProcess(QueryTransactionsService queryTransactionsService)
        {
            QueryTransactionsService = queryTransactionsService;
        }

        public void Start()
        {
            Task.Factory.StartNew(() => QueryTransactionsService.Start());
        }
    }
}
