// Stand-ins for the engine's Animator (logs the triggers set), AudioSource (keeps clip and volume, logs
// what played) and WWW (hands the request on to HttpClient).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// Only logs the trigger, unlike Unity, which sets it on the animator controller.
        /// </summary>
        public void SetTrigger(string name) { Engine.Log("animator " + gameObject.name + ": " + name); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() { Record(clip, volume); }
        public void PlayOneShot(AudioClip shot, float volumeScale = 1) { Record(shot, volumeScale); }

        void Record(AudioClip c, float v)
        {
            Engine.Log(string.Format(System.Globalization.CultureInfo.InvariantCulture, "sound {0}: {1} at {2:0.0}", gameObject.name, c == null ? "(none)" : c.name, v));
        }
    }

    /// <summary>Requests run when the WWW is made; a coroutine that yields it resumes on the next frame.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; }

        /// <summary>
        /// Sends the request synchronously, before the constructor returns, and passes on only the
        /// Content-Type header. Unity's WWW sends in the background and passes on all the given
        /// headers.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
            string type;
            if (headers.TryGetValue("Content-Type", out type)) request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
            try
            {
                using (HttpResponseMessage response = client.Send(request))
                {
                    text = response.Content.ReadAsStringAsync().Result;
                    responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var h in response.Headers.Concat(response.Content.Headers))
                        responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                text = string.Empty;
                error = e.Message;
            }
        }
    }
}
