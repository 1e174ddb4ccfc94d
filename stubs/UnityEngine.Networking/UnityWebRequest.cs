// Stand-in for UnityEngine.Networking.UnityWebRequest on .NET's HttpClient; a "file://" URI reads the
// local file. The request runs on the thread pool and its outcome is taken over on the main loop (frame
// hook), where the operation finishes, so a coroutine that yields it resumes on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        public byte[] data => bytes;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public bool isDone { get; internal set; }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where disposing a download handler frees its
        /// native buffer.
        /// </summary>
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public byte[] data => payload;
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        private CancellationTokenSource cancel;
        private volatile bool aborted;
        private Task<Outcome> running;
        private UnityWebRequestAsyncOperation operation;

        private sealed class Outcome
        {
            public long Code;
            public byte[] Body;
            public string Error;
            public Result Result;
        }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);

        // The form data is URL-encoded, as the engine does for this overload.
        public static UnityWebRequest Post(string uri, string postData)
        {
            var upload = new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? ""))) { contentType = "application/x-www-form-urlencoded" };
            return new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), upload);
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a request header with a null or empty name");
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be changed");
            headers[name] = value ?? "";
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; it cannot be sent again");
            operation = new UnityWebRequestAsyncOperation(this);
            cancel = new CancellationTokenSource();
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            string target = url, verb = method;
            var sentHeaders = new Dictionary<string, string>(headers);
            byte[] payload = uploadHandler?.payload;
            if (uploadHandler?.contentType != null && !sentHeaders.ContainsKey("Content-Type")) sentHeaders["Content-Type"] = uploadHandler.contentType;
            CancellationToken token = cancel.Token;
            running = Task.Run(() => Run(target, verb, sentHeaders, payload, token));
            EngineLoop.FrameHook += Poll;
            return operation;
        }

        // Stops a request that is still running; it ends with a connection error.
        public void Dispose()
        {
            // This only cancels a request that is still running. Unlike Unity, it does not dispose
            // the download and upload handlers, and a finished request is left as it is.
            if (running == null || running.IsCompleted) return;
            aborted = true;
            cancel.Cancel();
        }

        private async Task<Outcome> Run(string target, string verb, Dictionary<string, string> sentHeaders, byte[] payload, CancellationToken token)
        {
            try
            {
                var uri = new Uri(target);
                if (uri.IsFile)
                    return new Outcome { Body = await File.ReadAllBytesAsync(uri.LocalPath, token), Result = Result.Success };
                using var message = new HttpRequestMessage(new HttpMethod(verb), uri);
                if (payload != null) message.Content = new ByteArrayContent(payload);
                foreach (KeyValuePair<string, string> h in sentHeaders)
                {
                    if (message.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                    message.Content ??= new ByteArrayContent(Array.Empty<byte>());
                    message.Content.Headers.Remove(h.Key);
                    message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using HttpResponseMessage response = await client.SendAsync(message, token);
                byte[] body = await response.Content.ReadAsByteArrayAsync(token);
                int code = (int)response.StatusCode;
                if (code < 400) return new Outcome { Code = code, Body = body, Result = Result.Success };
                return new Outcome
                {
                    Code = code, Body = body, Result = Result.ProtocolError,
                    Error = $"HTTP/{response.Version.Major}.{response.Version.Minor} {code} {response.ReasonPhrase}"
                };
            }
            catch (OperationCanceledException)
            {
                return new Outcome { Result = Result.ConnectionError, Error = aborted ? "Request aborted" : "Request timeout" };
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException s && s.SocketErrorCode == SocketError.HostNotFound)
            {
                return new Outcome { Result = Result.ConnectionError, Error = "Cannot resolve destination host" };
            }
            catch (Exception)
            {
                return new Outcome { Result = Result.ConnectionError, Error = "Cannot connect to destination host" };
            }
        }

        // On the main loop: takes over the finished request's outcome and completes the operation.
        private void Poll(float deltaTime, float unscaledDeltaTime)
        {
            if (!running.IsCompleted) return;
            EngineLoop.FrameHook -= Poll;
            Outcome outcome = running.Result;
            responseCode = outcome.Code;
            error = outcome.Error;
            result = outcome.Result;
            if (downloadHandler != null)
            {
                downloadHandler.bytes = outcome.Body;
                downloadHandler.isDone = true;
            }
            isDone = true;
            cancel.Dispose();
            operation.Finish();
        }
    }
}
