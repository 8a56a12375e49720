// Stand-in for the Facebook SDK for Unity: the results handed to callbacks.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
    }

    /// <summary>The only result the stand-in gives: the dialog was cancelled, nothing was done.</summary>
    internal sealed class CancelledResult : ILoginResult, IAppRequestResult
    {
        public CancelledResult(string error)
        {
            Error = error;
        }

        public string Error { get; private set; }
        public bool Cancelled { get { return true; } }
        public string RawResult { get { return "{\"cancelled\":true}"; } }
        public AccessToken AccessToken { get { return null; } }
        public string RequestID { get { return null; } }
    }

    /// <summary>A sign-in that a test allowed: the user's token.</summary>
    internal sealed class SignedInResult : ILoginResult
    {
        public SignedInResult(AccessToken token)
        {
            AccessToken = token;
        }

        public string Error { get { return null; } }
        public bool Cancelled { get { return false; } }
        public string RawResult { get { return "{\"access_token\":\"" + AccessToken.TokenString + "\"}"; } }
        public AccessToken AccessToken { get; private set; }
    }
}
