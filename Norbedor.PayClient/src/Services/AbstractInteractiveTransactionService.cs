/*
 * Adds signature submission to abortable services. SubmitSignature builds the request with the
 * shared builder, which was given this service's resource and tag, stores the callback, and sends
 * the subclass's serialized form of that stored request.
 */
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Transactions.Actions;

namespace Norbedor.PayClient.Services
{
	abstract class AbstractInteractiveTransactionService : AbstractAbortableService
	{
		protected MasterRequestMessage SubmitSignatureRequestMessage { get; set; }

		public SubmitSignatureCompleted OnSubmitSignatureCompleted;

		protected abstract string SubmitSignatureMessage { get; }

		protected AbstractInteractiveTransactionService(IP3Bridge p3Bridge, string resource) : base(p3Bridge, resource)
		{

		}

		/// <summary>
		/// Each call overwrites the stored request and callback.
		/// </summary>
		public void SubmitSignature(SignatureType signatureType, string signatureData, SubmitSignatureCompleted submitSignatureCompletedCallback)
		{
			SubmitSignatureRequestMessage = RequestMessageBuilder.BuildSubmitSignatureRequestMessage(signatureType, signatureData);
			OnSubmitSignatureCompleted = submitSignatureCompletedCallback;
			P3Bridge.SendMessage(SubmitSignatureMessage);
		}
	}
}
