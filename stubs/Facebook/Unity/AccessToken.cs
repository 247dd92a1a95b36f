// Stand-in for the Facebook SDK's access token: the logged-in local user's token.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        /// <summary>
        /// Unlike the SDK's token, this one carries no expiration time.
        /// </summary>
        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = new List<string>(permissions);
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }
}
