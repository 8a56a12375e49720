// Stand-in for Unity Test Tools (UnityTest): where an integration test reports its outcome.
using System.Collections.Generic;
using UnityEngine;

namespace UnityTest
{
    /// <summary>Records each reported outcome, in order, for the host or a test to read.</summary>
    public static class IntegrationTest
    {
        public static readonly List<(string testName, bool passed)> Results = new List<(string testName, bool passed)>();

        public static void Pass(GameObject go) { Results.Add((go != null ? go.name : null, true)); }

        public static void Fail(GameObject go) { Results.Add((go != null ? go.name : null, false)); }
    }
}
