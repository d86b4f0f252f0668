/*
 * Sends one transactions-batch submission request over the bridge and reports the outcome once
 * through OnSubmitTransactionsBatchCompleted. The request takes no parameters and is built in the
 * constructor, which also subscribes to the bridge's batch response event. Replies with a
 * different tag are ignored. A null, OK or error reply fires the callback and then unsubscribes.
 */
using Newtonsoft.Json;
using NLog;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Transactions;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;

namespace Norbedor.PayClient.Services
{
    internal class SubmitTransactionsBatchService : AbstractService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MasterRequestMessage SubmitTransactionsBatchRequestMessage { get; }
        public SubmitTransactionsBatchCompleted OnSubmitTransactionsBatchCompleted { get; set; }

        /// <summary>
        /// The request object is fixed at construction; each read of Message serializes it again.
        /// </summary>
        public override string Message => JsonConvert.SerializeObject(SubmitTransactionsBatchRequestMessage, JsonSerializerSettings);

        public SubmitTransactionsBatchService(IP3Bridge p3Bridge) : base(p3Bridge)
        {
            P3Bridge.OnSubmitTransactionsBatchResponse += OnSubmitTransactionsBatchResponse;
            SubmitTransactionsBatchRequestMessage = RequestMessageBuilder.BuildSubmitTransactionsBatchRequestMessage();
        }

        private void OnSubmitTransactionsBatchResponse(object sender, ResponseEventArgs responseEventArgs)
        {
            MasterResponseMessage responseMessage = responseEventArgs.ResponseMessage;
            if (responseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                // A null reply yields null details, not a details object, together with the error
                // from the event arguments.
                PostSubmitTransactionsBatchCompleted(null, responseEventArgs.Error);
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
                Logger.Info("Response was OK, submitting the transaction batch was successful");
                // The OK branch reads the response body directly, while the error branch below
                // reads it through ?., so it allows a missing body.
                SubmitTransactionsBatchProcessDetails submitTransactionsBatchProcessDetails = new SubmitTransactionsBatchProcessDetails(responseMessage.SubmitTransactionsBatchResponse.Transactions);
                PostSubmitTransactionsBatchCompleted(submitTransactionsBatchProcessDetails, null);
            }
            else
            {
                // An error status may mean only part of the batch failed, so the transaction list
                // is still passed along with the error; a reply without a body gives empty lists.
                Logger.Info("Response was ERROR, submitting transactions (partially) failed");
                SubmitTransactionsBatchProcessDetails submitTransactionsBatchProcessDetails = new SubmitTransactionsBatchProcessDetails(responseMessage.SubmitTransactionsBatchResponse?.Transactions);
                PostSubmitTransactionsBatchCompleted(submitTransactionsBatchProcessDetails, responseMessage.Error);
            }
        }

        private void PostSubmitTransactionsBatchCompleted(SubmitTransactionsBatchProcessDetails submitTransactionsBatchProcessDetails, Error error)
        {
            OnSubmitTransactionsBatchCompleted?.Invoke(submitTransactionsBatchProcessDetails, error);
            // Teardown runs after the callback, so the handler stays attached while the callback
            // executes and is removed only afterwards.
            Teardown();
        }

        private void Teardown()
        {
            P3Bridge.OnSubmitTransactionsBatchResponse -= OnSubmitTransactionsBatchResponse;
        }
    }
}
