// Stand-in for the game's server: one request the stand-in received, kept for tests to check.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A received request: the route (the URL path without the leading slash, e.g. "buycoins")
    /// and its form fields (for a GET, its query fields).
    /// </summary>
    public sealed class ServerCall
    {
        public ServerCall(string route, IReadOnlyDictionary<string, string> fields)
        {
            Route = route;
            Fields = fields;
        }

        public string Route { get; }

        public IReadOnlyDictionary<string, string> Fields { get; }

        public override string ToString()
        {
            return Route + " {" + string.Join(", ", Fields) + "}";
        }
    }
}
