// Stand-in for Chartboost (ads): a named place in the game where an ad may show.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public const string LOCATION_GAMEOVER = "Game Over";

        static readonly Dictionary<string, CBLocation> byName = new Dictionary<string, CBLocation>();

        public static readonly CBLocation Default = locationFromName("Default");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        /// <summary>The one location of that name.</summary>
        public static CBLocation locationFromName(string name)
        {
            CBLocation location;
            if (!byName.TryGetValue(name, out location)) byName[name] = location = new CBLocation(name);
            return location;
        }

        public override string ToString() { return name; }
    }
}
