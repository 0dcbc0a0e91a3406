// Stand-in for the Unity engine: WWW. Real HTTP through one shared HttpClient. The game server's
// prefix https://game-server.example/ goes to the setting GAME_SERVER_URL; any other http(s) host
// fails at once, as on a phone that reaches nothing but the game's server; file:// reads a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public const string GameServerPrefix = "https://game-server.example/";

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private static readonly List<Task> inFlight = new List<Task>();

        private readonly object gate = new object();
        private readonly string requestUrl;
        private readonly string localFile;
        private bool done;
        private string failure;
        private byte[] body;

        public WWW(string url) : this(url, null, null)
        {
        }

        // A POST when postData is given, else a GET; the headers are sent with it.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                localFile = LocalPath(url);
                if (!File.Exists(localFile))
                {
                    failure = "Couldn't open file " + localFile;
                }
                done = true;
                return;
            }
            Uri target = MapUrl(url);
            if (target == null)
            {
                failure = "Cannot resolve destination host";
                done = true;
                return;
            }
            HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) && request.Content != null)
                    {
                        request.Content.Headers.Remove(header.Key);
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }
            Task task = Send(request);
            lock (inFlight)
            {
                inFlight.Add(task);
            }
        }

        private static string LocalPath(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile)
            {
                return uri.LocalPath;
            }
            return url.Substring("file://".Length);
        }

        private static Uri MapUrl(string url)
        {
            if (url == null)
            {
                return null;
            }
            if (url.StartsWith(GameServerPrefix, StringComparison.Ordinal))
            {
                string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                if (string.IsNullOrEmpty(server))
                {
                    return null;
                }
                if (!server.EndsWith("/", StringComparison.Ordinal))
                {
                    server += "/";
                }
                Uri mapped;
                return Uri.TryCreate(server + url.Substring(GameServerPrefix.Length), UriKind.Absolute, out mapped) ? mapped : null;
            }
            return null;
        }

        private async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    byte[] received = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    lock (gate)
                    {
                        body = received;
                        int code = (int)response.StatusCode;
                        if (code < 200 || code > 299)
                        {
                            failure = code + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (TaskCanceledException)
            {
                lock (gate)
                {
                    failure = "Request timeout";
                }
            }
            catch (Exception)
            {
                lock (gate)
                {
                    failure = "Cannot connect to destination host";
                }
            }
            finally
            {
                lock (gate)
                {
                    done = true;
                }
                request.Dispose();
            }
        }

        // Called by the frame loop so that an answer always arrives on the next frame.
        internal static void WaitForPending(TimeSpan limit)
        {
            Task[] tasks;
            lock (inFlight)
            {
                inFlight.RemoveAll(t => t.IsCompleted);
                tasks = inFlight.ToArray();
            }
            if (tasks.Length > 0)
            {
                Task.WaitAll(tasks, limit);
            }
        }

        public bool isDone
        {
            get
            {
                lock (gate)
                {
                    return done;
                }
            }
        }

        public string error
        {
            get
            {
                lock (gate)
                {
                    return done ? failure : null;
                }
            }
        }

        public byte[] bytes
        {
            get
            {
                if (localFile != null)
                {
                    return File.Exists(localFile) ? File.ReadAllBytes(localFile) : new byte[0];
                }
                lock (gate)
                {
                    return done && body != null ? body : new byte[0];
                }
            }
        }

        public string text
        {
            get
            {
                string result = Encoding.UTF8.GetString(bytes);
                if (result.Length > 0 && result[0] == '\uFEFF')
                {
                    result = result.Substring(1);
                }
                return result;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D result = new Texture2D(2, 2);
                result.LoadImage(bytes);
                return result;
            }
        }

        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            // The clip carries only a name taken from the file path or URL, and both arguments are
            // ignored; unlike Unity, the downloaded bytes are never decoded into audio.
            AudioClip clip = new AudioClip();
            string path = localFile ?? requestUrl ?? string.Empty;
            clip.name = Path.GetFileNameWithoutExtension(path);
            return clip;
        }

        /// <summary>
        /// Disposing does nothing in this stub: a request in flight keeps running and its result
        /// still arrives, whereas Unity's Dispose aborts the download and frees its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
