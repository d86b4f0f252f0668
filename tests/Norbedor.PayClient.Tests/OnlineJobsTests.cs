/*
 * Exercises the online side of PosClient end to end. It covers connecting and logging in, device
 * listing, card-present charges with tipping and signatures, aborts, refunds, captures, tip
 * adjustments, activation, balance and cash out types, account and session transactions, lookups,
 * queries and amendments. Each test opens a StandIn in a using block and gets a logged-in client
 * and device. It then drives transactions through the static helpers Start, Run, Get and Amend and
 * asserts on the outcome's error, state details, update list and transaction. Several tests build
 * on earlier transactions in the same test, such as refunds against a charge, so their steps must
 * stay in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Transactions.Process;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Details;
using Norbedor.PayClient.Transactions.Process;
using Xunit;
using static Norbedor.PayClient.Tests.StandIn;

namespace Norbedor.PayClient.Tests
{
    /// <summary>
    /// The online jobs, run through PosClient against stubs/PayServer.
    /// </summary>
    public class OnlineJobsTests
    {
        /// <summary>
        /// Shared by all tests in the class; each use starts with a type method such as Charge,
        /// Refund or Capture and ends with Build.
        /// </summary>
        static readonly TransactionParameters.Builder Parameters = new TransactionParameters.Builder();

        [Fact]
        public void ConnectAndLoginReturnsTheDevicesOnce()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Client();
                // A new client starts INITIALIZED and only becomes CONNECTED after a successful
                // login.
                Assert.Equal(ClientState.INITIALIZED, client.State);

                var login = Login(client, "secret-1");
                Assert.Null(login.Item2);
                // The login callback hands back the device list directly. Single asserts there is
                // exactly one device, expected at resource mock/terminal-1 over the MOCK comlink.
                Assert.Equal("mock/terminal-1", login.Item1.Single().Resource);
                Assert.Equal(DeviceComlink.MOCK, login.Item1[0].Comlink);
                Assert.Equal(ClientState.CONNECTED, client.State);

                // Logging in a client that is already connected is refused with
                // PAYCLIENT_ALREADY_CONNECTED_TO_PAYSERVER, and the device list is null.
                var again = Login(client, "secret-1");
                Assert.Null(again.Item1);
                Assert.Equal(ErrorType.PAYCLIENT_ALREADY_CONNECTED_TO_PAYSERVER, again.Item2.Type);

                // A wrong secret on a fresh client fails authentication, and the device list is
                // null, not empty.
                var wrong = Login(standIn.Client(), "wrong");
                Assert.Null(wrong.Item1);
                Assert.Equal(ErrorType.POS_SERVER_AUTHENTICATION_FAILED, wrong.Item2.Type);
            }
        }

        [Fact]
        public void ConnectAndLoginReportsAServerThatCannotBeReached()
        {
            // The client targets loopback on the port from FreePort. The test expects the connect
            // step to fail, giving PAYCLIENT_ERROR_CONNECTING_TO_PAYSERVER rather than an
            // authentication error.
            var login = Login(new PosClient("127.0.0.1", FreePort()), "secret-1");

            Assert.Null(login.Item1);
            Assert.Equal(ErrorType.PAYCLIENT_ERROR_CONNECTING_TO_PAYSERVER, login.Item2.Type);
        }

        [Fact]
        public void DisconnectEndsTheConnection()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                var disconnected = new TaskCompletionSource<Error>();
                client.Disconnect(error => disconnected.TrySetResult(error));

                Assert.Null(Wait(disconnected));
                // After Disconnect the state leaves CONNECTED, and a server call such as
                // GetDevices reports PAYCLIENT_NOT_CONNECTED_TO_PAYSERVER.
                Assert.NotEqual(ClientState.CONNECTED, client.State);
                Assert.Equal(ErrorType.PAYCLIENT_NOT_CONNECTED_TO_PAYSERVER, GetDevices(client).Item2.Type);
            }
        }

        /// <summary>
        /// Blocking wrapper around the callback-based GetDevices that returns devices and error
        /// together.
        /// </summary>
        static Tuple<List<Device>, Error> GetDevices(PosClient client)
        {
            var got = new TaskCompletionSource<Tuple<List<Device>, Error>>();
            client.GetDeviceModule().GetDevices((devices, error) => got.TrySetResult(Tuple.Create(devices, error)));
            return Wait(got);
        }

        [Fact]
        public void GetDevicesNeedsALogin()
        {
            using (var standIn = new StandIn())
            {
                // A client that never logged in gets the same not-connected error as a client
                // after Disconnect.
                Assert.Equal(ErrorType.PAYCLIENT_NOT_CONNECTED_TO_PAYSERVER, GetDevices(standIn.Client()).Item2.Type);

                Device device;
                var devices = GetDevices(standIn.LoggedIn(out device));
                Assert.Null(devices.Item2);
                Assert.Equal("T-0001", devices.Item1.Single().Identifier);
            }
        }

        [Fact]
        public void ChargeRunsItsTippingStepAndComesWithReceipts()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // The tipping step asks the customer for a tip amount, suggesting 2.
                var steps = new TransactionProcessParameters.Builder()
                    .AddStep(new TippingProcessStepParameters.Builder().AskForTipAmount().SuggestedAmount(2m).Build())
                    .Build();
                var parameters = Parameters.Charge(10m, Currency.EUR).Subject("Coffee").CustomIdentifier("order-1").Build();

                // Run exposes the StartTransaction callbacks for status, action and completion. No
                // process delegate is passed here, unlike the tests that answer a signature
                // request.
                var outcome = Run((status, action, completed) =>
                    client.GetTransactionModule().StartTransaction(device, parameters, steps, status, action, completed));

                Assert.Null(outcome.Error);
                Assert.Equal(TransactionState.APPROVED, outcome.Details.TransactionState);
                // The tip question must be the first update, coming before the terminal waits for
                // the card.
                Assert.Equal(TransactionStateDetails.PREPARING_TRANSACTION_ASKING_FOR_TIP, outcome.Updates.First());
                Assert.Contains(TransactionStateDetails.PROCESSING_WAITING_FOR_CARD_PRESENTATION, outcome.Updates);
                var transaction = outcome.Transaction;
                Assert.Equal(TransactionStatus.APPROVED, transaction.Status);
                // The amount grows by the tip, so the 10 charged plus the 2 tip gives 12, which
                // the merchant receipt renders as "12.00 EUR".
                Assert.Equal(12m, transaction.Amount);
                Assert.Equal(2m, transaction.Details.IncludedTipAmount);
                Assert.Equal("order-1", transaction.CustomIdentifier);
                Assert.NotNull(transaction.CreatedTimeZone);
                Assert.Equal("12.00 EUR", transaction.MerchantReceipt.AmountAndCurrency.Value);
                // Receipt fields are objects read through Value; the merchant receipt echoes the
                // transaction identifier, and the customer receipt echoes the subject and status
                // text.
                Assert.Equal(transaction.Identifier, transaction.MerchantReceipt.Identifier.Value);
                Assert.Equal("Coffee", transaction.CustomerReceipt.Subject.Value);
                Assert.Equal("APPROVED", transaction.CustomerReceipt.StatusText.Value);
            }
        }

        [Fact]
        public void SignatureIsSubmittedDigitallyOrOnTheReceipt()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                var nullSignature = new TaskCompletionSource<Error>();
                var signature = new TaskCompletionSource<Error>();

                // A null signature is rejected with PAYCLIENT_NULL_DIGITAL_SIGNATURE without
                // ending the transaction, so the byte-array signature that follows still completes
                // the charge without error.
                var digital = Start(client, device, Parameters.Charge(30m, Currency.EUR).Build(), process =>
                {
                    process.SubmitSignature(null, error => nullSignature.TrySetResult(error));
                    process.SubmitSignature(new byte[] { 1, 2, 3 }, error => signature.TrySetResult(error));
                });
                Assert.Equal(ErrorType.PAYCLIENT_NULL_DIGITAL_SIGNATURE, Wait(nullSignature).Type);
                Assert.Null(Wait(signature));
                Assert.Null(digital.Error);
                Assert.Equal(PaymentDetailsCustomerVerification.SIGNATURE, digital.Transaction.PaymentDetails.CustomerVerification);
                // A digital signature leaves no signature line on the merchant receipt, while
                // signing on the receipt in the next charge sets SignatureLineRequired.
                Assert.False(digital.Transaction.MerchantReceipt.SignatureLineRequired);

                var onReceipt = Start(client, device, Parameters.Charge(30m, Currency.EUR).Build(),
                    process => process.SubmitSignatureOnReceipt(error => { }));
                Assert.Equal(TransactionStatus.APPROVED, onReceipt.Transaction.Status);
                Assert.True(onReceipt.Transaction.MerchantReceipt.SignatureLineRequired);
            }
        }

        [Fact]
        public void AbortEndsATransactionThatWaitsForItsSignature()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                var abort = new TaskCompletionSource<Tuple<AbortStatus, Error>>();

                // Abort is called from the process delegate while the charge waits for its
                // signature. The abort callback reports OK, and the transaction ends with
                // POS_TRANSACTION_ABORTED and status ABORTED.
                var outcome = Start(client, device, Parameters.Charge(30m, Currency.EUR).Build(),
                    process => process.Abort((status, error) => abort.TrySetResult(Tuple.Create(status, error))));

                Assert.Equal(AbortStatus.OK, Wait(abort).Item1);
                Assert.Equal(ErrorType.POS_TRANSACTION_ABORTED, outcome.Error.Type);
                Assert.Equal(TransactionState.ABORTED, outcome.Details.TransactionState);
                Assert.Equal(TransactionStatus.ABORTED, outcome.Transaction.Status);
            }
        }

        [Fact]
        public void RefundsFollowWhatIsLeftOfTheCharge()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // A charge of 20 that the refunds below draw down: first 5, then the remaining 15,
                // then nothing.
                var charge = Start(client, device, Parameters.Charge(20m, Currency.EUR).Build()).Transaction;

                var partial = Start(client, device, Parameters.Refund(charge.Identifier).AmountAndCurrency(5m, Currency.EUR).Build()).Transaction;
                Assert.Equal(TransactionType.REFUND, partial.Type);
                Assert.Equal(5m, partial.Amount);
                Assert.Equal(charge.Identifier, partial.ReferencedTransactionIdentifier);
                // After a partial refund the charge can still be refunded partly or fully.
                Assert.Equal(RefundDetailsStatus.REFUNDABLE_PARTIAL_AND_FULL, Get(client, charge.Identifier).Item1.RefundDetails.Status);

                // A referenced refund without an amount takes whatever is left, so 20 - 5 gives
                // 15.
                var rest = Start(client, device, Parameters.Refund(charge.Identifier).Build()).Transaction;
                Assert.Equal(15m, rest.Amount);
                var refunded = Get(client, charge.Identifier).Item1.RefundDetails;
                Assert.Equal(RefundDetailsStatus.REFUNDED, refunded.Status);
                // RefundTransactions lists the refunds in the order they ran.
                Assert.Equal(new[] { partial.Identifier, rest.Identifier }, refunded.RefundTransactions.Select(refund => refund.Identifier));

                // Once the charge is fully refunded, both an explicit refund of 1 and an
                // open-amount refund are refused as POS_TRANSACTION_INVALID.
                var tooMuch = Start(client, device, Parameters.Refund(charge.Identifier).AmountAndCurrency(1m, Currency.EUR).Build());
                Assert.Equal(ErrorType.POS_TRANSACTION_INVALID, tooMuch.Error.Type);
                var nothingLeft = Start(client, device, Parameters.Refund(charge.Identifier).Build());
                Assert.Equal(ErrorType.POS_TRANSACTION_INVALID, nothingLeft.Error.Type);

                // A refund given an amount and currency instead of an identifier stands alone and
                // references no charge.
                var standalone = Start(client, device, Parameters.Refund(7.5m, Currency.EUR).Subject("Return").Build()).Transaction;
                Assert.Equal(TransactionType.REFUND, standalone.Type);
                Assert.Equal(7.5m, standalone.Amount);
                Assert.Null(standalone.ReferencedTransactionIdentifier);
            }
        }

        [Fact]
        public void CaptureCapturesAnUncapturedCharge()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // AutoCapture(false) leaves the approved charge uncaptured until a separate
                // Capture.
                var charge = Start(client, device, Parameters.Charge(10m, Currency.EUR).AutoCapture(false).Build()).Transaction;
                Assert.False(charge.Captured);

                var captured = Start(client, device, Parameters.Capture(charge.Identifier).Build());
                Assert.Null(captured.Error);
                // Capture returns the same transaction, now marked captured, rather than a new
                // one.
                Assert.Equal(charge.Identifier, captured.Transaction.Identifier);
                Assert.True(captured.Transaction.Captured);

                var unknown = Start(client, device, Parameters.Capture("no-such-transaction").Build());
                Assert.Equal(ErrorType.POS_TRANSACTION_REFERENCE_NOT_FOUND, unknown.Error.Type);
            }
        }

        [Fact]
        public void TipAdjustNeedsAnAdjustableCharge()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // Only a charge built with TipAdjustable(true) reports ADJUSTABLE.
                var adjustable = Start(client, device, Parameters.Charge(10m, Currency.EUR).TipAdjustable(true).Build()).Transaction;
                Assert.Equal(TipAdjustStatus.ADJUSTABLE, adjustable.Details.TipAdjustStatus);

                // Adjusting sets the included tip to 1.5 and marks it ADJUSTED. The plain charge
                // below refuses the same adjustment with POS_TRANSACTION_INVALID.
                var adjusted = Start(client, device, Parameters.AdjustTip(adjustable.Identifier, 1.5m, Currency.EUR).Build()).Transaction;
                Assert.Equal(1.5m, adjusted.Details.IncludedTipAmount);
                Assert.Equal(TipAdjustStatus.ADJUSTED, adjusted.Details.TipAdjustStatus);

                var fixedTip = Start(client, device, Parameters.Charge(10m, Currency.EUR).Build()).Transaction;
                var refused = Start(client, device, Parameters.AdjustTip(fixedTip.Identifier, 1.5m, Currency.EUR).Build());
                Assert.Equal(ErrorType.POS_TRANSACTION_INVALID, refused.Error.Type);
            }
        }

        [Fact]
        public void GiftCardAndCashOutTransactionsRunOnTheTerminal()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);

                // Activation keeps the currency it was given, here USD, whereas the other tests
                // use EUR or GBP.
                var activation = Start(client, device, Parameters.Activation(20m, Currency.USD).Subject("Gift card").Build()).Transaction;
                Assert.Equal(TransactionType.ACTIVATION, activation.Type);
                Assert.Equal(20m, activation.Amount);
                Assert.Equal(Currency.USD, activation.Currency);

                // Balance inquiry and cash out are built without an amount; the tests check only
                // type, custom identifier and status.
                var balance = Start(client, device, Parameters.BalanceInquiry().CustomIdentifier("card-1").Build()).Transaction;
                Assert.Equal(TransactionType.BALANCE_INQUIRY, balance.Type);
                Assert.Equal("card-1", balance.CustomIdentifier);

                var cashout = Start(client, device, Parameters.Cashout().Subject("Cash out").Build()).Transaction;
                Assert.Equal(TransactionType.CASHOUT, cashout.Type);
                Assert.Equal(TransactionStatus.APPROVED, cashout.Status);
            }
        }

        [Fact]
        public void AccountTransactionsCarryTheAccountsPaymentDetails()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // Two kinds of account are tested: an alternative payment method with a QR code
                // source, and a token account built without a source.
                var alipay = new AccountParameters.Builder().AlternativePaymentMethod().Alipay()
                    .ShopperAccountIdentifier(PaymentDetailsSource.QR_CODE, "28763443825664394").Build();
                var token = new AccountParameters.Builder().Token().Cybersource().ShopperAccountIdentifier("token-5566").Build();

                foreach (var account in new[] { alipay, token })
                {
                    // This overload takes no device and no action callback, so Run's action
                    // argument goes unused.
                    var outcome = Run((status, action, completed) =>
                        client.GetTransactionModule().StartTransaction(Parameters.Charge(8m, Currency.EUR).Build(), account, status, completed));
                    Assert.Null(outcome.Error);
                    Assert.Equal(account.Scheme, outcome.Transaction.PaymentDetails.Scheme);
                    // The token account has no Source, and the transaction then reports UNKNOWN.
                    Assert.Equal(account.Source ?? PaymentDetailsSource.UNKNOWN, outcome.Transaction.PaymentDetails.Source);
                    // Once leading asterisks are trimmed, the masked account number must equal the
                    // identifier's last four characters; for example "token-5566" must give
                    // "5566".
                    Assert.Equal(account.ShopperAccountIdentifier.Substring(account.ShopperAccountIdentifier.Length - 4),
                        outcome.Transaction.PaymentDetails.MaskedAccountNumber.TrimStart('*'));
                }
            }
        }

        [Fact]
        public void SessionsRunOnceOnATerminalOrWithAnAccount()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // Starts terminal session session-1 and signs on the receipt if asked. It is kept
                // as a delegate so the same session can be run twice.
                Func<Outcome> onTerminal = () => Run((status, action, completed) =>
                        client.GetTransactionModule().StartTransaction(device, "session-1", status, action, completed),
                    process => process.SubmitSignatureOnReceipt(error => { }));

                var session = onTerminal();
                Assert.Null(session.Error);
                Assert.Equal("Table 7", session.Transaction.Subject);
                Assert.Equal(42m, session.Transaction.Amount);
                // A session can be paid once; the second run fails with
                // POS_TRANSACTION_SESSION_NOT_FOUND.
                Assert.Equal(ErrorType.POS_TRANSACTION_SESSION_NOT_FOUND, onTerminal().Error.Type);

                var account = new AccountParameters.Builder().AlternativePaymentMethod().WeChatPay()
                    .ShopperAccountIdentifier(PaymentDetailsSource.BARCODE, "1300000000001234").Build();
                // The account overload pays session-2 without a device. The result takes its
                // subject from the session and its scheme from the account.
                var withAccount = Run((status, action, completed) =>
                    client.GetTransactionModule().StartTransaction("session-2", account, status, completed));
                Assert.Equal("Table 8", withAccount.Transaction.Subject);
                Assert.Equal(PaymentDetailsScheme.WECHAT_PAY, withAccount.Transaction.PaymentDetails.Scheme);
            }
        }

        [Fact]
        public void GetTransactionFindsAStoredTransaction()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                var charge = Start(client, device, Parameters.Charge(11m, Currency.GBP).Build()).Transaction;

                var found = Get(client, charge.Identifier);
                Assert.Null(found.Item2);
                Assert.Equal(11m, found.Item1.Amount);
                Assert.Equal(Currency.GBP, found.Item1.Currency);
                Assert.Equal(ErrorType.POS_TRANSACTION_REFERENCE_NOT_FOUND, Get(client, "no-such-transaction").Item2.Type);
            }
        }

        [Fact]
        public void QueryTransactionsFiltersPagesAndLeavesOutReceipts()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                var first = Start(client, device, Parameters.Charge(1m, Currency.EUR).CustomIdentifier("a").Build()).Transaction;
                var second = Start(client, device, Parameters.Charge(2m, Currency.EUR).CustomIdentifier("b").Build()).Transaction;
                var third = Start(client, device, Parameters.Charge(3m, Currency.EUR).CustomIdentifier("a").Build()).Transaction;
                // Blocking wrapper around QueryTransactions that fails the test on any error; its
                // arguments are the filter, whether receipts are included, the offset and the
                // limit.
                Func<FilterParameters, bool, int, int, List<Transaction>> query = (filter, receipts, offset, limit) =>
                {
                    var got = new TaskCompletionSource<Tuple<List<Transaction>, Error>>();
                    client.GetTransactionModule().QueryTransactions(filter, receipts, offset, limit, (transactions, error) => got.TrySetResult(Tuple.Create(transactions, error)));
                    var result = Wait(got);
                    Assert.Null(result.Item2);
                    return result.Item1;
                };

                // Filtering on custom identifier "a" matches the first and third charges, newest
                // first. With receipts off, the merchant receipt is null.
                var filtered = query(new FilterParameters.Builder("a").Build(), false, 0, 0);
                Assert.Equal(new[] { third.Identifier, first.Identifier }, filtered.Select(transaction => transaction.Identifier));
                Assert.Null(filtered[0].MerchantReceipt);

                // With no filter the order is newest first (3, 2, 1). Offset 1 with limit 1 skips
                // the charge of 3 and returns only the charge of 2, this time with its receipt.
                var paged = query(null, true, 1, 1);
                Assert.Equal(second.Identifier, paged.Single().Identifier);
                Assert.Equal("2.00 EUR", paged[0].MerchantReceipt.AmountAndCurrency.Value);
            }
        }

        [Fact]
        public void AmendChangesAStoredTransactionWithoutTheTerminal()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                // The charge is left uncaptured so that Amend has something to capture.
                var charge = Start(client, device, Parameters.Charge(30m, Currency.EUR).AutoCapture(false).Build(),
                    process => process.SubmitSignatureOnReceipt(error => { })).Transaction;

                var captured = Amend(client, Parameters.Capture(charge.Identifier).Build());
                Assert.Null(captured.Error);
                Assert.True(captured.Transaction.Captured);
                // Amending bypasses the terminal, so the only update is PROCESSING, with no card
                // or signature steps.
                Assert.Equal(TransactionStateDetails.PROCESSING, captured.Updates.Single());

                // Refunding 30 through Amend refunds the whole 30 charge, so the charge then reads
                // REFUNDED.
                var refund = Amend(client, Parameters.Refund(charge.Identifier).AmountAndCurrency(30m, Currency.EUR).Build()).Transaction;
                Assert.Equal(TransactionType.REFUND, refund.Type);
                Assert.Equal(TransactionStatus.APPROVED, refund.Status);
                Assert.Equal(RefundDetailsStatus.REFUNDED, Get(client, charge.Identifier).Item1.RefundDetails.Status);

                Assert.Equal(ErrorType.POS_TRANSACTION_REFERENCE_NOT_FOUND, Amend(client, Parameters.Capture("no-such-transaction").Build()).Error.Type);
            }
        }

        [Fact]
        public void AServerErrorMessageReachesThePendingCallback()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);

                // Null parameters produce a server validation error that reaches the completion
                // callback as PAYSERVER_MESSAGE_VALIDATION, with no transaction.
                var outcome = Start(client, device, null);

                Assert.Null(outcome.Transaction);
                Assert.Equal(ErrorType.PAYSERVER_MESSAGE_VALIDATION, outcome.Error.Type);
            }
        }
    }
}
