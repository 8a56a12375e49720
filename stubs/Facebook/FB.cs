// Stand-in for the Facebook SDK for Unity: the SDK entry point, which never signs in.
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Init marks the SDK initialised and calls its init delegate at once. Sign-in and app requests
    /// call back with a cancelled result; nothing reaches Facebook.
    /// </summary>
    public sealed class FB
    {
        const string NotAvailable = "Facebook is not available in this build";

        FB() { }

        public static bool IsInitialized { get; private set; }

        /// <summary>Always false.</summary>
        public static bool IsLoggedIn { get { return false; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void Init(string appId, bool cookie = true, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = true, string authResponse = null, HideUnityDelegate onHideUnity = null, InitDelegate onInitComplete = null)
        {
            Init(onInitComplete, onHideUnity, authResponse);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null) callback(new CancelledResult(NotAvailable));
        }

        public static void LogOut() { }

        public static void ActivateApp() { }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            if (callback != null) callback(new CancelledResult(NotAvailable));
        }
    }
}
