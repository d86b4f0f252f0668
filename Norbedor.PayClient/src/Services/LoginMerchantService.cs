/*
 * Logs a merchant in over an already connected bridge and reports the device list, or an error,
 * once through OnConnectAndLoginCompleted. The constructor subscribes to the bridge's login
 * response event and builds the request from the identifier, secret and environment; Message
 * serializes it on every read. Replies with a different tag are ignored. A null, OK or error reply
 * fires the callback and then detaches the handler.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NLog;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;

namespace Norbedor.PayClient.Services
{
    internal class LoginMerchantService : AbstractService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private MasterRequestMessage LoginMerchantRequestMessage { get; }
        public ConnectAndLoginCompleted OnConnectAndLoginCompleted { get; set; }

        public LoginMerchantService(IP3Bridge p3Bridge, string merchantIdentifier, string merchantSecret, Environment environment) : base(p3Bridge)
        {
            P3Bridge.OnLoginMerchantResponse += OnLoginMerchantResponse;
            // The credentials and environment are placed in the request message once, here;
            // Message only serializes the stored request.
            LoginMerchantRequestMessage = RequestMessageBuilder.BuildLoginMerchantRequestMessage(merchantIdentifier, merchantSecret, environment);
        }

        public override string Message => JsonConvert.SerializeObject(LoginMerchantRequestMessage, JsonSerializerSettings);

        private void OnLoginMerchantResponse(object sender, ResponseEventArgs e)
        {
            MasterResponseMessage responseMessage = e.ResponseMessage;
            if (responseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally");
                PostConnectAndLoginCompleted(null, e.Error);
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
                Logger.Info("Response was OK, login merchant was successful");
                // An OK login yields the device list from the response; LoginMerchantProcess uses
                // the same callback type with null devices when the connection itself fails.
                PostConnectAndLoginCompleted(responseMessage.LoginMerchantResponse.Devices, null);
            }
            else
            {
                Logger.Info("Response was ERROR, Login failed");
                PostConnectAndLoginCompleted(null, responseMessage.Error);
            }
        }

        private void PostConnectAndLoginCompleted(List<Device> devices, Error error)
        {
            OnConnectAndLoginCompleted?.Invoke(devices, error);
            // Teardown follows the callback, so exactly one matching reply is handled before the
            // subscription is removed.
            Teardown();
        }

        private void Teardown()
        {
            P3Bridge.OnLoginMerchantResponse -= OnLoginMerchantResponse;
        }
    }
}
