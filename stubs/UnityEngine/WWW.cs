// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, real HTTP on a background task, observed by polling isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Sends a GET, or a url-encoded POST when a form is given, on a background task; the result
    /// properties read as empty until the volatile done flag is set in Send's finally block.
    /// </summary>
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] body = new byte[0];
        string failure;
        Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, (WWWForm)null) { }

        // POST with the form's fields url-encoded when a form is given, else GET.
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpContent content = form != null ? new FormUrlEncodedContent(form.fields) : null;
            EngineHost.BackgroundWorkStarted();
            Task.Run(() => Send(url, content));
        }

        public string url { get; }
        public bool isDone => done;
        /// <summary>
        /// Progress jumps from 0 to 1 here, unlike Unity, which reports partial progress while
        /// downloading.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public string error => done ? failure : null;
        public byte[] bytes => done ? body : new byte[0];
        public string text => done ? Encoding.UTF8.GetString(body) : "";
        public AssetBundle assetBundle => done && failure == null ? AssetBundle.LoadFromMemory(body) : null;
        public Dictionary<string, string> responseHeaders => done ? headers : new Dictionary<string, string>();
        public override bool keepWaiting => !done;

        async Task Send(string address, HttpContent content)
        {
            try
            {
                using HttpResponseMessage response = content != null
                    ? await client.PostAsync(address, content, cancel.Token)
                    : await client.GetAsync(address, cancel.Token);
                body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                var received = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var header in response.Headers) received[header.Key] = string.Join(", ", header.Value);
                foreach (var header in response.Content.Headers) received[header.Key] = string.Join(", ", header.Value);
                headers = received;
                if (!response.IsSuccessStatusCode) failure = $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e)
            {
                failure = e is OperationCanceledException ? "Aborted" : e.Message;
            }
            finally
            {
                content?.Dispose();
                done = true;
                EngineHost.BackgroundWorkEnded();
            }
        }

        public void Dispose() => cancel.Cancel();
    }
}
