// Stand-in for UnityEngine (Unity engine): WWW (HTTP GET) and Ping. No outside address is reached: a WWW only
// fetches when its host is mapped in WWW.HostMap to a local "127.0.0.1:port" and the device is online (plain HTTP to that
// local replacement, for an http or https URL alike); otherwise it fails at once.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        // host (as in the requested URL) -> "127.0.0.1:port" of a local replacement server.
        public static Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public WWW(string url)
        {
            this.url = url;
            text = "";
            bytes = new byte[0];
            Fetch();
            isDone = true;
        }

        public string url { get; }
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0f;
        public override bool keepWaiting => !isDone;

        private void Fetch()
        {
            Uri uri;
            string local;
            if (Application.internetReachability == NetworkReachability.NotReachable
                || !Uri.TryCreate(url, UriKind.Absolute, out uri) || !HostMap.TryGetValue(uri.Host, out local))
            {
                error = "offline";
                return;
            }
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, "http://" + local + uri.PathAndQuery);
                using (HttpResponseMessage response = s_Client.Send(request))
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    text = System.Text.Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e is TaskCanceledException || e is OperationCanceledException ? "timeout" : e.Message;
            }
        }

        public void Dispose() { }
    }

    // No network: the ping ends at once without a time.
    public class Ping
    {
        public Ping(string address) { ip = address; }
        public string ip { get; }
        public bool isDone => true;
        public int time => -1;
    }
}
