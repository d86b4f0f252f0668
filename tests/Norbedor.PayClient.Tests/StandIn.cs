/*
 * Runs the PayServer in-process on a loopback port, set up with one merchant, one MOCK device,
 * limits, two charge sessions and two barcodes, and stops it on Dispose. Other helpers create
 * PosClient instances for that port, log them in, and turn callback APIs into blocking calls: each
 * callback completes a TaskCompletionSource, and Wait fails the test after 15 s. Run drives a
 * transaction process and gathers its status updates and final result into an Outcome.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Transactions;
using PayServer;
using Xunit;
using StandInServer = PayServer.PayServer;

namespace Norbedor.PayClient.Tests
{
    /// <summary>
    /// Starts stubs/PayServer in-process on a free loopback port, with settings made here.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Set by FreePort before the server is built, then shared by the server settings and
        /// Client.
        /// </summary>
        internal int Port { get; }

        StandInServer Server { get; }

        internal StandIn()
        {
            Port = FreePort();
            // LoggedIn uses the merchant's configured secret. With a single device entry, index 0
            // of the login reply is that device.
            Server = new StandInServer(new Settings
            {
                Port = Port,
                Merchants = { ["merchant-1"] = "secret-1" },
                Devices = JArray.Parse("[{\"resource\": \"mock/terminal-1\", \"name\": \"Counter 1\", \"identifier\": \"T-0001\", \"type\": \"MOCK\", \"comlink\": \"MOCK\"}]"),
                SignatureLimit = 25m,
                DeclineLimit = 10000m,
                OfflineMode = "ENABLED",
                Sessions =
                {
                    ["session-1"] = JObject.Parse("{\"type\": \"CHARGE\", \"amount\": 42.00, \"currency\": \"EUR\", \"subject\": \"Table 7\"}"),
                    ["session-2"] = JObject.Parse("{\"type\": \"CHARGE\", \"amount\": 9.00, \"currency\": \"EUR\", \"subject\": \"Table 8\"}")
                },
                Barcodes = { "4006381333931", "9780201379624" }
            });
            // The server starts in the constructor, so it is listening before any test connects.
            Server.Start();
        }

        internal static int FreePort()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped right away so the
            // server can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal PosClient Client()
        {
            // Each call returns a new client that has not yet connected or logged in.
            return new PosClient("127.0.0.1", Port);
        }

        internal static Tuple<List<Device>, Error> Login(PosClient client, string secret)
        {
            var login = new TaskCompletionSource<Tuple<List<Device>, Error>>();
            client.ConnectAndLogin("merchant-1", secret, Environment.TEST, (devices, error) => login.TrySetResult(Tuple.Create(devices, error)));
            // Returns the error instead of asserting, so callers can test a refused login.
            return Wait(login);
        }

        internal PosClient LoggedIn(out Device device)
        {
            var client = Client();
            var login = Login(client, "secret-1");
            Assert.Null(login.Item2);
            // Throws if the device list is empty.
            device = login.Item1[0];
            return client;
        }

        internal static T Wait<T>(TaskCompletionSource<T> source)
        {
            // Task.Wait returns false on timeout, which fails the assertion with this message.
            Assert.True(source.Task.Wait(TimeSpan.FromSeconds(15)), "no callback within 15 s");
            return source.Task.Result;
        }

        /// <summary>
        /// Starts a transaction job and waits for its completion; onAction gets the running process
        /// when the terminal asks for an action.
        /// </summary>
        internal static Outcome Run(Func<TransactionStatusUpdated, TransactionActionRequired, TransactionCompleted, IProcess> start,
            Action<IInteractiveProcess> onAction = null)
        {
            var outcome = new Outcome();
            var done = new TaskCompletionSource<Outcome>();
            // An action request may arrive before start returns, while process is still null. The
            // action callback therefore blocks until started is set after the assignment.
            var started = new ManualResetEventSlim();
            IProcess process = null;
            process = start(
                (transaction, details, abortable) => { lock (outcome.Updates) outcome.Updates.Add(details.TransactionStateDetails); },
                action =>
                {
                    started.Wait();
                    // The null-conditional skips the cast when no onAction is given. Otherwise
                    // process must implement IInteractiveProcess.
                    onAction?.Invoke((IInteractiveProcess)process);
                },
                (transaction, details, error) =>
                {
                    // All fields are written before TrySetResult, so the Outcome is complete when
                    // Wait returns.
                    outcome.Transaction = transaction;
                    outcome.Details = details;
                    outcome.Error = error;
                    done.TrySetResult(outcome);
                });
            // Releases any action callback waiting at started.Wait.
            started.Set();
            return Wait(done);
        }

        internal static Outcome Start(PosClient client, Device device, TransactionParameters parameters, Action<IInteractiveProcess> onAction = null)
        {
            return Run((status, action, completed) => client.GetTransactionModule().StartTransaction(device, parameters, null, status, action, completed), onAction);
        }

        internal static Outcome Amend(PosClient client, TransactionParameters parameters)
        {
            // AmendTransaction takes no action callback, so the action delegate and onAction go
            // unused.
            return Run((status, action, completed) => client.GetTransactionModule().AmendTransaction(parameters, status, completed));
        }

        internal static Tuple<Transaction, Error> Get(PosClient client, string identifier)
        {
            var got = new TaskCompletionSource<Tuple<Transaction, Error>>();
            client.GetTransactionModule().GetTransaction(identifier, (transaction, error) => got.TrySetResult(Tuple.Create(transaction, error)));
            return Wait(got);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    /// <summary>
    /// Holds the final transaction, details and error from Run. Updates lists the state details of
    /// each status update in arrival order.
    /// </summary>
    sealed class Outcome
    {
        public Transaction Transaction;
        public TransactionProcessDetails Details;
        public Error Error;
        public List<TransactionStateDetails> Updates = new List<TransactionStateDetails>();
    }
}
