/*
 * Starts the hub executable under mono as a child process on a free port, in a new temporary
 * folder, and blocks until it prints a line beginning with "listening". Its standard output is
 * read asynchronously into Log, so Lines can copy it while the process runs. Dispose kills the
 * process if it is still running and waits up to five seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Garvevia.Tests
{
    /// <summary>
    /// The hub stand-in (stubs/Hub) started on a free loopback port, in a working folder of its
    /// own; Log holds the lines it prints.
    /// </summary>
    public sealed class HubProcess : IDisposable
    {
        public readonly int Port;
        public readonly string Folder;
        public readonly List<string> Log = new List<string>();
        private readonly Process process;

        public HubProcess(string number = "77700001", string options = "")
        {
            Port = HubJobsTests.FreePort();
            Folder = Path.Combine(Path.GetTempPath(), "hub-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hub.exe");
            // The arguments are the executable path, the port, the number and the options, in that
            // order.
            process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {Port} {number} {options}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Folder
            });
            var ready = new ManualResetEvent(false);
            process.OutputDataReceived += (s, e) =>
            {
                // A null line marks the end of the output stream.
                if (e.Data == null) return;
                lock (Log) Log.Add(e.Data);
                if (e.Data.StartsWith("listening")) ready.Set();
            };
            process.BeginOutputReadLine();
            // The constructor throws if the ready line has not come within 20 seconds.
            if (!ready.WaitOne(20000))
                throw new Exception("hub stand-in did not start");
        }

        /// <summary>Stops the stand-in (SIGSTOP): its link stays open, and nothing is answered.</summary>
        public void Pause() => Process.Start("kill", "-STOP " + process.Id).WaitForExit();

        public string Lines()
        {
            // The lock is needed because the output handler appends to Log on another thread.
            lock (Log) return string.Join("\n", Log);
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit(5000);
        }
    }
}
