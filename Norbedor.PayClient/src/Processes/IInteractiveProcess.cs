using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient.Processes
{
    /// <summary>
    /// Indicates that the transaction can be aborted and the signature on the device can be accepted or declined.
    /// </summary>
    public interface IInteractiveProcess : IAbortableProcess
    {
        /// <summary>
        /// Submits the signature on device in byte array.
        /// </summary>
        /// <param name="callback">The callback.</param>
        void SubmitSignature(byte[] signatureData, SubmitSignatureCompleted callback);

        /// <summary>
        /// Indicates that the signature has been placed on the printed receipt. 
        /// </summary>
        /// <param name="callback">The callback.</param>
        void SubmitSignatureOnReceipt(SubmitSignatureCompleted callback);
    }
}
