/*
 * Adapts a DeleteOfflineStoredTransactionsService to IProcess by queuing its Start on a new task,
 * so the caller never blocks on the deletion.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class DeleteOfflineStoredTransactionsProcess : IProcess
    {
        /// <summary>
        /// A public field, not a property; the lambda in Start reads it when the task runs, so a
        /// value assigned after Start is called but before the task runs would be the one used.
        /// </summary>
        public DeleteOfflineStoredTransactionsService DeleteOfflineStoredTransactionsService;

        public DeleteOfflineStoredTransactionsProcess(DeleteOfflineStoredTransactionsService service)
        {
            DeleteOfflineStoredTransactionsService = service;
        }

        public void Start()
        {
            Task.Factory.StartNew(() => DeleteOfflineStoredTransactionsService.Start());
        }
    }
}
