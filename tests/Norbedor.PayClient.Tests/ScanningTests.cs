/*
 * Tests barcode scanning through PosClient.ScanBarcode against the in-process server that StandIn
 * starts with two seeded barcodes. Each test logs a client in and starts a scan in one mode.
 * Completion callbacks are turned into TaskCompletionSource results, and StandIn.Wait blocks on
 * them for up to 15 s. The single-mode test expects the first seeded barcode and a COMPLETED
 * state, and also expects a refused login to fail a scan. The continuous-mode test collects both
 * barcodes from update callbacks, aborts, and expects an ABORTED state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Scanner;
using Xunit;
using static Norbedor.PayClient.Tests.StandIn;

namespace Norbedor.PayClient.Tests
{
    /// <summary>
    /// Barcode scanning through PosClient.ScanBarcode against stubs/PayServer.
    /// </summary>
    public class ScanningTests
    {
        [Fact]
        public void SingleScanReturnsTheFirstBarcode()
        {
            // Disposing StandIn stops the server even when an assertion throws inside the block.
            using (var standIn = new StandIn())
            {
                Device device;
                // LoggedIn has already asserted a successful login and returns the first device
                // from the login reply.
                var client = standIn.LoggedIn(out device);
                // The callback may run on another thread, so the result is handed over through the
                // task. TrySetResult also ignores any second call instead of throwing.
                var scanned = new TaskCompletionSource<Tuple<BarcodeDetails, BarcodeScanProcessDetails, Error>>();

                // Single mode ignores updates, so only the completion callback matters here.
                client.ScanBarcode(device, new StartScanParameters.Builder().ScanMode(ScanMode.SINGLE).Build(), (barcode, details) => { },
                    (barcode, details, error) => scanned.TrySetResult(Tuple.Create(barcode, details, error)));

                var result = Wait(scanned);
                Assert.Null(result.Item3);
                // This is the first entry of Settings.Barcodes in StandIn.
                Assert.Equal("4006381333931", result.Item1.Barcode);
                Assert.Equal(BarcodeScanState.COMPLETED, result.Item2.State);

                // A second client on the same server reuses the device from the first login. Its
                // own login result is not checked; the scan error is what is asserted.
                var refused = standIn.Client();
                Login(refused, "wrong");
                var unscanned = new TaskCompletionSource<Error>();
                refused.ScanBarcode(device, new StartScanParameters.Builder().ScanMode(ScanMode.SINGLE).Build(), (barcode, details) => { },
                    (barcode, details, error) => unscanned.TrySetResult(error));
                Assert.Equal(ErrorType.POS_SERVER_AUTHENTICATION_FAILED, Wait(unscanned).Type);
            }
        }

        [Fact]
        public void ContinuousScanReportsEachBarcodeUntilAborted()
        {
            using (var standIn = new StandIn())
            {
                Device device;
                var client = standIn.LoggedIn(out device);
                var barcodes = new List<string>();
                // Completed from the update callback once two barcodes have been collected.
                var bothSeen = new TaskCompletionSource<bool>();
                var scanned = new TaskCompletionSource<Tuple<BarcodeScanProcessDetails, Error>>();
                var aborted = new TaskCompletionSource<AbortStatus>();

                var process = client.ScanBarcode(device, new StartScanParameters.Builder().ScanMode(ScanMode.CONTINUOUS).Build(),
                    (barcode, details) =>
                    {
                        // Some updates may carry no barcode, and those are skipped.
                        if (barcode != null)
                        {
                            barcodes.Add(barcode.Barcode);
                        }
                        // The check runs on every update, so later updates only repeat a no-op
                        // TrySetResult.
                        if (barcodes.Count == 2)
                        {
                            bothSeen.TrySetResult(true);
                        }
                    },
                    (barcode, details, error) => scanned.TrySetResult(Tuple.Create(details, error)));
                Wait(bothSeen);
                // Reading two barcodes does not end a continuous scan, and the completion callback
                // has not fired yet.
                Assert.False(scanned.Task.IsCompleted);
                process.Abort((status, error) => aborted.TrySetResult(status));

                Assert.Equal(AbortStatus.OK, Wait(aborted));
                // After an abort, the completion callback reports ABORTED rather than COMPLETED.
                Assert.Equal(BarcodeScanState.ABORTED, Wait(scanned).Item1.State);
                // The exact match also requires seed order and no extra barcodes.
                Assert.Equal(new[] { "4006381333931", "9780201379624" }, barcodes);
            }
        }
    }
}
