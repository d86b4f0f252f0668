/*
 * Sends one configuration synchronization request over the bridge and turns the reply into a
 * single completion callback that carries either configuration details or an error. The
 * constructor subscribes to the bridge's synchronize-configuration event and builds the request
 * once; Message serializes it on every read. Replies with another tag are skipped and the
 * subscription kept. A null, OK or error reply fires the callback and then unsubscribes, so any
 * later reply is not handled by this instance.
 */
using Newtonsoft.Json;
using NLog;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;
using Norbedor.PayClient.Services;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient.Processes
{
    internal class SynchronizeConfigurationService : AbstractService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public SynchronizeConfigurationCompleted OnSynchronizationCompleted { get; set; }
        private MasterRequestMessage SynchronizeConfigurationRequestMessage { get; set; }

        public SynchronizeConfigurationService(IP3Bridge p3Bridge) : base(p3Bridge)
        {
            // Subscribing in the constructor attaches the handler before any caller can start the
            // request; it stays attached until a null reply or a reply with a matching tag calls
            // TearDown.
            P3Bridge.OnSynchronizeConfigurationResponse += OnSynchronizeConfigurationResponse;
            SynchronizeConfigurationRequestMessage = RequestMessageBuilder.BuildSynchronizeConfigurationRequestMessage();
        }

        /// <summary>
        /// The request object is fixed at construction; each read of Message produces a fresh JSON
        /// string from it.
        /// </summary>
        public override string Message => JsonConvert.SerializeObject(SynchronizeConfigurationRequestMessage, JsonSerializerSettings);

        private void OnSynchronizeConfigurationResponse(object sender, ResponseEventArgs responseEvent)
        {
            MasterResponseMessage responseMessage = responseEvent.ResponseMessage;
            if (responseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                // A null message ends the operation even though its tag cannot be checked, so the
                // error from the event arguments is reported and the handler is detached.
                PostSynchronizeConfigurationCompleted(null, responseEvent.Error);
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
                Logger.Info("Response was OK, configuration synchronization was successful");
                // On OK the configuration details are passed with a null error; the error branch
                // below passes null details instead.
                PostSynchronizeConfigurationCompleted(responseMessage.SynchronizeConfigurationResponse.ConfigurationDetails, null);
            }
            else
            {
                Logger.Info("Response was ERROR, synchronization failed");
                PostSynchronizeConfigurationCompleted(null, responseMessage.Error);
            }
        }

        private void PostSynchronizeConfigurationCompleted(ConfigurationDetails configurationDetails, Error error)
        {
            OnSynchronizationCompleted?.Invoke(configurationDetails, error);
            // TearDown runs after the callback returns, so the handler is still attached while the
            // callback runs.
            TearDown();
        }

        private void TearDown()
        {
            P3Bridge.OnSynchronizeConfigurationResponse -= OnSynchronizeConfigurationResponse;
        }
    }
}
