// Stand-in for Unity's WWW (UnityEngine), written for this project; not Unity's code.
// It does a real HTTP GET (System.Net.Http) on a background task.
// Setting: the environment variable UNITY_STANDIN_HOSTS = "hostname=127.0.0.1:port,host2=localhost" rewrites the
// URL's host (and port, when given) before the request, so that a test can point the game's config host at a
// local server. A coroutine that yields a WWW resumes on the first frame after it was yielded, and that frame
// waits for the reply (at most the 20 s timeout), so that a run repeats.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task task;
        byte[] _bytes = new byte[0];

        public WWW(string url)
        {
            string target = Rewrite(url);
            task = Task.Run(() => Fetch(target));
        }

        async Task Fetch(string url)
        {
            try
            {
                using HttpResponseMessage response = await client.GetAsync(url);
                _bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        static string Rewrite(string url)
        {
            string setting = Environment.GetEnvironmentVariable("UNITY_STANDIN_HOSTS");
            if (string.IsNullOrEmpty(setting) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return url;
            foreach (string pair in setting.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                if (kv.Length != 2 || !kv[0].Trim().Equals(uri.Host, StringComparison.OrdinalIgnoreCase))
                    continue;
                string[] hostPort = kv[1].Trim().Split(':');
                var builder = new UriBuilder(uri) { Host = hostPort[0] };
                if (hostPort.Length > 1)
                    builder.Port = int.Parse(hostPort[1]);
                return builder.Uri.ToString();
            }
            return url;
        }

        internal void Wait()
        {
            task.Wait();
        }

        public string error { get; private set; }

        public string text => Encoding.UTF8.GetString(_bytes);

        // Images are not decoded (a Texture2D here holds no pixels).
        public Texture2D texture => new Texture2D(8, 8, TextureFormat.RGB24, false);
    }
}
