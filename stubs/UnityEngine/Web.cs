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
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        // If set and it returns bytes, they are the response (no network); if it throws, the message is the error.
        public static Func<string, byte[], Dictionary<string, string>, byte[]> Intercept;

        readonly Task task;
        byte[] body;
        string err;
        volatile bool done;

        public string url { get; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (Intercept != null)
            {
                try
                {
                    var r = Intercept(url, postData, headers);
                    if (r != null) { body = r; done = true; return; }
                }
                catch (Exception e) { err = e.Message; body = Array.Empty<byte>(); done = true; return; }
            }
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
                foreach (var h in resp.Headers.Concat(resp.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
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

        public bool isDone => done;
        public float progress => done ? 1f : 0f;
        public string error => done ? err : null;
        public byte[] bytes => done ? body ?? Array.Empty<byte>() : Array.Empty<byte>();
        public string text
        {
            get { using var r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true); return r.ReadToEnd(); }
        }

        public static string EscapeURL(string s) => HttpUtility.UrlEncode(s ?? "");
        public static string UnEscapeURL(string s) => HttpUtility.UrlDecode(s ?? "");
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public T Get<T>(string fieldName) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
