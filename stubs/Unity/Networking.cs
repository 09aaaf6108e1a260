/*
 * Stand-in for the Unity engine, which cannot be had here (a whole engine is not rebuilt).
 * This file stands in for its networking (UnityEngine.Networking): a web request makes a real
 * HTTP GET with .NET's HttpClient, run as a Task that the frames poll. When the environment
 * setting UNITY_WEB_HOST (e.g. http://127.0.0.1:8765) is set, it replaces the scheme, host and port
 * of every request, keeping path and query. It holds only the members the game calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private Dictionary<string, string> responseHeaders;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; set; }

        /// <summary>Seconds; 0 means no timeout.</summary>
        public int timeout { get; set; }

        public long responseCode { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError => responseCode >= 400;

        public string error { get; private set; }

        /// <summary>Starts the GET; a coroutine can yield on the operation until it is done.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string host = Environment.GetEnvironmentVariable("UNITY_WEB_HOST");
            Task task = Task.Run(() => Send(host));
            return new UnityWebRequestAsyncOperation { webRequest = this, m_Task = task };
        }

        /// <summary>The response headers (content headers too), by case-insensitive name; null before a response.</summary>
        public Dictionary<string, string> GetResponseHeaders() => responseHeaders;

        /// <summary>The response is released as soon as it is read, so there is nothing left to free.</summary>
        public void Dispose() { }

        private async Task Send(string host)
        {
            using var cancel = new CancellationTokenSource();
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            try
            {
                var target = new Uri(url);
                if (!string.IsNullOrEmpty(host))
                {
                    var to = new Uri(host);
                    target = new UriBuilder(target) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri;
                }
                using HttpResponseMessage response = await client.GetAsync(target, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var header in response.Headers.Concat(response.Content.Headers))
                    headers[header.Key] = string.Join(", ", header.Value);
                responseHeaders = headers;
                responseCode = (int)response.StatusCode;
                if (isHttpError) error = "HTTP/" + response.Version + " " + responseCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is OperationCanceledException ? "Request timeout"
                    : e is HttpRequestException { HttpRequestError: HttpRequestError.NameResolutionError } ? "Cannot resolve destination host"
                    : e is HttpRequestException ? "Cannot connect to destination host"
                    : e.Message;
            }
        }
    }
}
