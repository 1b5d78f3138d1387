// Stand-in for the Unity engine: WWW, a web request made in the background (HTTP through HttpClient, file:// read from disk); a coroutine can wait on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : AsyncOperation
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        byte[] data = new byte[0];
        string err;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Task.Run(() => Fetch(url, postData, headers));
        }

        /// <summary>
        /// Unity's WWW also has progress and responseHeaders, which are absent here.
        /// </summary>
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        void Fetch(string url, byte[] postData, Dictionary<string, string> requestHeaders)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    data = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                string contentType = null;
                if (requestHeaders != null)
                    foreach (KeyValuePair<string, string> h in requestHeaders)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult())
                {
                    data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                err = e.GetBaseException().Message;
            }
            finally
            {
                Complete();
            }
        }
    }
}
