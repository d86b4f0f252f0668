/*
 * Runs one payment transaction over the bridge and relays its progress: status updates, actions
 * the user must take, signature results, abort results and the final outcome. Four constructors
 * cover a device transaction, a mode with session and account, continuation of a session, and an
 * online account transaction. Three of them call Init, which subscribes five handlers before Start
 * can send anything. Handlers pass on only messages for this service's tag, or for its reference
 * tag in the case of signature and abort replies. The first final response, or a missing one,
 * invokes the completion callback, and then Teardown detaches the handlers.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Actions;
using Norbedor.PayClient.Transactions.Process;

using Logger = NLog.Logger;
using LogManager = NLog.LogManager;

namespace Norbedor.PayClient.Services
{
	internal class ExecuteTransactionService : AbstractInteractiveTransactionService
	{
		static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public TransactionCompleted OnTransactionCompleted;
		public TransactionStatusUpdated OnTransactionStatusChanged;
		public TransactionActionRequired OnTransactionActionRequired;

		MasterRequestMessage ExecuteTransactionRequestMessage { get; }

		MasterRequestMessage AbortRequestMessage { get; }

		/// <summary>
		/// Device transaction: the abort request is built by the same builder, so it names the same
		/// resource and tag as the transaction request.
		/// </summary>
		public ExecuteTransactionService(IP3Bridge p3Bridge, string deviceResourcePath,
			TransactionMode transactionMode, TransactionParameters transactionParameters, TransactionProcessParameters processParameters) : 
			base(p3Bridge, deviceResourcePath)
		{
			Init();

			ExecuteTransactionRequestMessage = RequestMessageBuilder.BuildExecuteTransactionRequest(
                transactionMode,
                transactionParameters,
                processParameters);
            AbortRequestMessage = RequestMessageBuilder.BuildAbortRequestMessage();
        }

		/// <summary>
		/// Subscribes only to the final response and status updates, and builds the request from
		/// the mode, session identifier and account parameters with no device resource.
		/// </summary>
		public ExecuteTransactionService(IP3Bridge p3Bridge, TransactionMode transactionMode,
			string sessionIdentifier, AccountParameters accountParameters) : base(p3Bridge, null)
		{
			P3Bridge.OnExecuteTransactionResponse += OnExecuteTransactionResponse;
			P3Bridge.OnExecuteTransactionStatusUpdate += OnExecuteTransactionStatusUpdate;

		    ExecuteTransactionRequestMessage = RequestMessageBuilder.BuildExecuteTransactionRequest(
                transactionMode, 
                sessionIdentifier, 
                accountParameters);
		}

		/// <summary>
		/// Continues an existing session on a device; the abort message carries the same resource
		/// and tag.
		/// </summary>
		public ExecuteTransactionService(IP3Bridge p3Bridge, string resourcePath, string sessionIdentifier) :
			base(p3Bridge, resourcePath)
		{
			Init();

			// Only the session identifier is passed here; the resource and tag were already given
			// to the builder by the base constructor.
			ExecuteTransactionRequestMessage = RequestMessageBuilder.BuildExecuteTransactionRequest(sessionIdentifier);

		    AbortRequestMessage = RequestMessageBuilder.BuildAbortRequestMessage();
		}

		/// <summary>
		/// Account-based transaction, always in ONLINE mode, with no device resource.
		/// </summary>
		public ExecuteTransactionService(IP3Bridge p3Bridge, TransactionParameters transactionParameters,
			AccountParameters accountParameters) : base(p3Bridge, null)
		{
			Init();

		    ExecuteTransactionRequestMessage = RequestMessageBuilder.BuildExecuteTransactionRequest(TransactionMode.ONLINE, transactionParameters, accountParameters);
            AbortRequestMessage = RequestMessageBuilder.BuildAbortRequestMessage();
		}

		/// <summary>
		/// Subscribes five handlers; Teardown removes the same five, so the two lists must change
		/// together.
		/// </summary>
		void Init()
		{
			P3Bridge.OnExecuteTransactionResponse += OnExecuteTransactionResponse;
			P3Bridge.OnExecuteTransactionAction += OnExecuteTransactionAction;
			P3Bridge.OnExecuteTransactionStatusUpdate += OnExecuteTransactionStatusUpdate;
			P3Bridge.OnAbortOperationResponse += OnAbortOperationResponse;
			P3Bridge.OnSubmitSignatureResponse += OnSubmitSignatureResponse;
		}

		public override string Message => JsonConvert.SerializeObject(ExecuteTransactionRequestMessage, JsonSerializerSettings);

		/// <summary>
		/// AbortMessage and SubmitSignatureMessage serialize the stored requests when the base
		/// classes send them, so the request just built by SubmitSignature is what goes out.
		/// </summary>
		protected override string AbortMessage => JsonConvert.SerializeObject(AbortRequestMessage, JsonSerializerSettings);

		protected override string SubmitSignatureMessage => JsonConvert.SerializeObject(SubmitSignatureRequestMessage, JsonSerializerSettings);


		/// <summary>
		/// Progress updates never complete the service: missing updates are logged only, and
		/// updates whose status is not OK are dropped.
		/// </summary>
		void OnExecuteTransactionStatusUpdate(object sender, ResponseEventArgs e)
		{
			var masterResponseMessage = e.ResponseMessage;

			if (masterResponseMessage == null)
			{
				Logger.Info("Update response was null, an error might have occured internally");
				return;
			}

			if (masterResponseMessage.Tag != Tag)
			{
				Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", masterResponseMessage.Tag, Tag);
				return;
			}

			if (masterResponseMessage.Status == Status.OK)
			{
				Logger.Info("Response was OK, Transaction update received");

				var processDetails =
                    TransactionProcessDetails.CreateFromGenericTransationUpdate(masterResponseMessage.ExecuteTransactionUpdate);
				var transaction = masterResponseMessage.ExecuteTransactionUpdate.Transaction;
				var abortable = masterResponseMessage.ExecuteTransactionUpdate.Abortable;

				OnTransactionStatusChanged?.Invoke(transaction, processDetails, abortable);
			}
		}

		/// <summary>
		/// Only an OK action message with this tag reaches the caller, and only its action type is
		/// forwarded; anything else is logged or dropped.
		/// </summary>
		void OnExecuteTransactionAction(object sender, ResponseEventArgs e)
		{
			var masterResponseMessage = e.ResponseMessage;

			if (masterResponseMessage == null)
			{
				Logger.Info("Action Request was null, an error might have occured internally");
				return;
			}

			if (masterResponseMessage.Tag != Tag)
			{
				Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", masterResponseMessage.Tag, Tag);
				return;
			}

			if (masterResponseMessage.Status == Status.OK)
			{
				Logger.Info("Response was an OK, Action Required");
				OnTransactionActionRequired?.Invoke(masterResponseMessage.ExecuteTransactionAction.Type);
			}
		}

		void OnExecuteTransactionResponse(object sender, ResponseEventArgs e)
		{
			var masterResponseMessage = e.ResponseMessage;

			// A missing response completes with the bridge's error and no transaction, then tears
			// down.
			if (masterResponseMessage == null)
			{
				Logger.Info("Response was null, an error might have occured internally: {0}", e.Error.Message);
				PostExecuteTransactionCompleted(null, null, e.Error);
				return;
			}

			// Foreign replies return before teardown, so this service keeps waiting for its own
			// final response.
			if (masterResponseMessage.Tag != Tag)
			{
				Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", masterResponseMessage.Tag, Tag);
				return;
			}

			if (masterResponseMessage.Status == Status.OK)
			{
				Logger.Info("Response was OK, Transaction execute successful");

				var processDetails = TransactionProcessDetails.CreateFromGenericTransationResponse(
					masterResponseMessage.ExecuteTransactionResponse);

				var transaction = masterResponseMessage.ExecuteTransactionResponse.Transaction;

				PostExecuteTransactionCompleted(transaction, processDetails, null);
			}
			else
			{
				Logger.Info("Response was ERROR, Transaction execute failed");

                var processDetails = TransactionProcessDetails.CreateFromGenericTransationResponse(masterResponseMessage.ExecuteTransactionResponse);
                var transaction = masterResponseMessage.ExecuteTransactionResponse?.Transaction;

                PostExecuteTransactionCompleted(transaction, processDetails, masterResponseMessage.Error);
            }
		}

		/// <summary>
		/// The callback runs first, then Teardown, which runs whether or not a callback is set;
		/// after this no further update, action or signature reply is delivered.
		/// </summary>
		private void PostExecuteTransactionCompleted(Transaction transaction, TransactionProcessDetails transactionProcessDetails, Error error)
		{
			OnTransactionCompleted?.Invoke(transaction, transactionProcessDetails, error);

			Teardown();
		}

		/// <summary>
		/// Signature replies are matched on ReferenceTag, and they never end the transaction: only
		/// the signature callback is called, with null on OK or with the error otherwise.
		/// </summary>
		void OnSubmitSignatureResponse(object sender, ResponseEventArgs e)
		{
            var masterResponseMessage = e.ResponseMessage;

            if (masterResponseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                OnSubmitSignatureCompleted?.Invoke(e.Error);
                return;
            }

            if (masterResponseMessage.ReferenceTag != Tag)
            {
                Logger.Info("Ignoring response since ResponseReferenceTag: {0} did not match {1}", masterResponseMessage.ReferenceTag, Tag);
                return;
            }

            if (masterResponseMessage.Status == Status.OK)
            {
                Logger.Info("Response was OK, login merchant was successful");
                OnSubmitSignatureCompleted?.Invoke(null);
            }
            else
            {
                Logger.Info("Response was ERROR, Login failed");
                OnSubmitSignatureCompleted?.Invoke(masterResponseMessage.Error);
            }
		}

		void Teardown()
		{
			P3Bridge.OnExecuteTransactionResponse -= OnExecuteTransactionResponse;
			P3Bridge.OnExecuteTransactionStatusUpdate -= OnExecuteTransactionStatusUpdate;
			P3Bridge.OnExecuteTransactionAction -= OnExecuteTransactionAction;
			P3Bridge.OnAbortOperationResponse -= OnAbortOperationResponse;
			P3Bridge.OnSubmitSignatureResponse -= OnSubmitSignatureResponse;
		}
	}
}
