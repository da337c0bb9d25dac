using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WeighbridgeModule.Model;
using Xunit;

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// The server stand-in with its seed data, on a free port of this machine, which the installation settings point at.
    /// </summary>
    public sealed class WastedgeServer : IDisposable
    {
        private readonly Process _process;
        /// <summary>
        /// A new GUID per instance gives each server its own data file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "WeighbridgeModuleTests", "server-" + Guid.NewGuid().ToString("N"));

        public WastedgeServer()
        {
            // Port 0 lets the OS choose a free port. The listener is stopped at once so the server
            // can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string bin = AppDomain.CurrentDomain.BaseDirectory;
            var ready = new ManualResetEventSlim();
            _process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\" \"{3}\"",
                    Path.Combine(bin, "WastedgeServer.exe"), port, Path.Combine(bin, "seed.json"), Path.Combine(_folder, "data.json")))
                {
                    // Output can only be redirected when the shell is not used.
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                },
            };
            // Data is null when the stream closes, so that is checked before StartsWith.
            _process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("Listening")) ready.Set(); };
            Directory.CreateDirectory(_folder);
            _process.Start();
            // OutputDataReceived fires only after this call, which must come after Start.
            _process.BeginOutputReadLine();
            Assert.True(ready.Wait(TimeSpan.FromSeconds(30)), "The server stand-in did not start.");

            Url = string.Format("http://127.0.0.1:{0}/", port);
        }

        public string Url { get; private set; }

        public void Dispose()
        {
            // Waiting for exit ensures the process has ended before its folder is deleted.
            _process.Kill();
            _process.WaitForExit();
            Directory.Delete(_folder, true);
        }

        internal static void WaitForDownloads(Session session)
        {
            WaitFor(() => session.DownloadManager.Downloaders.All(e => e.Status != "Waiting" && !e.IsDownloading));
        }

        /// <summary>
        /// Lets the started session finish its uploads and downloads, then holds its uploads back.
        /// </summary>
        internal static void Settle(Session session)
        {
            WaitFor(() => !session.UploadInProgress);
            WaitForDownloads(session);
            // int.MaxValue / 1000 is 2147483.
            session.StartUploadModifiedTickets(int.MaxValue / 1000);
        }

        /// <summary>
        /// Waits until the condition holds, for at most 30 seconds.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var timeout = Stopwatch.StartNew();
            while (!condition())
            {
                // The time is checked only after a failed poll, so a condition that already holds
                // returns at once.
                Assert.True(timeout.Elapsed < TimeSpan.FromSeconds(30), "Timed out.");
                Thread.Sleep(100);
            }
        }
    }
}
