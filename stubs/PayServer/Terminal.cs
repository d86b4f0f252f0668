// Stand-in for the PayServer and the card terminals behind it: not the real server. Builds, settles
// and stores transactions in the store of one mode (ONLINE or OFFLINE); the terminal's card is a
// mock card, and approval follows the settings' declineLimit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PayServer
{
    class Terminal
    {
        /// <summary>
        /// One transaction on its way through the terminal; Original is the stored transaction a
        /// capture, tip adjust or refund refers to.
        /// </summary>
        internal class Run
        {
            public JObject Request;
            public JObject Transaction;
            public JObject Original;
            public bool SignatureOnReceipt;
        }

        PayServer PayServer { get; }

        string Mode { get; }

        internal Terminal(PayServer payServer, string mode)
        {
            PayServer = payServer;
            Mode = mode == "OFFLINE" ? "OFFLINE" : "ONLINE";
        }

        internal List<JObject> Store => PayServer.Stores[Mode];

        internal JObject Find(string identifier)
        {
            return Store.FirstOrDefault(transaction => (string)transaction["identifier"] == identifier);
        }

        internal JObject NewTransaction(JObject parameters, JObject account)
        {
            var now = DateTimeOffset.Now;
            var transaction = new JObject
            {
                ["identifier"] = Guid.NewGuid().ToString("N"),
                ["type"] = parameters["type"],
                ["amount"] = (decimal?)parameters["amount"] ?? 0m,
                ["currency"] = parameters["currency"],
                ["subject"] = parameters["subject"],
                ["customIdentifier"] = parameters["customIdentifier"],
                ["statementDescriptor"] = parameters["statementDescriptor"],
                ["mode"] = Mode,
                ["status"] = "PENDING",
                ["createdTimestamp"] = now.ToUnixTimeMilliseconds(),
                ["createdTimeZone"] = (now.Offset < TimeSpan.Zero ? "-" : "+") + now.Offset.ToString("hh\\:mm"),
                ["captured"] = (bool?)parameters["autoCapture"] ?? false,
                ["details"] = new JObject
                {
                    ["applicationFee"] = (decimal?)parameters["applicationFee"] ?? 0m,
                    ["includedTipAmount"] = (decimal?)parameters["includedTipAmount"] ?? 0m,
                    ["metadata"] = parameters["metadata"],
                    ["tipAdjustStatus"] = (bool?)parameters["tipAdjustable"] == true ? "ADJUSTABLE" : "NOT_ADJUSTABLE"
                }
            };
            if (account != null)
            {
                var identifier = (string)account["shopperAccountIdentifier"] ?? "";
                transaction["paymentDetails"] = new JObject
                {
                    ["scheme"] = account["scheme"],
                    ["source"] = account["source"],
                    ["customerVerification"] = "NONE",
                    ["maskedAccountNumber"] = new string('*', Math.Max(0, identifier.Length - 4)) + identifier.Substring(Math.Max(0, identifier.Length - 4))
                };
                return transaction;
            }
            transaction["paymentDetails"] = new JObject
            {
                ["scheme"] = "VISA",
                ["source"] = "ICC",
                ["customerVerification"] = "NONE",
                ["maskedAccountNumber"] = "************0119"
            };
            transaction["cardDetails"] = new JObject
            {
                ["cardHolderName"] = "MOCK CARDHOLDER",
                ["expiryMonth"] = 12,
                ["expiryYear"] = now.Year + 3,
                ["maskedCardNumber"] = "************0119",
                ["scheme"] = "VISA",
                ["countryCodeNumeric"] = "276"
            };
            return transaction;
        }

        /// <summary>
        /// The tip the shopper gives at the tipping step, or null without one.
        /// </summary>
        internal static decimal? Tip(decimal amount, JObject steps)
        {
            if (steps?["askForTip"] is JObject tip)
            {
                return (decimal?)tip["suggestedAmount"] ?? 0m;
            }
            if (steps?["askForTotalAmount"] is JObject total)
            {
                return ((decimal?)total["suggestedAmount"] ?? amount) - amount;
            }
            if (steps?["askForFixedTip"] is JObject fixedTip)
            {
                return amount * ((decimal?)fixedTip["percentage"] ?? 0m) / 100;
            }
            if (steps?["askForPercentageChoiceTip"] is JObject choice)
            {
                return amount * ((decimal?)choice["percentage1"] ?? 0m) / 100;
            }
            return null;
        }

        /// <summary>
        /// A capture or tip adjust changes the referenced transaction at once; a refund gives a new
        /// run that still has to finish. Null, with the error type, when it is refused.
        /// </summary>
        internal Run Reference(JObject parameters, out string error)
        {
            var original = Find((string)parameters["referencedTransactionIdentifier"]);
            error = original == null ? "POS_TRANSACTION_REFERENCE_NOT_FOUND" : "POS_TRANSACTION_INVALID";
            if (original == null)
            {
                return null;
            }
            switch ((string)parameters["type"])
            {
                case "CAPTURE":
                    original["captured"] = true;
                    return new Run { Transaction = original, Original = original };
                case "TIP_ADJUST":
                    if ((string)original["details"]["tipAdjustStatus"] == "NOT_ADJUSTABLE")
                    {
                        return null;
                    }
                    original["details"]["includedTipAmount"] = parameters["amount"];
                    original["details"]["tipAdjustStatus"] = "ADJUSTED";
                    return new Run { Transaction = original, Original = original };
                case "REFUND":
                    var amount = (decimal?)parameters["amount"] ?? Left(original);
                    if (amount <= 0m || amount > Left(original))
                    {
                        return null;
                    }
                    var refund = (JObject)parameters.DeepClone();
                    refund["amount"] = amount;
                    refund["currency"] = original["currency"];
                    var run = new Run { Transaction = NewTransaction(refund, null), Original = original };
                    run.Transaction["referencedTransactionIdentifier"] = original["identifier"];
                    return run;
                default:
                    return null;
            }
        }

        static decimal Left(JObject original)
        {
            var refunds = original["refundDetails"]?["refundTransactions"]?.Sum(refund => (decimal)refund["amount"]) ?? 0m;
            return (decimal)original["amount"] - refunds;
        }

        /// <summary>
        /// Settles and stores a run, links a refund to its original, and returns the final state:
        /// ACCEPTED offline, else DECLINED over declineLimit and APPROVED below.
        /// </summary>
        internal string Finish(Run run)
        {
            var status = Mode == "OFFLINE" ? "ACCEPTED" : Approval(run.Transaction);
            Settle(run.Transaction, status, status == "ACCEPTED" ? "ACCEPTED_WAITING_FOR_SUBMISSION" : status == "DECLINED" ? "DECLINED_AMOUNT_EXCEEDS_LIMIT" : "APPROVED");
            if (run.SignatureOnReceipt)
            {
                run.Transaction["merchantReceipt"]["signatureLineRequired"] = true;
                run.Transaction["customerReceipt"]["signatureLineRequired"] = true;
            }
            Store.Add(run.Transaction);
            if (run.Original != null && status != "DECLINED")
            {
                Link(run.Original, run.Transaction);
            }
            return status;
        }

        internal string Approval(JObject transaction)
        {
            return (decimal)transaction["amount"] > PayServer.Settings.DeclineLimit ? "DECLINED" : "APPROVED";
        }

        internal void Abort(Run run)
        {
            Settle(run.Transaction, "ABORTED", "ABORTED_MERCHANT_ABORTED");
            Store.Add(run.Transaction);
        }

        internal static void Settle(JObject transaction, string status, string code)
        {
            transaction["status"] = status;
            transaction["statusDetails"] = new JObject { ["code"] = code, ["description"] = status };
            var signatureLine = (bool?)transaction["merchantReceipt"]?["signatureLineRequired"] ?? false;
            transaction["merchantReceipt"] = Receipt(transaction, "MERCHANT", signatureLine);
            transaction["customerReceipt"] = Receipt(transaction, "CUSTOMER", signatureLine);
        }

        static JObject Receipt(JObject transaction, string kind, bool signatureLine)
        {
            var created = DateTimeOffset.FromUnixTimeMilliseconds((long)transaction["createdTimestamp"]).ToLocalTime();
            var lines = new[]
            {
                new[] { "RECEIPT_TYPE", "Receipt", kind },
                new[] { "TRANSACTION_TYPE", "Transaction", (string)transaction["type"] },
                new[] { "SUBJECT", "Subject", (string)transaction["subject"] },
                new[] { "IDENTIFIER", "Transaction ID", (string)transaction["identifier"] },
                new[] { "AMOUNT_AND_CURRENCY", "Amount", ((decimal)transaction["amount"]).ToString("0.00", CultureInfo.InvariantCulture) + " " + transaction["currency"] },
                new[] { "DATE", "Date", created.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) },
                new[] { "TIME", "Time", created.ToString("HH:mm:ss", CultureInfo.InvariantCulture) },
                new[] { "STATUS_TEXT", "Status", (string)transaction["status"] }
            };
            var data = new JObject();
            foreach (var line in lines)
            {
                data[line[0]] = new JObject { ["label"] = line[1], ["value"] = line[2], ["key"] = line[0] };
            }
            return new JObject { ["data"] = data, ["signatureLineRequired"] = signatureLine, ["tipLineRequired"] = false };
        }

        static void Link(JObject original, JObject refund)
        {
            var details = original["refundDetails"] as JObject;
            if (details == null)
            {
                details = new JObject { ["refundTransactions"] = new JArray() };
                original["refundDetails"] = details;
            }
            ((JArray)details["refundTransactions"]).Add(new JObject
            {
                ["identifier"] = refund["identifier"],
                ["createdTimestamp"] = refund["createdTimestamp"],
                ["amount"] = refund["amount"],
                ["currency"] = refund["currency"],
                ["type"] = refund["type"],
                ["status"] = refund["status"],
                ["statusDetails"] = refund["statusDetails"]
            });
            details["status"] = Left(original) == 0m ? "REFUNDED" : "REFUNDABLE_PARTIAL_AND_FULL";
        }
    }
}
