/*
 * Requests the device list over the bridge and hands the list, or an error, to
 * OnGetDevicesCompleted. The handler is subscribed during construction. It is removed after the
 * first reply with this service's tag, or after a missing reply, so each instance answers one
 * request.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;

using System.Collections.Generic;

using Logger = NLog.Logger;
using LogManager = NLog.LogManager;

namespace Norbedor.PayClient.Services
{
	internal class GetDevicesService : AbstractService
	{
		static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MasterRequestMessage GetDevicesRequestMessage { get; }

        /// <summary>
        /// Assign before Start; if it is unset when the reply arrives, the result is dropped but
        /// teardown still happens.
        /// </summary>
        public GetDevicesCompleted OnGetDevicesCompleted { get; set; }

		public GetDevicesService(IP3Bridge p3Bridge) : base(
			p3Bridge, null)
		{
			P3Bridge.OnGetDevicesResponse += OnGetDevicesResponse;

		    GetDevicesRequestMessage = RequestMessageBuilder.BuildGetDevicesRequestMessage();
		}

		public override string Message => JsonConvert.SerializeObject(GetDevicesRequestMessage, JsonSerializerSettings);

		void OnGetDevicesResponse(object sender, ResponseEventArgs e)
		{
            var masterResponseMessage = e.ResponseMessage;

            if (masterResponseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                PostGetDevicesCompleted(null, e.Error);
                return;
            }

            if (masterResponseMessage.Tag != Tag)
            {
                Logger.Info("Ignoring response since ResponseTag: {0} did not match {1}", masterResponseMessage.Tag, Tag);
                return;
            }

            // On OK the devices come from the reply's GetDevicesResponse; on error or a missing
            // reply the list is null, so callers should look at the error first.
            if (masterResponseMessage.Status == Status.OK)
            {
                Logger.Info("Response was OK, get devices was successfully");
                PostGetDevicesCompleted(masterResponseMessage.GetDevicesResponse.Devices, null);
            }
            else
            {
                Logger.Info("Response was ERROR, Login failed");
                PostGetDevicesCompleted(null, masterResponseMessage.Error);
            }
		}

		/// <summary>
		/// Reports, then unsubscribes, so later replies with this tag are ignored.
		/// </summary>
		void PostGetDevicesCompleted(List<Device> devices, Error error)
		{
			OnGetDevicesCompleted?.Invoke(devices, error);

			Teardown();
		}

		void Teardown()
		{
		    P3Bridge.OnGetDevicesResponse -= OnGetDevicesResponse;
		}
	}
}
