/*
 * Queries transactions over the bridge and reports the list, or an error, once through
 * OnQueryTransactionCompleted. The constructor subscribes to the bridge's query response event and
 * builds the request from the filter, receipt flag, offset, limit and mode; Message serializes it
 * on every read. Replies with a different tag are skipped. A null, OK or error reply fires the
 * callback and then unsubscribes.
 */
using System.Collections.Generic;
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
    internal class QueryTransactionsService : AbstractService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MasterRequestMessage QueryTransactionsRequestMessage { get; }
        public QueryTransactionsCompleted OnQueryTransactionCompleted { get; set; }

        public QueryTransactionsService(IP3Bridge p3Bridge, FilterParameters filterParameters, bool includeReceipts,
        int offset, int limit, TransactionMode transactionMode) : base(p3Bridge)
        {
            P3Bridge.OnQueryTransactionsResponse += OnQueryTransactionsResponse;
            // All query parameters go into the request at construction; offset and limit, for
            // example 20 and 10, are handed to the request builder unchanged, and this class does
            // no range checks on them.
            QueryTransactionsRequestMessage = RequestMessageBuilder.BuildQueryTransactionsRequestMessage(filterParameters, includeReceipts, offset, limit, transactionMode);
        }

        public override string Message => JsonConvert.SerializeObject(QueryTransactionsRequestMessage, JsonSerializerSettings);

        private void OnQueryTransactionsResponse(object sender, ResponseEventArgs e)
        {
            MasterResponseMessage responseMessage = e.ResponseMessage;
            if (responseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                PostQueryTransactionsCompleted(null, e.Error);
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
                Logger.Info("Response was OK, query transaction was successful");
                // On OK the response's transaction list is passed with a null error; on any other
                // status the list is null.
                PostQueryTransactionsCompleted(responseMessage.QueryTransactionsResponse.Transactions, null);
            }
            else
            {
                Logger.Info("Response was ERROR, Login failed");
                PostQueryTransactionsCompleted(null, responseMessage.Error);
            }
        }

        private void PostQueryTransactionsCompleted(List<Transaction> transactions, Error error)
        {
            OnQueryTransactionCompleted?.Invoke(transactions, error);
            // Removing the handler after the callback leaves this instance deaf to later query
            // responses on the shared bridge event.
            Teardown();
        }

        private void Teardown()
        {
            P3Bridge.OnQueryTransactionsResponse -= OnQueryTransactionsResponse;
        }
    }
}
