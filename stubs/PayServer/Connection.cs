// Stand-in for the PayServer and the card terminals behind it: not the real server. One instance
// serves one client connection; replies copy the request's tag and referenceTag.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace PayServer
{
    class Connection : WebSocketBehavior
    {
        internal PayServer PayServer { get; set; }

        bool LoggedIn { get; set; }

        /// <summary>
        /// Transactions waiting for their signature, by the tag of their request.
        /// </summary>
        Dictionary<string, Terminal.Run> WaitingForSignature { get; } = new Dictionary<string, Terminal.Run>();

        /// <summary>
        /// Scans still open, by the tag of their request.
        /// </summary>
        Dictionary<string, JObject> OpenScans { get; } = new Dictionary<string, JObject>();

        protected override void OnMessage(MessageEventArgs e)
        {
            lock (PayServer)
            {
                JObject request = null;
                try
                {
                    request = JObject.Parse(e.Data);
                }
                catch (JsonException exception)
                {
                    Reply(null, "ERROR", null, "PAYSERVER_MESSAGE_VALIDATION", exception.Message);
                    return;
                }

                var type = (string)request["type"];
                Action<JObject> handler;
                if (type == null || !Handlers.TryGetValue(type, out handler))
                {
                    Reply(request, "ERROR", null, "PAYSERVER_MESSAGE_VALIDATION", "Unhandled message type " + type);
                    return;
                }
                if (!LoggedIn && type != "LOGIN_MERCHANT_REQUEST")
                {
                    // Refused before any processing, so the reply carries no body.
                    Reply(request, ResponseType(type), null, "POS_SERVER_AUTHENTICATION_FAILED", "Not logged in");
                    return;
                }
                handler(request);
            }
        }

        /// <summary>
        /// The request types this stand-in handles; any other type gets an ERROR reply.
        /// </summary>
        Dictionary<string, Action<JObject>> Handlers { get; }

        public Connection()
        {
            Handlers = new Dictionary<string, Action<JObject>>
            {
                ["LOGIN_MERCHANT_REQUEST"] = Login,
                ["GET_DEVICES_REQUEST"] = request => Reply(request, "GET_DEVICES_RESPONSE", new JObject { ["devices"] = PayServer.Settings.Devices }),
                ["EXECUTE_TRANSACTION_REQUEST"] = Execute,
                ["SUBMIT_SIGNATURE_REQUEST"] = SubmitSignature,
                ["ABORT_OPERATION_REQUEST"] = Abort,
                ["GET_TRANSACTION_REQUEST"] = GetTransaction,
                ["QUERY_TRANSACTIONS_REQUEST"] = QueryTransactions,
                ["AMEND_TRANSACTION_REQUEST"] = Amend,
                ["SYNCHRONIZE_CONFIGURATION_REQUEST"] = SynchronizeConfiguration,
                ["SUBMIT_TRANSACTIONS_BATCH_REQUEST"] = SubmitTransactionsBatch,
                ["DELETE_TRANSACTIONS_REQUEST"] = request =>
                {
                    PayServer.Stores["OFFLINE"].Clear();
                    Reply(request, "DELETE_TRANSACTIONS_RESPONSE", new JObject());
                },
                ["SCAN_BARCODE_REQUEST"] = ScanBarcode,
                ["DELETE_CONFIGURATION_REQUEST"] = request =>
                {
                    PayServer.OfflineConfiguration = null;
                    Reply(request, "DELETE_CONFIGURATION_RESPONSE", new JObject());
                }
            };
        }

        void Login(JObject request)
        {
            var login = (JObject)request["loginMerchantRequest"];
            string secret;
            LoggedIn = login != null && PayServer.Settings.Merchants.TryGetValue((string)login["merchantIdentifier"] ?? "", out secret)
                       && secret == (string)login["merchantSecret"];
            if (!LoggedIn)
            {
                Reply(request, "LOGIN_MERCHANT_RESPONSE", new JObject(), "POS_SERVER_AUTHENTICATION_FAILED", "Unknown merchant or wrong secret");
                return;
            }
            Reply(request, "LOGIN_MERCHANT_RESPONSE", new JObject { ["devices"] = PayServer.Settings.Devices });
        }

        void Execute(JObject request)
        {
            var execute = request["executeTransactionRequest"] as JObject;
            var parameters = execute?["transactionParameters"] as JObject;
            var sessionIdentifier = (string)execute?["sessionIdentifier"];
            if (parameters == null && sessionIdentifier == null)
            {
                Reply(request, "ERROR", null, "PAYSERVER_MESSAGE_VALIDATION", "Neither transactionParameters nor sessionIdentifier");
                return;
            }

            var mode = (string)execute["mode"] ?? "ONLINE";
            var account = execute["accountParameters"] as JObject;
            var resource = (string)request["resource"];
            if (!(account != null && resource == null) && PayServer.FindDevice(resource) == null)
            {
                Fail(request, "EXECUTE_TRANSACTION_RESPONSE", "POS_ACCESSORY_NOT_FOUND", "No device at " + resource);
                return;
            }
            if (mode == "OFFLINE" && PayServer.OfflineConfiguration != "ENABLED")
            {
                Fail(request, "EXECUTE_TRANSACTION_RESPONSE", "POS_SDK_CONFIGURATION_MISSING", "No offline configuration enables offline mode");
                return;
            }
            if (sessionIdentifier != null && (!PayServer.Settings.Sessions.TryGetValue(sessionIdentifier, out parameters)
                                              || !PayServer.UsedSessions.Add(sessionIdentifier)))
            {
                Fail(request, "EXECUTE_TRANSACTION_RESPONSE", "POS_TRANSACTION_SESSION_NOT_FOUND", "No open session " + sessionIdentifier);
                return;
            }

            var terminal = new Terminal(PayServer, mode);
            string error = null;
            var run = parameters["referencedTransactionIdentifier"] != null
                ? terminal.Reference(parameters, out error)
                : new Terminal.Run { Transaction = terminal.NewTransaction(parameters, account) };
            if (run == null)
            {
                Fail(request, "EXECUTE_TRANSACTION_RESPONSE", error, "Refused");
                return;
            }
            run.Request = request;
            if (run.Original != null && run.Transaction == run.Original)
            {
                // A capture or tip adjust only changes the stored original.
                Update(request, "EXECUTE_TRANSACTION_UPDATE", "PROCESSING", "PROCESSING", "Processing", run.Transaction, false);
                Reply(request, "EXECUTE_TRANSACTION_RESPONSE", Body("APPROVED", "APPROVED", "Approved", run.Transaction));
                return;
            }

            var tip = Terminal.Tip((decimal)run.Transaction["amount"], execute["processParameters"]?["steps"] as JObject);
            if (tip != null)
            {
                Update(request, "EXECUTE_TRANSACTION_UPDATE", "PREPARING", "PREPARING_TRANSACTION_ASKING_FOR_TIP", "Asking for tip", run.Transaction, true);
                run.Transaction["amount"] = (decimal)run.Transaction["amount"] + tip.Value;
                run.Transaction["details"]["includedTipAmount"] = (decimal)run.Transaction["details"]["includedTipAmount"] + tip.Value;
            }
            if (resource != null)
            {
                Update(request, "EXECUTE_TRANSACTION_UPDATE", "CONNECTING_TO_ACCESSORY", "CONNECTING_TO_ACCESSORY", "Connecting to the terminal", run.Transaction, true);
                Update(request, "EXECUTE_TRANSACTION_UPDATE", "WAITING_FOR_CARD_PRESENTATION", "PROCESSING_WAITING_FOR_CARD_PRESENTATION", "Present card", run.Transaction, true);
            }
            Update(request, "EXECUTE_TRANSACTION_UPDATE", "PROCESSING", "PROCESSING_WAITING_FOR_PROCESSOR_APPROVAL", "Processing", run.Transaction, resource != null);

            if (resource != null && (decimal)run.Transaction["amount"] >= PayServer.Settings.SignatureLimit)
            {
                WaitingForSignature[(string)request["tag"]] = run;
                Reply(request, "EXECUTE_TRANSACTION_ACTION", new JObject { ["type"] = "SIGNATURE" });
                return;
            }
            Complete(run, "EXECUTE_TRANSACTION_RESPONSE");
        }

        /// <summary>
        /// Finishes a run as its mode and amount decide and sends the final response.
        /// </summary>
        void Complete(Terminal.Run run, string responseType)
        {
            var terminal = new Terminal(PayServer, (string)run.Transaction["mode"]);
            var state = terminal.Finish(run);
            Reply(run.Request, responseType, Body(state, state, state, run.Transaction),
                state == "DECLINED" ? "POS_TRANSACTION_DECLINED" : null, state == "DECLINED" ? "Declined: amount exceeds limit" : null);
        }

        void SubmitSignature(JObject request)
        {
            Terminal.Run run;
            if (!WaitingForSignature.TryGetValue((string)request["referenceTag"] ?? "", out run))
            {
                Fail(request, "SUBMIT_SIGNATURE_RESPONSE", "POS_TRANSACTION_REFERENCE_NOT_FOUND", "No transaction waits for a signature");
                return;
            }

            var signature = (JObject)request["submitSignatureRequest"];
            if ((string)signature?["type"] == "DIGITAL")
            {
                if (!IsBase64((string)signature["data"]))
                {
                    Fail(request, "SUBMIT_SIGNATURE_RESPONSE", "POS_PARAMETER_INVALID", "A digital signature needs Base64 data");
                    return;
                }
                run.Transaction["paymentDetails"]["customerVerification"] = "SIGNATURE";
            }
            else
            {
                run.SignatureOnReceipt = true;
            }
            WaitingForSignature.Remove((string)request["referenceTag"]);
            Reply(request, "SUBMIT_SIGNATURE_RESPONSE", new JObject());
            Complete(run, "EXECUTE_TRANSACTION_RESPONSE");
        }

        static bool IsBase64(string data)
        {
            try
            {
                return !string.IsNullOrEmpty(data) && Convert.FromBase64String(data).Length > 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        void Abort(JObject request)
        {
            var target = (string)request["referenceTag"] ?? "";
            Terminal.Run run;
            JObject scan;
            if (OpenScans.TryGetValue(target, out scan))
            {
                OpenScans.Remove(target);
                Reply(request, "ABORT_OPERATION_RESPONSE", new JObject { ["abortStatus"] = "OK" });
                Reply(scan, "SCAN_BARCODE_RESPONSE", new JObject { ["state"] = "ABORTED", ["stateDetails"] = "ABORTED" });
                return;
            }
            if (!WaitingForSignature.TryGetValue(target, out run))
            {
                Reply(request, "ABORT_OPERATION_RESPONSE", new JObject { ["abortStatus"] = "NOTHING_TO_ABORT" });
                return;
            }
            WaitingForSignature.Remove(target);
            Reply(request, "ABORT_OPERATION_RESPONSE", new JObject { ["abortStatus"] = "OK" });
            new Terminal(PayServer, (string)run.Transaction["mode"]).Abort(run);
            Reply(run.Request, "EXECUTE_TRANSACTION_RESPONSE", Body("ABORTED", "ABORTED", "Aborted", run.Transaction), "POS_TRANSACTION_ABORTED", "Aborted by the merchant");
        }

        void GetTransaction(JObject request)
        {
            var get = (JObject)request["getTransactionRequest"];
            var transaction = new Terminal(PayServer, (string)get?["mode"]).Find((string)get?["transactionIdentifier"]);
            if (transaction == null)
            {
                Fail(request, "GET_TRANSACTION_RESPONSE", "POS_TRANSACTION_REFERENCE_NOT_FOUND", "No such transaction");
                return;
            }
            Reply(request, "GET_TRANSACTION_RESPONSE", new JObject { ["transaction"] = transaction.DeepClone() });
        }

        void QueryTransactions(JObject request)
        {
            var query = (JObject)request["queryTransactionsRequest"] ?? new JObject();
            var customIdentifier = (string)query["filterParameters"]?["customIdentifier"];
            var limit = (int?)query["limit"] ?? 0;
            var found = new Terminal(PayServer, (string)query["mode"]).Store
                .AsEnumerable().Reverse()
                .Where(transaction => customIdentifier == null || (string)transaction["customIdentifier"] == customIdentifier)
                .Skip((int?)query["offset"] ?? 0)
                .Take(limit > 0 ? limit : int.MaxValue)
                .Select(transaction => (JObject)transaction.DeepClone())
                .ToList();
            if (!((bool?)query["includeReceipts"] ?? false))
            {
                found.ForEach(transaction => { transaction.Remove("merchantReceipt"); transaction.Remove("customerReceipt"); });
            }
            Reply(request, "QUERY_TRANSACTIONS_RESPONSE", new JObject { ["transactions"] = new JArray(found) });
        }

        void Amend(JObject request)
        {
            var amend = (JObject)request["amendTransactionRequest"];
            var terminal = new Terminal(PayServer, (string)amend?["mode"]);
            string error = "POS_TRANSACTION_REFERENCE_NOT_FOUND";
            var run = amend?["transactionParameters"] is JObject parameters ? terminal.Reference(parameters, out error) : null;
            if (run == null)
            {
                Fail(request, "AMEND_TRANSACTION_RESPONSE", error, "Refused");
                return;
            }
            run.Request = request;
            Update(request, "AMEND_TRANSACTION_UPDATE", "PROCESSING", "PROCESSING", "Processing", run.Transaction, false);
            if (run.Transaction != run.Original)
            {
                Complete(run, "AMEND_TRANSACTION_RESPONSE");
                return;
            }
            Reply(request, "AMEND_TRANSACTION_RESPONSE", Body("APPROVED", "APPROVED", "Approved", run.Transaction));
        }

        /// <summary>
        /// The terminal's scanner sees the settings' barcodes in order, one queue for the server: a
        /// SINGLE scan ends with the next one, a CONTINUOUS scan reports each and stays open. With
        /// no barcode left, the scan waits.
        /// </summary>
        void ScanBarcode(JObject request)
        {
            if (PayServer.FindDevice((string)request["resource"]) == null)
            {
                Reply(request, "SCAN_BARCODE_RESPONSE", new JObject { ["state"] = "FAILED", ["stateDetails"] = "FAILED" },
                    "POS_ACCESSORY_NOT_FOUND", "No device at " + request["resource"]);
                return;
            }
            Reply(request, "SCAN_BARCODE_UPDATE", new JObject { ["state"] = "WAITING_FOR_SCAN", ["stateDetails"] = "WAITING_FOR_SCAN" });
            var single = (string)request["scanBarcodeRequest"]?["startScanParameters"]?["scanMode"] != "CONTINUOUS";
            while (PayServer.Barcodes.Count > 0)
            {
                var barcode = new JObject { ["barcode"] = PayServer.Barcodes.Dequeue() };
                if (single)
                {
                    Reply(request, "SCAN_BARCODE_RESPONSE", new JObject { ["state"] = "COMPLETED", ["stateDetails"] = "COMPLETED", ["barcodeDetails"] = barcode });
                    return;
                }
                Reply(request, "SCAN_BARCODE_UPDATE", new JObject { ["state"] = "WAITING_FOR_SCAN", ["stateDetails"] = "WAITING_FOR_SCAN", ["barcodeDetails"] = barcode });
            }
            OpenScans[(string)request["tag"]] = request;
        }

        void SynchronizeConfiguration(JObject request)
        {
            PayServer.OfflineConfiguration = PayServer.Settings.OfflineMode;
            Reply(request, "SYNCHRONIZE_CONFIGURATION_RESPONSE",
                new JObject { ["configurationDetails"] = new JObject { ["offlineMode"] = PayServer.OfflineConfiguration } });
        }

        /// <summary>
        /// Submits every offline transaction: each is approved or declined by declineLimit and
        /// moves to the online store.
        /// </summary>
        void SubmitTransactionsBatch(JObject request)
        {
            var online = new Terminal(PayServer, "ONLINE");
            var submitted = new JArray();
            foreach (var transaction in PayServer.Stores["OFFLINE"])
            {
                var status = online.Approval(transaction);
                Terminal.Settle(transaction, status, status == "DECLINED" ? "DECLINED_AMOUNT_EXCEEDS_LIMIT" : "APPROVED");
                online.Store.Add(transaction);
                submitted.Add(new JObject
                {
                    ["identifier"] = transaction["identifier"],
                    ["statusDetails"] = transaction["statusDetails"],
                    ["refundDetails"] = transaction["refundDetails"]
                });
            }
            PayServer.Stores["OFFLINE"].Clear();
            var declined = submitted.Any(transaction => (string)transaction["statusDetails"]["code"] != "APPROVED");
            Reply(request, "SUBMIT_TRANSACTIONS_BATCH_RESPONSE", new JObject { ["transactions"] = submitted },
                declined ? "POS_TRANSACTION_DECLINED" : null, declined ? "Some transactions were declined" : null);
        }

        static JObject Body(string state, string stateDetails, string information, JObject transaction)
        {
            return new JObject
            {
                ["state"] = state,
                ["stateDetails"] = stateDetails,
                ["information"] = new JArray(information),
                ["transaction"] = transaction.DeepClone()
            };
        }

        void Update(JObject request, string type, string state, string stateDetails, string information, JObject transaction, bool abortable)
        {
            var body = Body(state, stateDetails, information, transaction);
            body["abortable"] = abortable;
            Reply(request, type, body);
        }

        void Fail(JObject request, string type, string errorType, string message)
        {
            Reply(request, type, new JObject(), errorType, message);
        }

        static string ResponseType(string requestType)
        {
            return requestType.Substring(0, requestType.Length - "REQUEST".Length) + "RESPONSE";
        }

        /// <summary>
        /// Sends one message; its body goes under the camelCase name of its type, as in
        /// MasterResponseMessage (EXECUTE_TRANSACTION_UPDATE: executeTransactionUpdate).
        /// </summary>
        void Reply(JObject request, string type, JObject body, string errorType = null, string message = null)
        {
            var reply = new JObject
            {
                ["version"] = "1.3",
                ["type"] = type,
                ["status"] = errorType == null ? "OK" : "ERROR",
                ["tag"] = request?["tag"]?.DeepClone(),
                ["referenceTag"] = request?["referenceTag"]?.DeepClone(),
                ["resource"] = request?["resource"]?.DeepClone()
            };
            if (errorType != null)
            {
                reply["error"] = new JObject { ["type"] = errorType, ["message"] = message };
            }
            if (body != null)
            {
                var words = type.ToLowerInvariant().Split('_');
                reply[words[0] + string.Concat(words.Skip(1).Select(word => char.ToUpperInvariant(word[0]) + word.Substring(1)))] = body;
            }
            Send(reply.ToString(Formatting.None));
        }
    }
}
