// The device stand-in's library face (it plays the Android phone): Phone.Boot starts the app on a new phone, a
// Device.exe process of its own, so each boot is a new app start (nothing held in statics carries over), and Send
// drives it with the same commands as the exe.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DeviceStandIn
{
    /// <summary>Options of a boot, as on the exe's command line.</summary>
    public sealed class PhoneOptions
    {
        /// <summary>A 10" tablet instead of a 5" phone (--tablet).</summary>
        public bool Tablet { get; set; }

        /// <summary>The starting content of the cloud databases (--cloud FILE).</summary>
        public string CloudFile { get; set; }

        /// <summary>The phone's storage for settings and secure storage (--data DIR); a fresh one when null.</summary>
        public string DataDirectory { get; set; }

        public string[] ToArgs()
        {
            var args = new List<string>();
            if (Tablet)
            {
                args.Add("--tablet");
            }
            if (CloudFile != null)
            {
                args.Add("--cloud");
                args.Add(CloudFile);
            }
            if (DataDirectory != null)
            {
                args.Add("--data");
                args.Add(DataDirectory);
            }
            return args.ToArray();
        }
    }

    public sealed class Phone : IDisposable
    {
        /// <summary>Ends each answer of a served phone (a line of its own).</summary>
        internal const string EndOfScreen = "\u0004";

        readonly Process process;
        readonly StreamWriter input;

        Phone(string[] args)
        {
            string exe = new Uri(typeof(Phone).Assembly.CodeBase).LocalPath;
            var arguments = new StringBuilder();
            foreach (string arg in new[] { "--serve" }.Concat(args))
            {
                arguments.Append(" \"").Append(arg.Replace("\"", "\\\"")).Append('"');
            }
            // Under Mono the phone runs on the same runtime as its caller.
            bool onMono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo
            {
                FileName = onMono ? Process.GetCurrentProcess().MainModule.FileName : exe,
                Arguments = onMono ? "--debug \"" + exe + "\"" + arguments : arguments.ToString(),
                WorkingDirectory = Path.GetDirectoryName(exe),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };
            process = Process.Start(start);
            process.ErrorDataReceived += (s, e) =>
            {
                if (e.Data != null)
                {
                    Console.Error.WriteLine(e.Data);
                }
            };
            process.BeginErrorReadLine();
            input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false)) { AutoFlush = true };
            BootScreen = Read();
            LastScreen = BootScreen;
        }

        /// <summary>Starts the app on a new phone with the exe's options (--tablet, --cloud FILE, --data DIR).</summary>
        public static Phone Boot(PhoneOptions options) => new Phone(options.ToArgs());

        /// <summary>The screen once the app has started.</summary>
        public string BootScreen { get; }

        /// <summary>The screen printed by the last command (or the boot).</summary>
        public string LastScreen { get; private set; }

        /// <summary>Runs one command (as typed to the exe), waits until the app is idle and returns the new screen.</summary>
        public string Send(string command)
        {
            if (command.IndexOf('\n') >= 0)
            {
                throw new ArgumentException("one command, one line", nameof(command));
            }
            if (process.HasExited)
            {
                throw new InvalidOperationException("the phone is off");
            }
            input.WriteLine(command);
            LastScreen = Read();
            return LastScreen;
        }

        /// <summary>The number of the first element on the last screen whose line contains the text, or -1.</summary>
        public int Find(string text)
        {
            foreach (string line in LastScreen.Split('\n'))
            {
                Match numbered = Regex.Match(line, @"^\s*(\d+)\. (.*)$");
                if (numbered.Success && numbered.Groups[2].Value.IndexOf(text, StringComparison.Ordinal) >= 0)
                {
                    return int.Parse(numbered.Groups[1].Value);
                }
            }
            return -1;
        }

        string Read()
        {
            var screen = new StringBuilder();
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null && line != EndOfScreen)
            {
                screen.Append(line).Append('\n');
            }
            if (line == null)
            {
                process.WaitForExit(5000);
                throw new InvalidOperationException("the phone stopped" + (process.HasExited ? " (exit code " + process.ExitCode + ")" : string.Empty) + ":\n" + screen);
            }
            return screen.ToString();
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                try
                {
                    input.WriteLine("quit");
                    input.Close();
                }
                catch (IOException)
                {
                    // The phone is already going off.
                }
                if (!process.WaitForExit(10000))
                {
                    process.Kill();
                }
            }
            process.Dispose();
        }
    }
}
