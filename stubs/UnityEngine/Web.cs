// Stand-in for the Unity engine: WWW / WWWForm (real HTTP through HttpClient) and the Android Java bridge (does nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        readonly Task task;
        byte[] body;
        string err;
        volatile bool done;

        public string url { get; }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(() => Fetch(postData, headers));
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var h in headers)
                    {
                        if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && req.Content != null)
                            req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using var resp = await client.SendAsync(req).ConfigureAwait(false);
                body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e)
            {
                err = e.InnerException?.Message ?? e.Message;
                body ??= Array.Empty<byte>();
            }
            finally { done = true; }
        }

        // The player loop waits for the answer when a coroutine yields this, so runs stay repeatable.
        internal void WaitDone()
        {
            try { task?.Wait(); } catch { }
        }

        public string error => done ? err : null;
        public byte[] bytes => done ? body ?? Array.Empty<byte>() : Array.Empty<byte>();
        public string text
        {
            get { using var r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true); return r.ReadToEnd(); }
        }

        public static string EscapeURL(string s) => HttpUtility.UrlEncode(s ?? "");
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        /// <summary>
        /// CallStatic and GetStatic return default (null, 0 or false), and the constructor and Call
        /// do nothing. On Android, Unity reaches the named Java class and member through JNI.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
