// Stand-in for the Facebook SDK for Unity: the signed-in user's token, which never exists here.
namespace Facebook.Unity
{
    public class AccessToken
    {
        AccessToken() { }

        /// <summary>Always null: the stand-in never signs in.</summary>
        public static AccessToken CurrentAccessToken { get { return null; } }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }
}
