/*
 * Fetches one transaction by identifier and mode over the bridge and reports it, or an error, once
 * through OnGetTransactionCompleted. The constructor subscribes to the bridge's get-transaction
 * response event and builds the request; Message serializes that request on every read. Replies
 * whose tag differs from Tag are skipped while the subscription stays in place. A null, OK or
 * error reply fires the callback and then unsubscribes.
 */
using Newtonsoft.Json;
using NLog;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient.Services
{
    internal class GetTransactionService : AbstractService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MasterRequestMessage GetTransactionRequestMessage { get; }
        public GetTransactionCompleted OnGetTransactionCompleted { get; set; }
        private TransactionMode TransactionMode { get; set; }

        public GetTransactionService(IP3Bridge p3Bridge, string transactionIdentifier, TransactionMode transactionMode)
            : base(p3Bridge)
        {
            P3Bridge.OnGetTransactionResponse += OnGetTransactionResponse;
            // The identifier and mode are captured in the request message now, so later changes to
            // the caller's values do not alter what Message sends.
            GetTransactionRequestMessage = RequestMessageBuilder.BuildGetTransactionRequestMessage(transactionIdentifier,
                transactionMode);
        }

        public override string Message => JsonConvert.SerializeObject(GetTransactionRequestMessage,
            JsonSerializerSettings);

        private void OnGetTransactionResponse(object sender, ResponseEventArgs e)
        {
            MasterResponseMessage responseMessage = e.ResponseMessage;
            if (responseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                PostGetTransactionCompleted(null, e.Error);
                return;
            }

            // ignore all messages that do not belong to this process
            if (responseMessage.Tag != Tag)
            {
                Logger.Info("Ignoring response since ResponseTag: {0} did not match {1}", responseMessage.Tag, Tag);
                return;
            }

            if (responseMessage.Status == Status.OK)
            {
                Logger.Info("Response was OK, get transaction was successful");
                // On OK only the transaction is passed and the error is null; on any other status
                // the transaction is null and the response's error is passed.
                PostGetTransactionCompleted(responseMessage.GetTransactionResponse.Transaction, null);
            }
            else
            {
                Logger.Info("Response was ERROR, Login failed");
                PostGetTransactionCompleted(null, responseMessage.Error);
            }
        }

        private void PostGetTransactionCompleted(Transaction transaction, Error error)
        {
            OnGetTransactionCompleted?.Invoke(transaction, error);
            // Unsubscribing after the callback means an instance handles at most one completing
            // reply; later responses on the bridge event no longer reach it.
            Teardown();
        }

        private void Teardown()
        {
            P3Bridge.OnGetTransactionResponse -= OnGetTransactionResponse;
        }
    }
}
