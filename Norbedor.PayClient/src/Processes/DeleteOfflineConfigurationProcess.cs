/*
 * Adapts a DeleteOfflineConfigurationService to IProcess, so that calling Start only queues the
 * service's Start on a new task and returns to the caller without waiting for it.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class DeleteOfflineConfigurationProcess : IProcess
    {
        public DeleteOfflineConfigurationService DeleteOfflineConfigurationService { get; set; }

        public DeleteOfflineConfigurationProcess(DeleteOfflineConfigurationService deleteOfflineConfigurationService)
        {
            DeleteOfflineConfigurationService = deleteOfflineConfigurationService;
        }

        public void Start()
        {
            Task.Factory.StartNew(() => DeleteOfflineConfigurationService.Start());
        }
    }
}
