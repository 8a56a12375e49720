// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that answers the game's routes and records each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// The game POSTs a form of string fields to BaseUrl + route and reads a JSON reply. A route
    /// answers, in this order: 500 when set failing, a test's reply from SetReply, its default
    /// from GameRoutes, or 404 when unknown. Paths under "images/" answer a blank PNG, so image
    /// URLs in replies point at this server too. Requests are handled one at a time, each on its
    /// own connection, over a plain socket: HTTP/1.1 with a Content-Length body, closed after the
    /// answer (HttpListener crashes the process when it is stopped while a request comes in).
    /// </summary>
    public sealed class GameServerStandIn : IDisposable
    {
        private const string ImagePrefix = "images/";

        // A 1x1 transparent PNG.
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        private readonly object gate = new object();
        private readonly int port;
        private TcpListener listener;
        private readonly GameRoutes routes;
        private readonly List<ServerCall> requests = new List<ServerCall>();
        private readonly Dictionary<string, string> replies = new Dictionary<string, string>();
        private readonly HashSet<string> failing = new HashSet<string>();
        private Thread thread;

        public GameServerStandIn(int port)
        {
            this.port = port;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            routes = new GameRoutes(ImageUrl, () => Clock());
        }

        /// <summary>Seconds on the clock a race's time runs down by: real time unless the host sets its own.</summary>
        public Func<double> Clock { get; set; } = () => Environment.TickCount64 / 1000.0;

        /// <summary>"http://127.0.0.1:&lt;port&gt;/"; a route is appended to it.</summary>
        public string BaseUrl { get; }

        /// <summary>The blank image that replies use wherever the game loads a picture.</summary>
        public string ImageUrl => BaseUrl + ImagePrefix + "blank.png";

        /// <summary>A snapshot of every request received so far, oldest first.</summary>
        public IReadOnlyList<ServerCall> Requests
        {
            get { lock (gate) return requests.ToArray(); }
        }

        /// <summary>A port that was free a moment ago on 127.0.0.1.</summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            lock (gate)
            {
                if (thread != null) return;
                // Another run on this machine may hold the port for a moment: wait for it (up to a minute).
                for (int attempt = 0; ; attempt++)
                {
                    listener = new TcpListener(IPAddress.Loopback, port);
                    try { listener.Start(); break; }
                    catch (SocketException) when (attempt < 600)
                    {
                        Thread.Sleep(100);
                    }
                }
                thread = new Thread(Serve) { IsBackground = true, Name = "GameServerStandIn" };
                thread.Start();
            }
        }

        public void Stop()
        {
            Thread running;
            lock (gate)
            {
                running = thread;
                thread = null;
                if (running != null) listener.Stop();
            }
            running?.Join(TimeSpan.FromSeconds(5));
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Answers the route with this JSON from now on; null restores the default.</summary>
        public void SetReply(string route, string json)
        {
            lock (gate)
            {
                if (json == null) replies.Remove(route);
                else replies[route] = json;
            }
        }

        /// <summary>While set, the route answers HTTP 500, which the game takes as a failure.</summary>
        public void SetFailure(string route, bool fail)
        {
            lock (gate)
            {
                if (fail) failing.Add(route);
                else failing.Remove(route);
            }
        }

        /// <summary>
        /// Switches a running race on for the "race" route's getInfo polls: machines is the
        /// dash-separated list the game reads (e.g. "machineA-machineB"; the game keeps only those
        /// with stage requirements in GameConfig). Null switches the race off again. The race ends
        /// when secondsLeft have passed on Clock; its scoreboard holds what the game reports, and
        /// then "reward" pays the player's place once.
        /// </summary>
        public void SetRace(string machines, int secondsLeft = 3600)
        {
            lock (gate) routes.SetRace(machines, secondsLeft);
        }

        public void ClearRequests()
        {
            lock (gate) requests.Clear();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        client.ReceiveTimeout = client.SendTimeout = 5000;
                        Answer(client.GetStream());
                    }
                    catch (Exception e) when (e is IOException || e is SocketException || e is FormatException || e is IndexOutOfRangeException)
                    {
                        // The client went away, was silent, or sent what is not a request.
                    }
                }
            }
        }

        private void Answer(NetworkStream stream)
        {
            // "METHOD /route?query HTTP/1.1", headers up to an empty line, then a form of Content-Length bytes.
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine();
            if (requestLine == null) return;
            string target = requestLine.Split(' ')[1];
            int length = 0;
            for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
            }
            char[] form = new char[length];
            if (reader.ReadBlock(form, 0, length) < length) throw new IOException("The request's body was cut short.");
            int query = target.IndexOf('?');
            string route = (query < 0 ? target : target.Substring(0, query)).TrimStart('/');
            Dictionary<string, string> fields = new Dictionary<string, string>();
            if (query >= 0) AddFormFields(target.Substring(query + 1), fields);
            AddFormFields(new string(form), fields);

            int status;
            string json;
            lock (gate)
            {
                requests.Add(new ServerCall(route, fields));
                json = Reply(route, fields, out status);
            }
            byte[] body = json == null ? BlankPng : Encoding.UTF8.GetBytes(json);

            string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Internal Server Error")
                + "\r\nContent-Type: " + (json == null ? "image/png" : "application/json; charset=utf-8")
                + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
        }

        /// <summary>Called under the lock. A null reply stands for the blank image.</summary>
        private string Reply(string route, IReadOnlyDictionary<string, string> fields, out int status)
        {
            status = 200;
            string json;
            Func<IReadOnlyDictionary<string, string>, string> handler;
            if (failing.Contains(route))
            {
                status = 500;
                return "{\"error\":\"failure set by test\"}";
            }
            if (replies.TryGetValue(route, out json)) return json;
            if (routes.Handlers.TryGetValue(route, out handler))
            {
                try
                {
                    return handler(fields);
                }
                catch (Exception e)
                {
                    status = 500;
                    return JsonSerializer.Serialize(new { error = e.Message });
                }
            }
            if (route.StartsWith(ImagePrefix, StringComparison.Ordinal)) return null;
            // AssetBundleManager's downloads: an empty bundle (the stage's views ship with the app) unless SetReply gives assets.
            if (route.StartsWith("bundles/", StringComparison.Ordinal)) return "{}";
            status = 404;
            return "{\"error\":\"unknown route\"}";
        }

        /// <summary>Adds the fields of an application/x-www-form-urlencoded text; a repeated name keeps its last value.</summary>
        private static void AddFormFields(string form, Dictionary<string, string> fields)
        {
            foreach (string pair in form.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? "" : pair.Substring(equals + 1);
                fields[WebUtility.UrlDecode(name)] = WebUtility.UrlDecode(value);
            }
        }
    }
}
