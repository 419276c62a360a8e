using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace JobTracker
{
    /// <summary>
    /// What a running instance does for a later launch that found it running.
    /// </summary>
    public interface IInterWindowMessagingApp
    {
        void BringQueueToFront(string sQueueName, string sStartingTab);
        void AddNewJobToQueue(string sJobId);
    }

    /// <summary>
    /// Carries a second launch's request to the instance already running, over a named pipe named
    /// after the messaging id (and the logon session, as the single-instance events are per
    /// session). Each request is one connection holding the request name and its strings.
    /// Requests arrive on a background thread; the app queues them to its dispatcher.
    /// </summary>
    public class InterWindowMessaging
    {
        private const string REQUEST_BRING_QUEUE_TO_FRONT = "BringQueueToFront";
        private const string REQUEST_ADD_JOB = "AddJobToListOfJobsToTrack";

        /// <summary>
        /// How long a sender waits for the running instance, which may still be starting up.
        /// </summary>
        private const int CONNECT_TIMEOUT_MS = 10000;

        private IInterWindowMessagingApp _app;
        private Thread _listeningThread;

        public InterWindowMessaging(IInterWindowMessagingApp app)
        {
            _app = app;
        }

        /// <summary>
        /// Creates the pipe at once, so a sender that connects before the thread runs still gets
        /// through.
        /// </summary>
        public void BeginListening(string sMessagingId)
        {
            string sPipeName = GetPipeName(sMessagingId);
            NamedPipeServerStream pipe = CreatePipe(sPipeName);
            _listeningThread = new Thread(() => Listen(sPipeName, pipe));
            _listeningThread.IsBackground = true;
            _listeningThread.Start();
        }

        public bool SendRequestToBringQueueToFront(string sMessagingId, string sQueueName, string sStartingTab)
        {
            return SendRequest(sMessagingId, REQUEST_BRING_QUEUE_TO_FRONT, sQueueName, sStartingTab);
        }

        public bool SendRequestToAddJobToListOfJobsToTrack(string sMessagingId, string sJobId)
        {
            return SendRequest(sMessagingId, REQUEST_ADD_JOB, sJobId);
        }

        private static string GetPipeName(string sMessagingId)
        {
            return sMessagingId + "." + Process.GetCurrentProcess().SessionId;
        }

        /// <summary>
        /// False when no instance took the request in time; the caller exits either way.
        /// </summary>
        private static bool SendRequest(string sMessagingId, string sRequest, params string[] rgsArguments)
        {
            try
            {
                using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", GetPipeName(sMessagingId), PipeDirection.Out))
                {
                    pipe.Connect(CONNECT_TIMEOUT_MS);
                    using (BinaryWriter writer = new BinaryWriter(pipe))
                    {
                        writer.Write(sRequest);
                        writer.Write(rgsArguments.Length);
                        foreach (string sArgument in rgsArguments)
                        {
                            writer.Write(sArgument ?? "");
                        }
                    }
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is TimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// The next pipe instance is made before the connected one is closed, so a sender that
        /// comes meanwhile waits for it instead of finding no pipe.
        /// </summary>
        private void Listen(string sPipeName, NamedPipeServerStream pipe)
        {
            while (true)
            {
                NamedPipeServerStream nextPipe = null;
                try
                {
                    pipe.WaitForConnection();
                    nextPipe = CreatePipe(sPipeName);
                    using (BinaryReader reader = new BinaryReader(pipe))
                    {
                        string sRequest = reader.ReadString();
                        string[] rgsArguments = new string[reader.ReadInt32()];
                        for (int i = 0; i < rgsArguments.Length; i++)
                        {
                            rgsArguments[i] = reader.ReadString();
                        }
                        HandleRequest(sRequest, rgsArguments);
                    }
                }
                catch (IOException)
                {
                    // A sender that went away mid-request: its request is dropped.
                }
                finally
                {
                    pipe.Dispose();
                }
                pipe = nextPipe ?? CreatePipe(sPipeName);
            }
        }

        private static NamedPipeServerStream CreatePipe(string sPipeName)
        {
            return new NamedPipeServerStream(sPipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        private void HandleRequest(string sRequest, string[] rgsArguments)
        {
            if ((sRequest == REQUEST_ADD_JOB) && (rgsArguments.Length == 1))
            {
                _app.AddNewJobToQueue(rgsArguments[0]);
            }
            else if ((sRequest == REQUEST_BRING_QUEUE_TO_FRONT) && (rgsArguments.Length == 2))
            {
                _app.BringQueueToFront(rgsArguments[0], rgsArguments[1]);
            }
        }
    }
}
