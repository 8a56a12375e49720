// Stand-in for the Facebook SDK for Unity: the SDK entry point, which signs in only where a test allows it.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Init marks the SDK initialised and calls its init delegate at once. Sign-in and app requests
    /// call back with a cancelled result; nothing reaches Facebook. Only after a test's own
    /// SignInForTest does the next sign-in succeed, for the device (engine data folder) of that test.
    /// </summary>
    public sealed class FB
    {
        const string NotAvailable = "Facebook is not available in this build";

        static AccessToken allowedSignIn, signedIn;
        static string signedInDevice;

        FB() { }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return SignedInToken() != null; } }

        /// <summary>Test hook: the next sign-in succeeds as this user, with this token.</summary>
        public static void SignInForTest(string userId, string token)
        {
            allowedSignIn = new AccessToken(userId, token);
        }

        internal static AccessToken SignedInToken()
        {
            return signedInDevice == EngineHost.DataFolder ? signedIn : null;
        }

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
            if (allowedSignIn != null)
            {
                signedIn = allowedSignIn;
                signedInDevice = EngineHost.DataFolder;
                allowedSignIn = null;
            }
            if (callback != null) callback(IsLoggedIn ? new SignedInResult(signedIn) : (ILoginResult)new CancelledResult(NotAvailable));
        }

        public static void LogOut()
        {
            signedIn = null;
        }

        public static void ActivateApp() { }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            if (callback != null) callback(new CancelledResult(NotAvailable));
        }
    }
}
