// Stand-in for the Unity engine: WWW, WWWForm, UnityWebRequest and DownloadHandler: real HTTP (GET, form POST) and file:// reads, run in the background and done at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
    // One request in flight. STANDIN_HOSTS ("host=addr:port,...", read per request) sends a listed
    // host to addr over plain http, same path and query; a host neither listed nor loopback fails
    // without a request. Done once the task has ended and a later frame has begun (Host.Frame
    // waits for it), so results never arrive mid-frame.
    internal sealed class WebTransfer
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        readonly Task task;
        readonly int startFrame = Time.frameCount;
        internal byte[] bytes = Array.Empty<byte>();
        internal string error;       // null on success
        internal long responseCode;  // 0 when no HTTP reply came
        internal bool networkError;

        internal WebTransfer(string url, WWWForm form)
        {
            task = Task.Run(() => Run(url, form));
            Host.TrackRequest(task);
        }

        internal bool isDone => task.IsCompleted && Time.frameCount > startFrame;

        async Task Run(string url, WWWForm form)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    try { bytes = await File.ReadAllBytesAsync(uri.LocalPath); }
                    catch (Exception) { Fail("Couldn't open file " + uri.LocalPath); }
                    return;
                }
                var target = Route(uri);
                if (target == null) { Fail("Cannot resolve destination host"); return; }
                using var response = form == null
                    ? await client.GetAsync(target)
                    : await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
                responseCode = (long)response.StatusCode;
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) error = responseCode + " " + response.ReasonPhrase;
            }
            catch (TaskCanceledException) { Fail("Request timeout"); }
            catch (HttpRequestException) { Fail("Cannot connect to destination host"); }
            catch (Exception e) { Fail(e.Message); }
        }

        void Fail(string message) { error = message; networkError = true; }

        static Uri Route(Uri uri)
        {
            foreach (var entry in (Environment.GetEnvironmentVariable("STANDIN_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0 || !string.Equals(entry.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                return new Uri("http://" + entry.Substring(eq + 1).Trim() + uri.PathAndQuery);
            }
            return uri.IsLoopback ? uri : null;   // no network here: other hosts are not reached
        }

        internal string text => Encoding.UTF8.GetString(bytes);

        // The size comes from a PNG header; anything else gives Unity's 8x8 "no image" texture.
        internal Texture2D Texture()
        {
            byte[] b = bytes;
            bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G';
            return png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
        }

        static int BigEndian(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    // `yield return www` waits until it is done.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebTransfer transfer;
        Texture2D _texture;

        public WWW(string url) { transfer = new WebTransfer(url, null); }
        public WWW(string url, WWWForm form) { transfer = new WebTransfer(url, form); }

        public override bool keepWaiting => !isDone;
        public bool isDone => transfer.isDone;
        public float progress => isDone ? 1f : 0f;
        public string error => isDone ? transfer.error : null;
        public byte[] bytes => isDone ? transfer.bytes : Array.Empty<byte>();
        public string text => isDone ? transfer.text : "";
        public Texture2D texture => isDone ? _texture ??= transfer.Texture() : null;
        public Texture2D textureNonReadable => texture;

        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
        public static string EscapeURL(string s, Encoding e) => System.Web.HttpUtility.UrlEncode(s, e);

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        readonly UnityWebRequest request;
        internal DownloadHandler(UnityWebRequest request) { this.request = request; }
        public string text => request.transfer != null && request.transfer.isDone ? request.transfer.text : "";
    }

    public class UnityWebRequest
    {
        readonly string url;
        internal WebTransfer transfer;

        UnityWebRequest(string url) { this.url = url; downloadHandler = new DownloadHandler(this); }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public DownloadHandler downloadHandler { get; }
        bool done => transfer != null && transfer.isDone;
        // A network failure (no reply); an HTTP error status is not one.
        public bool isError => done && transfer.networkError;
        public long responseCode => done ? transfer.responseCode : 0;

        public AsyncOperation Send()
        {
            transfer ??= new WebTransfer(url, null);
            return new AsyncOperation(() => transfer.isDone);
        }
    }
}
