/*
 * Runs the client's callback-based calls one after another from Main: each callback stores its
 * results in locals and sets a ManualResetEventSlim, and Main waits on that event, resetting it
 * before the next call. A second event stops the signature-action callback from using the process
 * handle before StartTransaction has returned it. The exit code is 2 for a wrong argument count, 1
 * when login or the transaction reports an error, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Norbedor.PayClient;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Transactions;

namespace Checkout
{
    /// <summary>
    /// Connects and logs in, prints the devices, charges an amount on the first device (answering a
    /// signature request with a signature on the receipt), prints the result and the merchant
    /// receipt, then disconnects.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // The six arguments have a fixed order; any other count exits with 2 before a
            // connection is made.
            if (args.Length != 6)
            {
                Console.Error.WriteLine("usage: Checkout.exe HOST PORT MERCHANT SECRET AMOUNT CURRENCY");
                return 2;
            }
            var client = new PosClient(args[0], int.Parse(args[1]));
            var done = new ManualResetEventSlim();
            List<Device> devices = null;
            Error error = null;

            client.ConnectAndLogin(args[2], args[3], Norbedor.PayClient.Environment.TEST, (foundDevices, loginError) =>
            {
                devices = foundDevices;
                error = loginError;
                done.Set();
            });
            done.Wait();
            if (error != null)
            {
                Console.WriteLine("Error: {0}: {1}", error.Type, error.Message);
                return 1;
            }
            foreach (var device in devices)
            {
                Console.WriteLine("Device: {0} ({1}, {2})", device.Name, device.Identifier, device.Resource);
            }

            // The invariant culture makes "12.50" mean twelve and a half on any machine; the
            // currency must name a Currency member exactly, or Enum.Parse throws.
            var parameters = new TransactionParameters.Builder()
                .Charge(decimal.Parse(args[4], CultureInfo.InvariantCulture), (Currency)Enum.Parse(typeof(Currency), args[5]))
                .Subject("Checkout")
                .Build();
            Transaction transaction = null;
            IInteractiveProcess process = null;
            var started = new ManualResetEventSlim();
            // The login callback left done set, so without this reset the next Wait would return
            // at once.
            done.Reset();
            process = client.GetTransactionModule().StartTransaction(devices[0], parameters, null,
                (update, details, abortable) => Console.WriteLine("Status: {0} ({1})", details.TransactionStateDetails, string.Join(" ", details.Information)),
                action =>
                {
                    Console.WriteLine("Action required: {0}, the shopper signs the receipt", action);
                    // This callback can run before StartTransaction returns and process is
                    // assigned; started is set only after that assignment.
                    started.Wait();
                    process.SubmitSignatureOnReceipt(signatureError =>
                    {
                        if (signatureError != null)
                        {
                            Console.WriteLine("Signature error: {0}: {1}", signatureError.Type, signatureError.Message);
                        }
                    });
                },
                (result, details, transactionError) =>
                {
                    transaction = result;
                    error = transactionError;
                    done.Set();
                });
            started.Set();
            done.Wait();

            // The error and the transaction are checked separately, so a completion that carries
            // both prints both.
            if (error != null)
            {
                Console.WriteLine("Error: {0}: {1}", error.Type, error.Message);
            }
            if (transaction != null)
            {
                Console.WriteLine("Transaction {0}: {1} {2} {3}", transaction.Identifier, transaction.Status,
                    transaction.Amount.ToString("0.00", CultureInfo.InvariantCulture), transaction.Currency);
                foreach (var line in transaction.MerchantReceipt.Data.Values)
                {
                    Console.WriteLine("  {0}: {1}", line.Label, line.Value);
                }
            }

            done.Reset();
            client.Disconnect(disconnectError => done.Set());
            done.Wait();
            // The disconnect callback never writes error, so the exit code reflects only the login
            // or transaction result.
            return error == null ? 0 : 1;
        }
    }
}
