/*
 * Checks model rules that need no server. Tipping step parameters must land in their own named
 * slots. Batch submission details must split submitted transactions by status code. A
 * transaction's created time zone must be parsed from an offset string in JSON. Each test either
 * builds objects directly or deserializes JSON with Json.NET, then asserts on the result.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Norbedor.PayClient.Model.Transactions;
using Norbedor.PayClient.Model.Transactions.Process;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Process;
using Norbedor.PayClient.Transactions.Process.Steps;
using Xunit;
using SubmittedTransaction = Norbedor.PayClient.Model.Transactions.SubmittedTransaction;

namespace Norbedor.PayClient.Tests
{
    public class ModelRulesTests
    {
        [Fact]
        public void TippingStepsAreFiledUnderTheirSlots()
        {
            // The same step builder is reused for all three processes below. Each process must
            // still hold only the steps added to it, so a tip step built earlier must not turn up
            // in a later process.
            var builder = new TippingProcessStepParameters.Builder();
            var tip = new TransactionProcessParameters.Builder()
                .AddStep(builder.AskForTipAmount().SuggestedAmount(2m).MaxTipAmount(5m).Build())
                .Build();
            Assert.Equal(2m, tip.Steps.AskForTip.SuggestedAmount);
            Assert.Equal(5m, tip.Steps.AskForTip.MaxTipAmount);
            // An amount tip step fills only the AskForTip slot and leaves the total amount slot
            // empty, even though both kinds come from the same builder.
            Assert.Null(tip.Steps.AskForTotalAmount);

            var total = new TransactionProcessParameters.Builder()
                .AddStep(builder.AskForTotalAmount().SuggestedAmount(12m).Build())
                .Build();
            Assert.Null(total.Steps.AskForTip);
            Assert.Equal(12m, total.Steps.AskForTotalAmount.SuggestedAmount);

            var choices = new TransactionProcessParameters.Builder()
                .AddStep(builder.AskForFixedTip().Percentage(15m).Build())
                .AddStep(builder.AskForPercentageTip().Percentages(10m, 15m, 20m)
                    .Custom(new AskForCustomTip.Builder().MaxTipPercentage(30m)).Build())
                .Build();
            Assert.Equal(15m, choices.Steps.AskForFixedTip.Percentage);
            // Percentages(10, 15, 20) must land in the three choice slots in the order given.
            Assert.Equal(new decimal?[] { 10m, 15m, 20m }, new[] { choices.Steps.AskForPercentageChoiceTip.Percentage1,
                choices.Steps.AskForPercentageChoiceTip.Percentage2, choices.Steps.AskForPercentageChoiceTip.Percentage3 });
            Assert.Equal(30m, choices.Steps.AskForPercentageChoiceTip.Custom.MaxTipPercentage);
            // Fixed and percentage choice steps occupy different slots, so the step list counts
            // both and gives 2.
            Assert.Equal(2, choices.getSteps().Count);
        }

        [Fact]
        public void BatchDetailsSortSubmittedTransactionsByCode()
        {
            // Builds a submitted transaction carrying only an identifier and a status code, which
            // is enough to test the split into successful, failed and review lists.
            Func<string, TransactionStatusDetailsCode, SubmittedTransaction> submitted = (id, code) =>
                new SubmittedTransaction { Identifier = id, StatusDetails = new TransactionStatusDetails { Code = code } };
            var details = new SubmitTransactionsBatchProcessDetails(new List<SubmittedTransaction>
            {
                submitted("approved", TransactionStatusDetailsCode.APPROVED),
                submitted("pending", TransactionStatusDetailsCode.PENDING_WAITING_FOR_EXECUTION),
                submitted("declined", TransactionStatusDetailsCode.DECLINED_AMOUNT_EXCEEDS_LIMIT),
                submitted("review", TransactionStatusDetailsCode.ERROR_TRANSACTION_PENDING_MANUAL_REVIEW)
            });

            // The split goes by status code. APPROVED and PENDING_WAITING_FOR_EXECUTION both count
            // as successful, a DECLINED_ code counts as failed, and
            // ERROR_TRANSACTION_PENDING_MANUAL_REVIEW goes to the review list, each list keeping
            // input order.
            Assert.Equal(new[] { "approved", "pending" }, details.SuccessfulTransactions.ConvertAll(t => t.Identifier));
            Assert.Equal(new[] { "declined" }, details.FailedTransaction.ConvertAll(t => t.Identifier));
            Assert.Equal(new[] { "review" }, details.PendingManualReviewTransactions.ConvertAll(t => t.Identifier));
            // A null list is accepted and read back as an empty Transactions collection rather
            // than null.
            Assert.Empty(new SubmitTransactionsBatchProcessDetails(null).Transactions);
        }

        [Fact]
        public void CreatedTimeZoneIsReadFromItsOffsetString()
        {
            // The offset string becomes a TimeSpan, so "+01:30" gives 1 hour 30 minutes.
            var transaction = JsonConvert.DeserializeObject<Transaction>("{\"createdTimeZone\":\"+01:30\"}");
            Assert.Equal(new TimeSpan(1, 30, 0), transaction.CreatedTimeZone);
            // A negative offset negates both parts, so "-03:30" equals -3.5 hours, not -2.5 hours.
            Assert.Equal(new TimeSpan(-3, -30, 0), JsonConvert.DeserializeObject<Transaction>("{\"createdTimeZone\":\"-03:30\"}").CreatedTimeZone);
            // An absent field leaves CreatedTimeZone null rather than a zero offset.
            Assert.Null(JsonConvert.DeserializeObject<Transaction>("{}").CreatedTimeZone);
        }
    }
}
