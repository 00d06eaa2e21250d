// Stand-in for UnityWebRequest, done for real with HttpClient. Every request is logged (method, URL, body) and sent
// to the server that the environment variable STUB_WEB_BASE names (e.g. http://127.0.0.1:8080), keeping the path
// and query, so that no run reaches the hosts that the code names; without it the request fails at once.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = string.Empty;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest m_request;
        public override bool isDone => m_request.isDone;
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static readonly HttpClient s_client = new HttpClient();
        private readonly string m_body;
        private readonly string m_contentType;
        private volatile bool m_done;

        public string url { get; }
        public string method { get; }
        public int timeout { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone => m_done;

        private UnityWebRequest(string url, string method, string body, string contentType)
        {
            this.url = url;
            this.method = method;
            m_body = body;
            m_contentType = contentType;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", null, null);
        public static UnityWebRequest Post(string uri, string postData, string contentType) => new UnityWebRequest(uri, "POST", postData, contentType);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            lock (typeof(UnityWebRequest))
                System.Console.Out.WriteLine($"[UnityWebRequest] {method} {url}" + (m_body != null ? $" {m_body}" : string.Empty));
            _ = SendAsync();
            return new UnityWebRequestAsyncOperation { m_request = this };
        }

        private async Task SendAsync()
        {
            try
            {
                string webBase = Environment.GetEnvironmentVariable("STUB_WEB_BASE");
                if (string.IsNullOrEmpty(webBase))
                {
                    Finish(Result.ConnectionError, 0, "Cannot connect to destination host (STUB_WEB_BASE is not set)", string.Empty);
                    return;
                }
                var target = new Uri(new Uri(webBase), new Uri(url).PathAndQuery);
                using var message = new HttpRequestMessage(new HttpMethod(method), target);
                if (m_body != null) message.Content = new StringContent(m_body, Encoding.UTF8, m_contentType);
                using var cancel = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan);
                using HttpResponseMessage response = await s_client.SendAsync(message, cancel.Token);
                string text = await response.Content.ReadAsStringAsync();
                int code = (int)response.StatusCode;
                Finish(response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError, code, response.IsSuccessStatusCode ? null : $"HTTP/1.1 {code}", text);
            }
            catch (Exception ex)
            {
                Finish(Result.ConnectionError, 0, ex is OperationCanceledException ? "Request timeout" : ex.Message, string.Empty);
            }
        }

        private void Finish(Result outcome, long code, string message, string text)
        {
            result = outcome;
            responseCode = code;
            error = message;
            downloadHandler.text = text;
            m_done = true;
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Dispose releases the resources the request and its
        /// handlers hold.
        /// </summary>
        public void Dispose() { }
    }
}
