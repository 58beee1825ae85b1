using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace RedirectDll
{
    /// <summary>
    /// A program to run and its arguments.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// The program, possibly quoted.
        /// </summary>
        public string Cmd { get; set; }

        /// <summary>
        /// The command line arguments.
        /// </summary>
        public string Arguments { get; set; }
    }

    /// <summary>
    /// One line a command wrote to stdout or stderr.
    /// </summary>
    public class RedirectOutputEventArgs : EventArgs
    {
        /// <summary>
        /// The line, without its line end.
        /// </summary>
        public string Line { get; private set; }

        /// <summary>
        /// Creates the event data for line.
        /// </summary>
        public RedirectOutputEventArgs(string line)
        {
            Line = line;
        }
    }

    /// <summary>
    /// Runs a list of commands in order and hands their output on line by line.
    /// </summary>
    public class RtRedirector
    {
        /// <summary>
        /// The commands ExeCommands runs.
        /// </summary>
        public List<Command> cmdList = new List<Command>();

        /// <summary>
        /// True when the last ExeCommands ran every command and each exited with 0.
        /// </summary>
        public bool Succeeded { get; private set; }

        /// <summary>
        /// Raised once per output line, on the thread that called ExeCommands.
        /// </summary>
        public event EventHandler<RedirectOutputEventArgs> OnOutput;

        /// <summary>
        /// Runs the commands in order and stops at the first one that exits with a non-zero code.
        /// </summary>
        public void ExeCommands()
        {
            Succeeded = false;
            foreach (Command cmd in cmdList)
            {
                if (Run(cmd) != 0)
                {
                    return;
                }
            }
            Succeeded = true;
        }

        /// <summary>
        /// Runs one command, raising OnOutput for its lines, and returns its exit code.
        /// </summary>
        private int Run(Command cmd)
        {
            string file = cmd.Cmd.Trim(' ', '"');
            string args = cmd.Arguments ?? string.Empty;
            // Under Mono on Linux a .NET .exe is started through mono.
            if (Environment.OSVersion.Platform == PlatformID.Unix && Path.GetExtension(file).ToLower() == ".exe") { args = string.Format("\"{0}\" {1}", file, args); file = "mono"; }

            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;

            using (Process process = new Process())
            using (BlockingCollection<string> lines = new BlockingCollection<string>())
            {
                int openStreams = 2;
                DataReceivedEventHandler received = (sender, e) =>
                {
                    if (e.Data != null)
                    {
                        lines.Add(e.Data);
                    }
                    else if (Interlocked.Decrement(ref openStreams) == 0)
                    {
                        lines.CompleteAdding();
                    }
                };
                process.StartInfo = info;
                process.OutputDataReceived += received;
                process.ErrorDataReceived += received;
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                foreach (string line in lines.GetConsumingEnumerable())
                {
                    OnOutput?.Invoke(this, new RedirectOutputEventArgs(line));
                }
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
