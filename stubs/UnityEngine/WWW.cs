// Stand-in for Unity's WWW and WWWForm: a real HTTP request (a form POST when a form is given),
// finished when the constructor returns. The scheme, host and port written in the game's URLs are
// replaced by the setting GAME_SERVER (default 127.0.0.1:3001), so the address in the code is never
// called.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }
    }

    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            string target = "http://" + (string.IsNullOrEmpty(server) ? "127.0.0.1:3001" : server) + new Uri(url).PathAndQuery;
            try
            {
                HttpResponseMessage response = form == null
                    ? client.GetAsync(target).GetAwaiter().GetResult()
                    : client.PostAsync(target, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
            {
                error = e.Message;
            }
            isDone = true;
        }

        public bool isDone { get; }

        public string error { get; }

        public string text { get; } = "";
    }
}
