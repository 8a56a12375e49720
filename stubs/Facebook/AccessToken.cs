// Stand-in for the Facebook SDK for Unity: the signed-in user's token, which exists only after a test's own sign-in.
namespace Facebook.Unity
{
    public class AccessToken
    {
        internal AccessToken(string userId, string tokenString)
        {
            UserId = userId;
            TokenString = tokenString;
        }

        /// <summary>Null unless a test's FB.SignInForTest let a sign-in on this device succeed.</summary>
        public static AccessToken CurrentAccessToken { get { return FB.SignedInToken(); } }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }
}
