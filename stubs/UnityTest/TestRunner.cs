// Stand-in for Unity Test Tools (UnityTest): the runner that forwards log messages to tests.
using UnityEngine;

namespace UnityTest
{
    /// <summary>While it exists, every message logged through Debug is passed on to onLogCallbackCalled.</summary>
    public class TestRunner : MonoBehaviour
    {
        public delegate void logCallbackCalled(string condition, string stacktrace, LogType type);

        public event logCallbackCalled onLogCallbackCalled;

        void Awake()
        {
            Application.logMessageReceived += OnLogMessage;
        }

        void OnDestroy()
        {
            Application.logMessageReceived -= OnLogMessage;
        }

        void OnLogMessage(string condition, string stacktrace, LogType type)
        {
            if (onLogCallbackCalled != null) onLogCallbackCalled(condition, stacktrace, type);
        }
    }
}
