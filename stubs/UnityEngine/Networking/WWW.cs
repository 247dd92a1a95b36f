// Stand-in for the Unity engine: WWW (real HTTP to the address WWW_BASE_URL names; file:// reads the file)
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Starts the fetch on a worker thread when built, and every getter blocks until it ends, so
    /// isDone is always true when read; in Unity, isDone stays false while the download runs.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task m_task;
        byte[] m_bytes = new byte[0];
        string m_error;

        public WWW(string url)
        {
            m_task = Task.Run(() => Fetch(url));
        }

        async Task Fetch(string address)
        {
            try
            {
                var uri = new Uri(address);
                if (uri.IsFile) { m_bytes = File.ReadAllBytes(uri.LocalPath); return; }
                string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
                if (string.IsNullOrEmpty(baseUrl)) { m_error = "Cannot resolve destination host"; return; }
                var target = new Uri(baseUrl.TrimEnd('/') + uri.PathAndQuery);
                using var resp = await s_http.GetAsync(target).ConfigureAwait(false);
                m_bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (TaskCanceledException) { m_error = "Request timeout"; }
            catch (FileNotFoundException) { m_error = "Cannot connect to destination host"; }
            catch (DirectoryNotFoundException) { m_error = "Cannot connect to destination host"; }
            catch (HttpRequestException e) { m_error = "Cannot connect to destination host: " + e.Message; }
            catch (Exception e) { m_error = e.Message; }
        }

        // A request finishes (or times out) by the time a script first looks at it, so frames stay repeatable.
        void Complete() { try { m_task.Wait(); } catch (AggregateException) { } }

        public bool isDone { get { Complete(); return true; } }
        public string error { get { Complete(); return m_error; } }
        public byte[] bytes { get { Complete(); return m_bytes; } }
        public int size => bytes.Length;
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);
        // Frees the downloaded data, as the engine frees its native buffers.
        public void Dispose() { Complete(); m_bytes = new byte[0]; }
        public override bool keepWaiting => !isDone;

        public static string EscapeURL(string s) => Networking.UnityWebRequest.EscapeURL(s);
    }
}
