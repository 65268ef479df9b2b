/*
 * Starts a python3 script and its argument from the first stubs directory found by walking up from
 * the base directory. It reads the device path from the script's first stdout line. Stderr lines
 * are collected under a lock as they arrive, and Dispose kills the process and waits for it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Zenrodex.Tests
{
    /// <summary>
    /// Runs one of the device stand-ins of stubs/: Path is the device it prints on its first line,
    /// Received the frames it printed since, in hex.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        private readonly Process process;
        private readonly List<string> received = new List<string>();
        public readonly string Path;

        public StandIn(string script, string argument)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // The loop climbs one parent at a time until stubs holds the script.
            while (!File.Exists(System.IO.Path.Combine(root, "stubs", script)))
                root = Directory.GetParent(root).FullName;
            // The script path is quoted so that spaces survive; the argument is appended as it is.
            process = Process.Start(new ProcessStartInfo("python3", "\"" + System.IO.Path.Combine(root, "stubs", script) + "\" " + argument)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // The handler runs on another thread, hence the lock. Null data marks the end of the
            // stream and is skipped.
            process.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (received) received.Add(e.Data); };
            process.BeginErrorReadLine();
            // The constructor blocks until the script prints its first line, so Path is ready
            // before any device is opened.
            Path = process.StandardOutput.ReadLine();
        }

        public string[] Received
        {
            get
            {
                // The wait gives the asynchronous stderr reader time to deliver lines for frames
                // just sent; without it the last frames could be missing.
                Thread.Sleep(100);
                lock (received) return received.ToArray();
            }
        }

        public void Dispose()
        {
            // The external kill ends the script; WaitForExit on both processes returns only once
            // they have exited.
            Process.Start("kill", process.Id.ToString()).WaitForExit();
            process.WaitForExit();
        }
    }
}
