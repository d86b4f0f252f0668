/*
 * Drives the offline transaction module through a logged-in PosClient. Configuration must be
 * synchronized before offline charges are accepted. Those charges stay stored as accepted and
 * waiting for submission until a batch submit moves them online. Deleting the stored transactions
 * or the configuration undoes those earlier steps. The three static helpers turn the callback APIs
 * into blocking calls by completing a TaskCompletionSource from the callback and waiting on it, so
 * each test reads as a straight sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Transactions;
using Norbedor.PayClient.Transactions;
using Xunit;
using static Norbedor.PayClient.Tests.StandIn;

namespace Norbedor.PayClient.Tests
{
    /// <summary>
    /// Configuration sync and the offline jobs, run through PosClient against stubs/PayServer.
    /// </summary>
    public class OfflineJobsTests
    {
        /// <summary>
        /// Synchronizes and fails the test on any error, so later offline charges can rely on a
        /// stored configuration; the details are returned for assertions.
        /// </summary>
        static ConfigurationDetails Synchronize(PosClient client)
        {
            var synchronized = new TaskCompletionSource<Tuple<ConfigurationDetails, Error>>();
            // TrySetResult does not throw if the source is already completed, so a repeated
            // callback cannot fail inside the client.
            client.SynchronizeConfiguration((details, error) => synchronized.TrySetResult(Tuple.Create(details, error)));
            var result = Wait(synchronized);
            Assert.Null(result.Item2);
            return result.Item1;
        }

        /// <summary>
        /// Runs an offline charge tagged with the custom identifier "offline", which the query test
        /// filters on. The second delegate answers the process with SubmitSignatureOnReceipt and
        /// ignores that call's error.
        /// </summary>
        static Outcome ChargeOffline(PosClient client, Device device, decimal amount)
        {
            var parameters = new TransactionParameters.Builder().Charge(amount, Currency.EUR).CustomIdentifier("offline").Build();
            return Run((status, action, completed) =>
                client.GetOfflineTransactionModule().StartTransaction(device, parameters, null, status, action, completed),
                process => process.SubmitSignatureOnReceipt(error => { }));
        }

        /// <summary>
        /// Returns both details and error because a batch can report an error while still carrying
        /// per-transaction results.
        /// </summary>
        static Tuple<SubmitTransactionsBatchProcessDetails, Error> SubmitBatch(PosClient client)
        {
            var submitted = new TaskCompletionSource<Tuple<SubmitTransactionsBatchProcessDetails, Error>>();
            client.GetOfflineTransactionModule().SubmitTransactionsBatch((details, error) => submitted.TrySetResult(Tuple.Create(details, error)));
            return Wait(submitted);
        }

        [Fact]
        public void SynchronizeConfigurationReturnsTheOfflineMode()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                Assert.Equal(OfflineMode.ENABLED, Synchronize(standIn.LoggedIn(out device)).OfflineMode);
            }
        }

        [Fact]
        public void OfflineChargesNeedASynchronizedConfigurationAndStayOffline()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // Before any sync the offline module refuses the charge with
                // POS_SDK_CONFIGURATION_MISSING instead of storing it.
                Assert.Equal(ErrorType.POS_SDK_CONFIGURATION_MISSING, ChargeOffline(client, device, 5m).Error.Type);

                Synchronize(client);
                var charge = ChargeOffline(client, device, 5m);
                Assert.Null(charge.Error);
                // A synchronized offline charge is accepted but not approved. It is stored in
                // OFFLINE mode with status ACCEPTED and code ACCEPTED_WAITING_FOR_SUBMISSION until
                // a batch submit.
                Assert.Equal(TransactionState.ACCEPTED, charge.Details.TransactionState);
                Assert.Equal(TransactionMode.OFFLINE, charge.Transaction.Mode);
                Assert.Equal(TransactionStatus.ACCEPTED, charge.Transaction.Status);
                Assert.Equal(TransactionStatusDetailsCode.ACCEPTED_WAITING_FOR_SUBMISSION, charge.Transaction.StatusDetails.Code);

                var got = new TaskCompletionSource<Tuple<Transaction, Error>>();
                client.GetOfflineTransactionModule().GetTransaction(charge.Transaction.Identifier, (transaction, error) => got.TrySetResult(Tuple.Create(transaction, error)));
                Assert.Equal(TransactionStatus.ACCEPTED, Wait(got).Item1.Status);
                // The stored charge is found through the offline module, but the online lookup via
                // Get reports POS_TRANSACTION_REFERENCE_NOT_FOUND while it is still unsubmitted.
                Assert.Equal(ErrorType.POS_TRANSACTION_REFERENCE_NOT_FOUND, Get(client, charge.Transaction.Identifier).Item2.Type);

                var queried = new TaskCompletionSource<List<Transaction>>();
                // With the "offline" filter, offset 0 and limit 0, the query must return exactly
                // the one stored charge; Single fails the test on zero or several matches.
                client.GetOfflineTransactionModule().QueryTransactions(new FilterParameters.Builder("offline").Build(), false, 0, 0,
                    (transactions, error) => queried.TrySetResult(transactions));
                Assert.Equal(charge.Transaction.Identifier, Wait(queried).Single().Identifier);
            }
        }

        [Fact]
        public void SubmittingTheBatchSortsApprovedFromDeclinedAndMovesThemOnline()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                Synchronize(client);
                // The two charges fall on either side of the outcome: 50 ends up approved on
                // submit and 20000 declined, per the assertions below.
                var under = ChargeOffline(client, device, 50m).Transaction;
                var over = ChargeOffline(client, device, 20000m).Transaction;

                var batch = SubmitBatch(client);

                // One declined transaction makes the whole batch report POS_TRANSACTION_DECLINED,
                // yet the details still list the approved one as successful and the declined one
                // in FailedTransaction.
                Assert.Equal(ErrorType.POS_TRANSACTION_DECLINED, batch.Item2.Type);
                Assert.Equal(under.Identifier, batch.Item1.SuccessfulTransactions.Single().Identifier);
                Assert.Equal(over.Identifier, batch.Item1.FailedTransaction.Single().Identifier);
                Assert.Empty(batch.Item1.PendingManualReviewTransactions);
                // After submit, both transactions are found by the online lookup with their final
                // status.
                var approved = Get(client, under.Identifier).Item1;
                Assert.Equal(TransactionStatus.APPROVED, approved.Status);
                Assert.Equal(TransactionStatus.DECLINED, Get(client, over.Identifier).Item1.Status);
                // A second submit finds nothing left, so submitted transactions have left the
                // offline store.
                Assert.Empty(SubmitBatch(client).Item1.Transactions);

                // A fresh client logged in with a wrong secret still gets details back, holding an
                // empty list, alongside POS_SERVER_AUTHENTICATION_FAILED.
                var refused = standIn.Client();
                Login(refused, "wrong");
                var unprocessed = SubmitBatch(refused);
                Assert.Equal(ErrorType.POS_SERVER_AUTHENTICATION_FAILED, unprocessed.Item2.Type);
                Assert.Empty(unprocessed.Item1.Transactions);
            }
        }

        [Fact]
        public void DeletedStoredTransactionsAreNeverSubmitted()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                Synchronize(client);
                ChargeOffline(client, device, 5m);

                var deleted = new TaskCompletionSource<Error>();
                // Deleting the store drops the unsubmitted charge, so the following batch succeeds
                // with no error and no transactions.
                client.GetOfflineTransactionModule().DeleteStoredTransactions(error => deleted.TrySetResult(error));
                Assert.Null(Wait(deleted));

                var batch = SubmitBatch(client);
                Assert.Null(batch.Item2);
                Assert.Empty(batch.Item1.Transactions);
            }
        }

        [Fact]
        public void DeletedConfigurationRefusesOfflineChargesAgain()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                Synchronize(client);

                var deleted = new TaskCompletionSource<Error>();
                // Deleting the configuration returns the module to its unsynchronized state, so
                // the charge is refused just as it was before the first sync.
                client.GetOfflineTransactionModule().DeleteConfiguration(error => deleted.TrySetResult(error));
                Assert.Null(Wait(deleted));

                Assert.Equal(ErrorType.POS_SDK_CONFIGURATION_MISSING, ChargeOffline(client, device, 5m).Error.Type);
            }
        }
    }
}
