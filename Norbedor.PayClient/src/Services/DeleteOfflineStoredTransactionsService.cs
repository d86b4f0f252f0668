/*
 * Asks the bridge to delete offline stored transactions and reports the result through a single
 * error argument, which is null on success. Construction subscribes the response handler and
 * builds the request with no device resource; Start sends it. The handler detaches itself after
 * the first reply with this service's tag, or after a missing reply.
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
	internal class DeleteOfflineStoredTransactionsService : AbstractService
	{
		public DeleteStoredTransactionsCompleted OnDeleteOfflineStoredTransactionsCompleted;

		static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Serialized on each read with the shared settings, so the text sent by Start reflects the
		/// request built in the constructor.
		/// </summary>
		public override string Message => JsonConvert.SerializeObject(
			DeleteStoredTransactionsRequestMessage, 
			JsonSerializerSettings);

        private MasterRequestMessage DeleteStoredTransactionsRequestMessage { get; }

        public DeleteOfflineStoredTransactionsService(IP3Bridge p3Bridge)
				: base(p3Bridge, null)
		{
            p3Bridge.OnDeleteOfflineStoredTransactionsResponse += OnDeleteOfflineStoredTransactionsResponse;


		    DeleteStoredTransactionsRequestMessage = RequestMessageBuilder.BuildDeleteOfflineStoredTransactionsRequestMessage();
		}

		void OnDeleteOfflineStoredTransactionsResponse(object sender, ResponseEventArgs e)
		{
            var masterResponseMessage = e.ResponseMessage;

            // With no response message the bridge's own error is passed on, and the service still
            // tears down.
            if (masterResponseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                PostDeleteOfflineStoredTransactionsCompleted(e.Error);
                return;
            }

            // Only this service's tag is handled; other replies leave the subscription in place.
            if (masterResponseMessage.Tag != Tag)
            {
                Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", masterResponseMessage.Tag, Tag);
                return;
            }

            if (masterResponseMessage.Status == Status.OK)
            {
                Logger.Info("Response was OK, Delete offline configuration executed successfully");
                PostDeleteOfflineStoredTransactionsCompleted(null);
            }
            else
            {
                Logger.Info("Response was ERROR, Transaction execute failed");
                PostDeleteOfflineStoredTransactionsCompleted(masterResponseMessage.Error);
            }
            
        }

        /// <summary>
        /// Invokes the callback first, then unsubscribes, so later replies never reach this
        /// instance.
        /// </summary>
        void PostDeleteOfflineStoredTransactionsCompleted(Error error)
        {
            OnDeleteOfflineStoredTransactionsCompleted?.Invoke(error);

            Teardown();
        }

        void Teardown()
        {
            P3Bridge.OnDeleteOfflineStoredTransactionsResponse -= OnDeleteOfflineStoredTransactionsResponse;
        }
	}
}
