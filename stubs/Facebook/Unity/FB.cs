// Stand-in for the Facebook SDK: a local user logs in and out; graph calls, shares and pays answer from what was sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        private const string LocalUserId = "1";
        private const string LocalUserName = "Player";
        private static readonly Dictionary<string, List<Dictionary<string, object>>> edges =
            new Dictionary<string, List<Dictionary<string, object>>>();
        private static int lastId;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// Calls onInitComplete at once, before returning, where the SDK calls it only after its
        /// loading finishes.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Answers locally with no network call: POST stores the form under the path, DELETE
        /// removes items whose fields match it, and GET lists what was stored.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null,
            IDictionary<string, string> formData = null)
        {
            FacebookResult result = NotReady();
            if (result == null && !IsLoggedIn)
                result = FacebookResult.Failure("An active access token must be used to query information about the current user.", 2500);
            if (result == null) result = Graph(query, method, formData);
            if (callback != null) callback(result);
        }

        /// <summary>
        /// Stores the link as a post on the local user's feed, with no share dialog such as the SDK
        /// shows.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            FacebookResult result = NotReady();
            if (result == null)
            {
                Dictionary<string, string> post = new Dictionary<string, string>
                {
                    { "link", contentURL == null ? "" : contentURL.ToString() }, { "name", contentTitle },
                    { "description", contentDescription }, { "picture", photoURL == null ? "" : photoURL.ToString() }
                };
                result = Success("postId", Store("/" + LocalUserId + "/feed", post));
            }
            if (callback != null) callback(result);
        }

        /// <summary>
        /// Grants every requested permission at once, keeping any held before, where the SDK asks
        /// the user in a dialog.
        /// </summary>
        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            FacebookResult result = NotReady();
            if (result == null)
            {
                List<string> granted = IsLoggedIn ? AccessToken.CurrentAccessToken.Permissions.ToList() : new List<string>();
                granted.AddRange((permissions ?? new string[0]).Except(granted));
                AccessToken.CurrentAccessToken = new AccessToken("token" + (++lastId), LocalUserId, granted);
                result = new FacebookResult(new Dictionary<string, object>
                {
                    { "access_token", AccessToken.CurrentAccessToken.TokenString }, { "user_id", LocalUserId },
                    { "permissions", string.Join(",", granted) }
                }, null, false);
            }
            if (callback != null) callback(result);
        }

        private static FacebookResult Graph(string query, HttpMethod method, IDictionary<string, string> form)
        {
            string path = "/" + query.Split('?')[0].Trim('/');
            if (path == "/me" || path.StartsWith("/me/")) path = "/" + LocalUserId + path.Substring(3);
            if (method == HttpMethod.POST) return Success("id", Store(path, form));
            List<Dictionary<string, object>> list;
            if (!edges.TryGetValue(path, out list)) list = new List<Dictionary<string, object>>();
            if (method == HttpMethod.DELETE)
            {
                int removed = list.RemoveAll(item => form == null || form.All(f => item.ContainsKey(f.Key) && (string)item[f.Key] == f.Value));
                return Success("success", removed > 0);
            }
            if (path == "/" + LocalUserId)
                return new FacebookResult(new Dictionary<string, object> { { "id", LocalUserId }, { "name", LocalUserName } }, null, false);
            return Success("data", list.ToList());
        }

        private static string Store(string path, IDictionary<string, string> fields)
        {
            Dictionary<string, object> item = new Dictionary<string, object>();
            if (fields != null) foreach (KeyValuePair<string, string> f in fields) item[f.Key] = f.Value;
            item["id"] = LocalUserId + "_" + (++lastId);
            if (!edges.ContainsKey(path)) edges[path] = new List<Dictionary<string, object>>();
            edges[path].Add(item);
            return (string)item["id"];
        }

        private static FacebookResult Success(string key, object value)
        {
            return new FacebookResult(new Dictionary<string, object> { { key, value } }, null, false);
        }

        /// <summary>
        /// Logs the error and answers with a failure, where the SDK throws a
        /// NullReferenceException.
        /// </summary>
        private static FacebookResult NotReady()
        {
            if (IsInitialized) return null;
            Debug.LogError("Facebook object is not yet loaded. Did you call FB.Init()?");
            return FacebookResult.Failure("FB.Init() has not been called", 0);
        }

        public static class Canvas
        {
            /// <summary>
            /// Charges nothing and answers each order with an unpaid-order error.
            /// </summary>
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null,
                int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null,
                FacebookDelegate<IPayResult> callback = null)
            {
                FacebookResult result = NotReady() ?? new FacebookResult(new Dictionary<string, object>
                {
                    { "product", product }, { "action", action }, { "quantity", quantity },
                    { "error_code", 1383010 }, { "error_message", "The order was not paid." }
                }, null, true);
                if (callback != null) callback(result);
            }
        }
    }
}
