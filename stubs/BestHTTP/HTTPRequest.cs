// Stand-in for BestHTTP: an HTTP GET sent for real with HttpClient on a background task.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// Send() starts the request and returns at once. The request is an IEnumerator, so a
    /// coroutine can yield on it: it keeps running until the request has finished, failed, been
    /// aborted or timed out. A connection that cannot be made ends in Error (ConnectionTimedOut
    /// is not produced); only GET is sent.
    /// </summary>
    public class HTTPRequest : IEnumerator, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        volatile HTTPRequestStates state = HTTPRequestStates.Initial;
        volatile bool aborted;
        readonly WaitUntilDone wait;

        public HTTPRequest(Uri uri)
        {
            wait = new WaitUntilDone(this);
            Uri = uri;
            Timeout = TimeSpan.FromSeconds(60);
        }

        public Uri Uri { get; private set; }

        /// <summary>How long the whole request may take before it ends in TimedOut.</summary>
        public TimeSpan Timeout { get; set; }

        public HTTPRequestStates State { get { return state; } }

        /// <summary>Set before State becomes Finished; null when the request ended without a response.</summary>
        public HTTPResponse Response { get; private set; }

        /// <summary>What ended the request in Error.</summary>
        public Exception Exception { get; private set; }

        public HTTPRequest Send()
        {
            if (state != HTTPRequestStates.Initial) return this;
            state = HTTPRequestStates.Queued;
            // Counted as background work (like WWW), so the host's frames wait for the reply.
            EngineHost.BackgroundWorkStarted();
            Task.Run(Run);
            return this;
        }

        public void Abort()
        {
            if (IsDone) return;
            aborted = true;
            cancellation.Cancel();
        }

        bool IsDone { get { return state > HTTPRequestStates.Processing; } }

        async Task Run()
        {
            state = HTTPRequestStates.Processing;
            cancellation.CancelAfter(Timeout);
            try
            {
                using (HttpResponseMessage message = await client.GetAsync(Uri, cancellation.Token))
                {
                    byte[] data = await message.Content.ReadAsByteArrayAsync(cancellation.Token);
                    Response = new HTTPResponse((int)message.StatusCode, message.ReasonPhrase, data);
                }
                state = HTTPRequestStates.Finished;
            }
            catch (OperationCanceledException)
            {
                state = aborted ? HTTPRequestStates.Aborted : HTTPRequestStates.TimedOut;
            }
            catch (Exception e)
            {
                Exception = e;
                state = HTTPRequestStates.Error;
            }
            finally
            {
                EngineHost.BackgroundWorkEnded();
            }
        }

        // IEnumerator: run as a coroutine, the request yields one wait that lasts until it is done,
        // which the engine treats as an operation in flight (like WWW).
        public object Current { get { return wait; } }
        public bool MoveNext() { return !IsDone; }
        public void Reset() { throw new NotSupportedException(); }

        public void Dispose()
        {
            Abort();
        }

        sealed class WaitUntilDone : CustomYieldInstruction
        {
            readonly HTTPRequest request;

            public WaitUntilDone(HTTPRequest request)
            {
                this.request = request;
            }

            public override bool keepWaiting { get { return !request.IsDone; } }
        }
    }
}
