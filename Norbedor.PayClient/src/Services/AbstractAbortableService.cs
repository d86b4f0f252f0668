/*
 * Base for services whose running operation can be cancelled. Abort stores the caller's callback
 * and sends the subclass's abort request. OnAbortOperationResponse, which a subclass must
 * subscribe to the bridge, turns the matching reply into an abort status for that callback.
 */
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;

using Logger = NLog.Logger;
using LogManager = NLog.LogManager;

namespace Norbedor.PayClient.Services
{
	abstract class AbstractAbortableService : AbstractService
	{
		static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public AbortOperationCompleted OnAbortOperationCompleted;

		protected abstract string AbortMessage { get; }

		protected AbstractAbortableService(IP3Bridge p3Bridge, string resource) :
			base(p3Bridge, resource)
		{
		}

		/// <summary>
		/// Each call replaces the stored callback, so only the most recent caller is told when an
		/// abort reply arrives.
		/// </summary>
		public void Abort(AbortOperationCompleted abortCompletedCallback)
		{
			OnAbortOperationCompleted = abortCompletedCallback;
			P3Bridge.SendMessage(AbortMessage);
		}

		public void OnAbortOperationResponse(object sender, ResponseEventArgs e)
		{
            var masterResponseMessage = e.ResponseMessage;

            // A missing response still completes the abort callback, reported as ERROR along
            // with the bridge error.
            if (masterResponseMessage == null)
            {
                Logger.Info("Abort Response was null, an error might have occured internally");
                OnAbortOperationCompleted?.Invoke(AbortStatus.ERROR, e.Error);
                return;
            }

            // Matching uses ReferenceTag, not Tag; a reply whose ReferenceTag differs from this
            // service's tag belongs to another service and is dropped without calling back.
            if (masterResponseMessage.ReferenceTag != Tag)
            {
                Logger.Info("Ignoring response since ResponseReferenceTag: {0} didnt match {1}", masterResponseMessage.ReferenceTag, Tag);
                return;
            }

            // On OK the status comes from the reply's AbortOperationResponse; any other status
            // reports ERROR with the reply's error.
            if (masterResponseMessage.Status == Status.OK)
            {
                Logger.Info("Response was OK, Abort Request processed");
                OnAbortOperationCompleted?.Invoke(masterResponseMessage.AbortOperationResponse.AbortStatus, null);
            }
            else
            {
                Logger.Info("Response was ERROR, Abort Request failed");
                OnAbortOperationCompleted?.Invoke(AbortStatus.ERROR, masterResponseMessage.Error);
            }
		}
	}
}
