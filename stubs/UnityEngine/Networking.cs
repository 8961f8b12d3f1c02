// Stand-in for the Unity engine (not the real product): UnityWebRequest, WWW and WWWForm, handed on to .NET's HttpClient (file:// urls read the file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// UnityWebRequest, WWW and WWWForm are imitated by running each request once on a worker
    /// thread and publishing the whole answer at the end, so progress values only jump from 0 to 1.
    /// </summary>
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }

    public class WWWForm
    {
        /// <summary>
        /// Nothing here can add an entry to this list, so it stays empty: data is an empty array
        /// and headers always says form-urlencoded. Unity's WWWForm fills its fields through
        /// AddField and AddBinaryData.
        /// </summary>
        readonly List<(string name, byte[] data, string fileName, string mime)> fields = new List<(string, byte[], string, string)>();
        bool Multipart { get { return fields.Any(f => f.fileName != null); } }
        const string Boundary = "----UnityFormBoundary7MA4YWxkTrZu0gW";
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", Multipart ? "multipart/form-data; boundary=\"" + Boundary + "\"" : "application/x-www-form-urlencoded" } }; }
        }
        public byte[] data
        {
            get
            {
                if (!Multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.name) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(f.data)))));
                var ms = new MemoryStream();
                foreach (var f in fields)
                {
                    string head = "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.fileName != null ? "; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime : "") + "\r\n\r\n";
                    byte[] h = Encoding.UTF8.GetBytes(head);
                    ms.Write(h, 0, h.Length); ms.Write(f.data, 0, f.data.Length); ms.Write(new byte[] { 13, 10 }, 0, 2);
                }
                byte[] end = Encoding.UTF8.GetBytes("--" + Boundary + "--\r\n");
                ms.Write(end, 0, end.Length);
                return ms.ToArray();
            }
        }
    }

    /// <summary>The old download object: starts at once; yield it in a coroutine to wait for it.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest request;
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = new Networking.UnityWebRequest(url, postData == null ? "GET" : "POST") { downloadHandler = new Networking.DownloadHandlerBuffer() };
            if (postData != null) request.uploadHandler = new Networking.UploadHandlerRaw(postData);
            if (headers != null) foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            request.SendWebRequest();
        }
        public string url { get { return request.url; } }
        public bool isDone { get { return request.isDone; } }
        public float progress { get { return request.downloadProgress; } }
        public float uploadProgress { get { return request.uploadProgress; } }
        public string error { get { return request.isDone ? request.error : null; } }
        public byte[] bytes { get { return request.downloadHandler.data ?? new byte[0]; } }
        public string text { get { return request.downloadHandler.text ?? ""; } }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public AudioClip GetAudioClip() { return GetAudioClip(false, false, AudioType.UNKNOWN); }
        public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(threeD, false, AudioType.UNKNOWN); }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD, stream, AudioType.UNKNOWN); }
        /// <summary>A blank clip named after the url: sound is not decoded here.</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return error == null ? AudioClip.Create(Path.GetFileName(url), 0, 1, 44100, stream) : null;
        }
        public AssetBundle assetBundle { get { return AssetBundle.LoadFromMemory(bytes); } }
        public override bool keepWaiting { get { return !request.isDone; } }
        public void Dispose() { request.Dispose(); }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return webRequest.isDone; } }
        public override float progress { get { return webRequest.downloadProgress; } }
    }

    public abstract class DownloadHandler : IDisposable
    {
        internal byte[] received;
        public bool isDone { get; internal set; }
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }
        protected virtual byte[] GetData() { return received; }
        protected virtual string GetText() { byte[] d = GetData(); return d == null ? null : Encoding.UTF8.GetString(d); }
        public virtual void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        internal readonly string path;
        public DownloadHandlerFile(string path) { this.path = path; }
    }

    public abstract class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public byte[] data { get { return payload; } }
        public string contentType { get; set; }
        public float progress { get; internal set; }
        public virtual void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    /// <summary>Sends with .NET's HttpClient on a worker thread; the game polls isDone (or yields the operation) from its coroutines.</summary>
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbCREATE = "CREATE", kHttpVerbDELETE = "DELETE";
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None, AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> responseHeaders;
        CancellationTokenSource cancel;
        volatile bool done;
        int sentFrame;
        UnityWebRequestAsyncOperation operation;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.ToString(); }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        /// <summary>As in the engine, an answer is seen at the earliest in the frame after the one it was sent in.</summary>
        public bool isDone { get { return done && Time.frameCount > sentFrame; } }
        public Result result { get; private set; }
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        /// <summary>
        /// There is no partial progress: the value is 0 while the request runs and 1 once Finish
        /// has run. The 0.5 shows only in the instant between setting received and setting done.
        /// Unity reports the fraction received so far.
        /// </summary>
        public float downloadProgress { get { return done ? 1f : downloadHandler?.received != null ? 0.5f : 0f; } }
        /// <summary>
        /// The upload reports 0 until the whole request finishes and then 1, with nothing in
        /// between, unlike Unity's running upload fraction.
        /// </summary>
        public float uploadProgress { get { return done || uploadHandler == null ? (done ? 1f : 0f) : uploadHandler.progress; } }

        public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }
        public string GetRequestHeader(string name) { return requestHeaders.TryGetValue(name, out string v) ? v : null; }
        public string GetResponseHeader(string name)
        {
            if (responseHeaders == null) return null;
            foreach (var p in responseHeaders) if (string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)) return p.Value;
            return null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent.");
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            cancel = new CancellationTokenSource();
            sentFrame = Time.frameCount;
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            Task.Run(() => Send(cancel.Token));
            return operation;
        }
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        async Task Send(CancellationToken token)
        {
            try
            {
                var target = new Uri(url);
                if (target.IsFile)
                {
                    byte[] fileData = File.ReadAllBytes(target.LocalPath);
                    Finish(200, fileData, new Dictionary<string, string>(), null, Result.Success);
                    return;
                }
                using (var message = new HttpRequestMessage(new HttpMethod(method), target))
                {
                    if (uploadHandler?.payload != null)
                    {
                        message.Content = new ByteArrayContent(uploadHandler.payload);
                        string ct = GetRequestHeader("Content-Type") ?? uploadHandler.contentType ?? "application/octet-stream";
                        message.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
                    }
                    foreach (var h in requestHeaders)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                        if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) message.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    using (HttpResponseMessage response = await client.SendAsync(message, token).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        foreach (var h in response.Headers.Concat(response.Content.Headers)) headers[h.Key] = string.Join(", ", h.Value);
                        int code = (int)response.StatusCode;
                        bool ok = code < 400;
                        Finish(code, body, headers, ok ? null : "HTTP/1.1 " + code + " " + response.ReasonPhrase, ok ? Result.Success : Result.ProtocolError);
                    }
                }
            }
            catch (OperationCanceledException) when (timeout > 0 && !aborted) { Finish(0, null, null, "Request timeout", Result.ConnectionError); }
            catch (OperationCanceledException) { Finish(0, null, null, "Request aborted", Result.ConnectionError); }
            catch (Exception ex) { Finish(0, null, null, ex.InnerException?.Message ?? ex.Message, Result.ConnectionError); }
        }

        void Finish(long code, byte[] body, Dictionary<string, string> headers, string err, Result res)
        {
            if (done) return;
            responseCode = code;
            responseHeaders = headers;
            error = err;
            result = res;
            if (downloadHandler != null)
            {
                downloadHandler.received = body;
                // The file is written in one go after the full body has arrived, and the body
                // stays in received as well. Unity's DownloadHandlerFile streams to disk as data
                // comes in.
                if (downloadHandler is DownloadHandlerFile f && body != null) File.WriteAllBytes(f.path, body);
                downloadHandler.isDone = true;
            }
            if (uploadHandler != null) uploadHandler.progress = 1f;
            done = true;
            operation?.Complete();
        }

        bool aborted;
        public void Abort() { aborted = true; cancel?.Cancel(); }
        public void Dispose()
        {
            if (!done) Abort();
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }
    }
}
