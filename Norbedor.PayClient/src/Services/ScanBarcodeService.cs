/*
 * Runs one barcode scan over the bridge. The constructor subscribes to the scan-update,
 * scan-response and abort-response events and builds both the scan request and the abort request;
 * Message and AbortMessage serialize them on every read. Updates with a matching tag and OK status
 * go to OnScanBarcodeUpdate while the subscriptions stay in place. The final scan response,
 * whether it matches or is null, fires OnScanBarcodeCompleted once and then detaches all three
 * handlers.
 */
using Newtonsoft.Json;
using NLog;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Bridge.Updates;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Scanner;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;

namespace Norbedor.PayClient.Services
{
    internal class ScanBarcodeService : AbstractAbortableService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Fires zero or more times before completion, once for each OK update that carries this
        /// service's tag.
        /// </summary>
        public ScanBarcodeUpdate OnScanBarcodeUpdate { get; set; }
        public ScanBarcodeCompleted OnScanBarcodeCompleted { get; set; }
        private MasterRequestMessage ScanBarcodeRequestMessage { get; }
        private MasterRequestMessage AbortRequestMessage { get; }

        public override string Message => JsonConvert.SerializeObject(ScanBarcodeRequestMessage, JsonSerializerSettings);
        /// <summary>
        /// Overrides the protected abort message so the base class can read it when aborting; like
        /// the scan request, the abort request is built once in the constructor.
        /// </summary>
        protected override string AbortMessage => JsonConvert.SerializeObject(AbortRequestMessage, JsonSerializerSettings);

        public ScanBarcodeService(IP3Bridge p3Bridge, string resourcePath, StartScanParameters startScanParameters) : base(p3Bridge, resourcePath)
        {
            // Subscribing here attaches all three handlers before any caller can start the scan or
            // abort it.
            Init();
            ScanBarcodeRequestMessage = RequestMessageBuilder.BuildScanBarcodeRequestMessage(startScanParameters);
            AbortRequestMessage = RequestMessageBuilder.BuildAbortRequestMessage();
        }

        private void OnScanUpdate(object sender, ResponseEventArgs responseEventArgs)
        {
            MasterResponseMessage responseMessage = responseEventArgs.ResponseMessage;
            if (responseMessage == null)
            {
                Logger.Info("Update response was null, an error might have occured internally");
                // A null update ends nothing: unlike a null final response it is only logged, and
                // the handlers stay attached.
                return;
            }

            // ignore all messages that do not belong to this process
            if (responseMessage.Tag != Tag)
            {
                Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", responseMessage.Tag, Tag);
                return;
            }

            // Only OK updates are forwarded; an update with any other status is dropped and the
            // scan keeps waiting for its final response.
            if (responseMessage.Status == Status.OK)
            {
                Logger.Info("Response was OK, Scan update received");
                BarcodeDetails barcodeDetails = responseMessage.ScanBarcodeUpdate.BarcodeDetails;
                // Updates and final responses share the same state fields, so one helper builds
                // the process details for both.
                BarcodeScanProcessDetails barcodeScanProcessDetails = GetBarcodeScanProcessDetails(responseMessage.ScanBarcodeUpdate);
                OnScanBarcodeUpdate?.Invoke(barcodeDetails, barcodeScanProcessDetails);
            }
        }

        private void OnScanResponse(object sender, ResponseEventArgs responseEventArgs)
        {
            MasterResponseMessage responseMessage = responseEventArgs.ResponseMessage;
            if (responseMessage == null)
            {
                Logger.Info("Response was null, an error might have occured internally: {0}", responseEventArgs.Error.Message);
                // A null response finishes the scan with no barcode or process details and the
                // error from the event arguments, then detaches all handlers.
                PostStartScanCompleted(null, null, responseEventArgs.Error);
                return;
            }

            // ignore all messages that do not belong to this process
            if (responseMessage.Tag != Tag)
            {
                Logger.Info("Ignoring response since ResponseTag: {0} didnt match {1}", responseMessage.Tag, Tag);
                return;
            }

            if (responseMessage.Status == Status.OK)
            {
                Logger.Info("Response was OK, Scan successful");
                var barcodeScanProcessDetails = GetBarcodeScanProcessDetails(responseMessage.ScanBarcodeResponse);
                var barcodeDetails = responseMessage.ScanBarcodeResponse.BarcodeDetails;
                // On OK the error is null; the barcode details and process details both come from
                // the same response body.
                PostStartScanCompleted(barcodeDetails, barcodeScanProcessDetails, null);
            }
            else
            {
                Logger.Info("Response was ERROR, Scan failed");
                // On failure the barcode and process details are still read from the response, so
                // the callback can get partial data along with the error; without a body both are null.
                var barcodeScanProcessDetails = responseMessage.ScanBarcodeResponse == null ? null : GetBarcodeScanProcessDetails(responseMessage.ScanBarcodeResponse);
                var barcodeDetails = responseMessage.ScanBarcodeResponse?.BarcodeDetails;
                PostStartScanCompleted(barcodeDetails, barcodeScanProcessDetails, responseMessage.Error);
            }
        }

        private void PostStartScanCompleted(BarcodeDetails barcodeDetails, BarcodeScanProcessDetails barcodeProcessDetails, Error error)
        {
            OnScanBarcodeCompleted?.Invoke(barcodeDetails, barcodeProcessDetails, error);
            // TearDown removes the update, response and abort handlers together, so after
            // completion no further updates or abort replies reach this instance.
            TearDown();
        }

        private void Init()
        {
            P3Bridge.OnScanBarcodeUpdate += OnScanUpdate;
            P3Bridge.OnScanBarcodeResponse += OnScanResponse;
            // The abort-response handler is attached with the scan handlers and removed with them
            // in TearDown.
            P3Bridge.OnAbortOperationResponse += OnAbortOperationResponse;
        }

        private void TearDown()
        {
            P3Bridge.OnScanBarcodeUpdate -= OnScanUpdate;
            P3Bridge.OnScanBarcodeResponse -= OnScanResponse;
            P3Bridge.OnAbortOperationResponse -= OnAbortOperationResponse;
        }

        /// <summary>
        /// Copies State, StateDetails and Information into a new object; the barcode itself is read
        /// separately from BarcodeDetails.
        /// </summary>
        private BarcodeScanProcessDetails GetBarcodeScanProcessDetails(GenericScanUpdate response)
        {
            return new BarcodeScanProcessDetails
            {
                State = response.State,
                StateDetails = response.StateDetails,
                Information = response.Information
            };
        }
    }
}
