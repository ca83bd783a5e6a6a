// Test helper for the stand-in server (stubs/WhosNearMeServer, not the real services): starts it,
// points the test process at it as its HTTP proxy and kills it again.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WhosNearMe.Tests
{
    /// <summary>
    /// "mono WhosNearMeServer.exe PORT options" run from the test output folder on a free port.
    /// Starting one points WebRequest.DefaultWebProxy at it, which stands for the http_proxy the
    /// start command sets, so the program's requests to any host reach it.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        #region Locals

        private static readonly object mSync = new object();
        private static StandInServer mDefault;

        private readonly Process mProcess;
        private readonly StringBuilder mOutput = new StringBuilder();
        private readonly ManualResetEvent mListening = new ManualResetEvent(false);

        #endregion

        #region Properties

        /// <summary>
        /// The shared instance with the default options, started on first use and killed when the
        /// test process exits. Getting it points the proxy at it.
        /// </summary>
        public static StandInServer Default
        {
            get
            {
                lock (mSync)
                {
                    if (mDefault == null || mDefault.mProcess.HasExited)
                    {
                        if (mDefault == null)
                            AppDomain.CurrentDomain.ProcessExit += delegate { mDefault.Kill(); };
                        mDefault = new StandInServer(new string[0]);
                    }
                    mDefault.UseAsProxy();
                    return mDefault;
                }
            }
        }

        public int Port { get; private set; }

        /// <summary>
        /// What the server has printed so far (stdout and stderr).
        /// </summary>
        public string Output
        {
            get
            {
                lock (mOutput)
                    return mOutput.ToString();
            }
        }

        #endregion

        #region Constructors

        private StandInServer(string[] options)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            StringBuilder arguments = new StringBuilder("WhosNearMeServer.exe " + Port);
            foreach (string option in options)
                arguments.Append(" \"" + option.Replace("\"", "\\\"") + "\"");

            ProcessStartInfo startInfo = new ProcessStartInfo("mono", arguments.ToString());
            startInfo.WorkingDirectory = Path.GetDirectoryName(typeof(StandInServer).Assembly.Location);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            mProcess = new Process();
            mProcess.StartInfo = startInfo;
            mProcess.OutputDataReceived += OnOutput;
            mProcess.ErrorDataReceived += OnOutput;
            mProcess.Start();
            mProcess.BeginOutputReadLine();
            mProcess.BeginErrorReadLine();

            for (int i = 0; i < 300 && !mProcess.HasExited; i++)
            {
                if (mListening.WaitOne(100))
                    break;
            }
            if (!mListening.WaitOne(0))
            {
                Kill();
                mProcess.WaitForExit();
                throw new InvalidOperationException("The stand-in server did not start: " + Output);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts another instance with options such as "--required", "2.0" and points the proxy at
        /// it; disposing it points the proxy back at Default.
        /// </summary>
        public static StandInServer Start(params string[] options)
        {
            StandInServer server = new StandInServer(options);
            server.UseAsProxy();
            return server;
        }

        public void UseAsProxy()
        {
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
        }

        /// <summary>
        /// Waits up to ten seconds for the text to appear in the output.
        /// </summary>
        public bool WaitForOutput(string text)
        {
            for (int i = 0; i < 100; i++)
            {
                if (Output.Contains(text))
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public void Dispose()
        {
            Kill();
            lock (mSync)
            {
                if (mDefault != null && mDefault != this && !mDefault.mProcess.HasExited)
                    mDefault.UseAsProxy();
            }
        }

        private void Kill()
        {
            try
            {
                if (!mProcess.HasExited)
                {
                    mProcess.Kill();
                    mProcess.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void OnOutput(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
                return;

            lock (mOutput)
                mOutput.AppendLine(e.Data);
            if (e.Data.StartsWith("listening on "))
                mListening.Set();
        }

        #endregion
    }
}
