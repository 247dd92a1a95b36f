// Stand-in for the Facebook SDK's results: the answer to one call, as a dictionary and its JSON text.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
    public class FacebookResult : ILoginResult, IGraphResult, IShareResult, IPayResult
    {
        internal FacebookResult(IDictionary<string, object> result, string error, bool cancelled)
        {
            ResultDictionary = result;
            RawResult = JsonSerializer.Serialize(result);
            Error = error;
            Cancelled = cancelled;
        }

        internal static FacebookResult Failure(string message, int code)
        {
            Dictionary<string, object> error = new Dictionary<string, object> { { "message", message }, { "code", code } };
            return new FacebookResult(new Dictionary<string, object> { { "error", error } }, message, false);
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public string PostId { get { return Value("postId") as string; } }

        private object Value(string key)
        {
            object value;
            return ResultDictionary.TryGetValue(key, out value) ? value : null;
        }
    }
}
