/*
 * Adapts a GetDevicesService to IProcess: Start queues the service's Start on a new task and
 * returns without waiting.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class GetDevicesProcess : IProcess
    {
        private GetDevicesService GetDevicesService { get; set; }

        public GetDevicesProcess(GetDevicesService getDevicesService)
        {
            GetDevicesService = getDevicesService;
        }

        public void Start()
        {
            Task.Factory.StartNew(() => GetDevicesService.Start());
        }
    }
}
