/*
 * Sends one request to delete the offline configuration and reports the outcome as a single error
 * value, with null meaning success. It subscribes to the bridge's response event when constructed.
 * It unsubscribes after the first reply carrying its tag, or after a missing reply.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;

using Logger = NLog.Logger;
using LogManager = NLog.LogManager;

namespace Norbedor.PayClient.Services
{
	internal class DeleteOfflineConfigurationService : AbstractService
	{
		/// <summary>
		/// Set this before Start; replies are reported only to the delegate present when they
		/// arrive.
		/// </summary>
		public DeleteConfigurationCompleted OnDeleteConfigurationCompleted;

		static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MasterRequestMessage DeleteConfigurationRequestMessage { get; }

        public DeleteOfflineConfigurationService(IP3Bridge p3Bridge) : 
			base(p3Bridge, null)
		{
			p3Bridge.OnDeleteOfflineConfigurationRespose += OnDeleteConfigurationResponse;

            DeleteConfigurationRequestMessage = RequestMessageBuilder.BuildDeleteOfflineConfigurationRequestMessage();
        }

		public override string Message => JsonConvert.SerializeObject(
            DeleteConfigurationRequestMessage, 
			JsonSerializerSettings);

        void OnDeleteConfigurationResponse(object sender, ResponseEventArgs e)
		{
			var masterResponseMessage = e.ResponseMessage;

			// A missing response still completes, passing the bridge's error, and ends the
			// subscription.
			if (masterResponseMessage == null)
			{
				Logger.Info("Response was null, an error might have occured internally");
				PostDeleteOfflineConfigurationCompleted(e.Error);
				return;
			}

			// Replies with another tag belong to other services; returning here keeps this handler
			// subscribed.
			if (masterResponseMessage.Tag != Tag)
			{
				Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", masterResponseMessage.Tag, Tag);
				return;
			}

			if (masterResponseMessage.Status == Status.OK)
			{
				Logger.Info("Response was OK, Delete offline configuration executed successfully");
				PostDeleteOfflineConfigurationCompleted(null);
			}
			else
			{
				Logger.Info("Response was ERROR, Transaction execute failed");
				PostDeleteOfflineConfigurationCompleted(masterResponseMessage.Error);
			}
		}

		/// <summary>
		/// Teardown follows the callback, so a second reply with the same tag is never handled.
		/// </summary>
		private void PostDeleteOfflineConfigurationCompleted(Error error)
		{
			OnDeleteConfigurationCompleted?.Invoke(error);

			Teardown();
		}

		void Teardown()
		{
		    P3Bridge.OnDeleteOfflineConfigurationRespose -= OnDeleteConfigurationResponse;
		}
	}
}
