/*
 * Sends one amend-transaction request with no device resource and relays its outcome. The
 * constructor subscribes to the bridge's amend response and status-update events before Start can
 * send anything. Updates carrying this service's tag go to the status callback. The first final
 * response with this tag, or a missing one, goes to the completion callback, and then both
 * handlers are unsubscribed.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;
using Norbedor.PayClient.Transactions;

using Logger = NLog.Logger;
using LogManager = NLog.LogManager;

namespace Norbedor.PayClient.Services
{
	internal class AmendTransactionService : AbstractService
	{
		static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MasterRequestMessage AmendTransactionRequestMessage { get; }

		public TransactionCompleted OnAmendTransactionCompleted;
		public TransactionStatusUpdated OnAmendTransactionStatusChanged;

		public AmendTransactionService(IP3Bridge p3Bridge, TransactionMode transactionMode,
			TransactionParameters transactionParameters) : 
			base(p3Bridge, null)
		{
			p3Bridge.OnAmendTransactionRespose += OnAmendTransactionResponse;
		    p3Bridge.OnAmendTransactionStatusUpdate += OnAmendTransactionStatusUpdate;

		    AmendTransactionRequestMessage = RequestMessageBuilder.BuildAmendTransactionRequest(
                transactionMode,
                transactionParameters);
		}

		public override string Message => JsonConvert.SerializeObject(AmendTransactionRequestMessage, JsonSerializerSettings);

		/// <summary>
		/// Intermediate updates never end the service: a missing update is only logged, and updates
		/// whose status is not OK are dropped without any callback.
		/// </summary>
		void OnAmendTransactionStatusUpdate(object sender, ResponseEventArgs e)
		{
			var masterResponseMessage = e.ResponseMessage;

			if (masterResponseMessage == null)
			{
				Logger.Info("Update response was null, an error might have occured internally");
				return;
			}

            // Responses are matched on Tag; other services share the same bridge events, so
            // foreign replies must pass through untouched.
            if (masterResponseMessage.Tag != Tag)
			{
                Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", masterResponseMessage.Tag, Tag);
				return;
			}

			if (masterResponseMessage.Status == Status.OK)
			{
				Logger.Info("Response was OK, Transaction update received");

			    var processDetails = TransactionProcessDetails.CreateFromGenericTransationUpdate(masterResponseMessage.AmendTransactionUpdate);
			    var transaction = masterResponseMessage.AmendTransactionUpdate.Transaction;
			    var abortable = masterResponseMessage.AmendTransactionUpdate.Abortable;

                OnAmendTransactionStatusChanged?.Invoke(transaction, processDetails, abortable);
			}
		}

		void OnAmendTransactionResponse(object sender, ResponseEventArgs e)
		{
			var masterResponseMessage = e.ResponseMessage;

			// A missing response ends the service with the bridge error and no transaction.
			if (masterResponseMessage == null)
			{
				Logger.Info("Response was null, an error might have occured internally");
				PostAmendTransactionCompleted(null, null, e.Error);
				return;
			}

			// A foreign reply returns before teardown, so this service keeps listening for its
			// own.
			if (masterResponseMessage.Tag != Tag)
			{
				Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", masterResponseMessage.Tag, Tag);
				return;
			}

			if (masterResponseMessage.Status == Status.OK)
			{
				Logger.Info("Response was OK, Transaction execute successful");

			    var processDetails = TransactionProcessDetails.CreateFromGenericTransationResponse(masterResponseMessage.AmendTransactionResponse);
			    var transaction = masterResponseMessage.AmendTransactionResponse.Transaction;

                PostAmendTransactionCompleted(transaction, processDetails, null);
			}
			else
			{
				Logger.Info("Response was ERROR, Transaction execute failed");
				PostAmendTransactionCompleted(null, null, masterResponseMessage.Error);
			}
		}

		/// <summary>
		/// The callback runs before teardown, and teardown runs whether or not a callback was set,
		/// so after the first final response no later event reaches this instance.
		/// </summary>
		private void PostAmendTransactionCompleted(Transaction transaction, TransactionProcessDetails transactionProcessDetails, Error error)
		{
			OnAmendTransactionCompleted?.Invoke(transaction, transactionProcessDetails, error);

			Teardown();
		}

		private void Teardown()
		{
			P3Bridge.OnAmendTransactionRespose -= OnAmendTransactionResponse;
			P3Bridge.OnAmendTransactionStatusUpdate -= OnAmendTransactionStatusUpdate;
		}
	}
}
