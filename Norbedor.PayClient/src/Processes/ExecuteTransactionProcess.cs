/*
 * Exposes an ExecuteTransactionService through the interactive and abortable process interfaces.
 * Start, Abort and both signature submissions each queue their work on a new task and return at
 * once. Results come back through the callbacks passed in or through the service's own handlers,
 * always from the queued task rather than from the caller's thread.
 */
using System;
using System.Threading.Tasks;
using NLog;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Services;
using Norbedor.PayClient.Transactions.Actions;

namespace Norbedor.PayClient.Processes
{
    class ExecuteTransactionProcess : IInteractiveProcess, IAbortableProcess
    {
        private ExecuteTransactionService ExecuteTransactionService { get; }

        public ExecuteTransactionProcess(ExecuteTransactionService service)
        {
            ExecuteTransactionService = service;
        }

        public void Abort(AbortOperationCompleted callback)
        {
            Task.Factory.StartNew(() => ExecuteTransactionService.Abort(callback));
        }

        public void Start()
        {
            Task.Factory.StartNew(() => ExecuteTransactionService.Start());
        }

        public void SubmitSignature(byte[] signatureData, SubmitSignatureCompleted callback)
        {
            // The null check runs inside the task, so even the null-signature error reaches the
            // callback on the background task, after SubmitSignature has returned.
            Task.Factory.StartNew(() =>
            {
                // Null signature data is rejected with a PAYCLIENT_NULL_DIGITAL_SIGNATURE error and nothing is sent.
                if (signatureData == null)
                {
                    Error error = new Error
                    {
                        Type = ErrorType.PAYCLIENT_NULL_DIGITAL_SIGNATURE,
                        Message = "Digital signature provided was null",
                        DeveloperMessage = "Digital signature cannot be null"
                    };
                    callback?.Invoke(error);
                    return;
                }
                // The raw signature bytes are sent as a Base64 string; for example the bytes 1, 2,
                // 3 become "AQID".
                String signatureBase64 = Convert.ToBase64String(signatureData);
                ExecuteTransactionService.SubmitSignature(SignatureType.DIGITAL, signatureBase64, callback);
            });
        }

        public void SubmitSignatureOnReceipt(SubmitSignatureCompleted callback)
        {
            Task.Factory.StartNew(() =>
            {
                // A signature on the printed receipt has no image data, so null is passed in place
                // of the Base64 string.
                ExecuteTransactionService.SubmitSignature(SignatureType.ON_RECEIPT, null, callback);
            });
        }
    }
}
