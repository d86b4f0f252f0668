/*
 * Splits a batch of submitted transactions into failed, successful and manual-review lists by
 * status code, computing all three once in the constructor. The three predicates cover every code
 * without overlap. APPROVED and PENDING_WAITING_FOR_EXECUTION count as successful,
 * ERROR_TRANSACTION_PENDING_MANUAL_REVIEW as manual review, and any other code as failed. The file
 * also holds SubmittedRefundDetails, a plain holder of a refund status and its refund
 * transactions.
 */
using System.Collections.Generic;
using System.Linq;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient.Model.Transactions
{
	public class SubmitTransactionsBatchProcessDetails
	{
		public List<SubmittedTransaction> Transactions { get; }

		public List<SubmittedTransaction> FailedTransaction { get; }

		public List<SubmittedTransaction> SuccessfulTransactions { get; }

		public List<SubmittedTransaction> PendingManualReviewTransactions { get; }

		public SubmitTransactionsBatchProcessDetails(List<SubmittedTransaction> transactions)
		{
			// Starting with empty lists means a null input yields four empty lists rather than
			// null properties.
			Transactions = new List<SubmittedTransaction>();
			FailedTransaction = new List<SubmittedTransaction>();
			SuccessfulTransactions = new List<SubmittedTransaction>();
			PendingManualReviewTransactions = new List<SubmittedTransaction>();

			if (transactions != null)
			{
				// The caller's list is kept by reference, while the three filtered lists are new
				// lists built now. Adding to the caller's list later therefore updates
				// Transactions but not the split. Example: codes APPROVED,
				// PENDING_WAITING_FOR_EXECUTION and ERROR_TRANSACTION_PENDING_MANUAL_REVIEW give
				// two successful, one for manual review and none failed.
				Transactions = transactions;
				FailedTransaction = Transactions.Where((SubmittedTransaction transaction) => isFailed(transaction)).ToList();
				SuccessfulTransactions = Transactions.Where((SubmittedTransaction transaction) => isSuccessful(transaction)).ToList();
				PendingManualReviewTransactions = Transactions.Where((SubmittedTransaction transaction) => isForManualReview(transaction)).ToList();
			}
		}
	
	
		/// <summary>
		/// Each predicate reads StatusDetails.Code directly, so every entry in the input list must
		/// carry a StatusDetails.
		/// </summary>
		private bool isFailed(SubmittedTransaction transaction)
		{
			return transaction.StatusDetails.Code != TransactionStatusDetailsCode.APPROVED 
				&& transaction.StatusDetails.Code != TransactionStatusDetailsCode.PENDING_WAITING_FOR_EXECUTION 
				&& transaction.StatusDetails.Code != TransactionStatusDetailsCode.ERROR_TRANSACTION_PENDING_MANUAL_REVIEW;
		}

		private bool isSuccessful(SubmittedTransaction transaction)
		{
			return transaction.StatusDetails.Code == TransactionStatusDetailsCode.APPROVED 
				|| transaction.StatusDetails.Code == TransactionStatusDetailsCode.PENDING_WAITING_FOR_EXECUTION;
		}

		private bool isForManualReview(SubmittedTransaction transaction)
		{
			return transaction.StatusDetails.Code == TransactionStatusDetailsCode.ERROR_TRANSACTION_PENDING_MANUAL_REVIEW;
		}
	}
	
	public class SubmittedRefundDetails 
	{
		public Norbedor.PayClient.Transactions.Details.RefundDetailsStatus status { get; set; }

		public List<SubmittedRefundTransaction> refundTransactions { get; set; }
	}
}
