// Stand-in for the Unity engine (UnityEngine): WWW, http(s) GET (to UNITY_WWW_SERVER when set) and file:// reads.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Starts an http(s) GET at construction, sent to Engine.wwwServer's root with the same path
    /// and query when that is set; other URLs are read as files on first access.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string url;
        readonly Task<HttpResponseMessage> request;
        byte[] data;
        string failure;
        bool finished;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                string target = url;
                if (!string.IsNullOrEmpty(Engine.wwwServer))
                    target = Engine.wwwServer.TrimEnd('/') + new Uri(url).PathAndQuery;
                request = client.GetAsync(target);
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        // The request completes within the frame that first asks, so game time never waits on the network.
        void Finish()
        {
            if (finished)
                return;
            finished = true;
            try
            {
                if (request == null)
                    data = File.ReadAllBytes(new Uri(url).LocalPath);
                else
                {
                    HttpResponseMessage response = request.GetAwaiter().GetResult();
                    data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        /// <summary>
        /// Blocks and always gives true, unlike Unity, where isDone reports false while loading.
        /// </summary>
        public bool isDone { get { Finish(); return true; } }
        public string error { get { Finish(); return failure; } }
        public string text { get { Finish(); return data == null ? "" : Encoding.UTF8.GetString(data); } }
    }
}
