// Stand-in for UnityHTTP's Request (namespace HTTP; the library is not here): real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
    /// <summary>
    /// Send starts the request in the background; isDone waits for it to end (as the WWW stand-in
    /// does), so frames never see a half-done request and runs repeat exactly. response then holds
    /// the answer, or stays null when no answer came (connection failed).
    /// </summary>
    public class Request
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public string method;

        public Uri uri;

        public byte[] bytes;

        public Response response;

        private Task task;

        private int sentFrame;

        /// <summary>Never in the frame that sent it: an answer comes over the network, as in Unity.</summary>
        public bool isDone
        {
            get { return task == null || (UnityEngine.Time.frameCount > sentFrame && task.Wait(TimeSpan.FromSeconds(30))); }
        }

        public Request(string method, string uri)
        {
            this.method = method;
            this.uri = new Uri(uri);
        }

        public Request(string method, string uri, byte[] bytes)
            : this(method, uri)
        {
            this.bytes = bytes;
        }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void Send()
        {
            response = null;
            sentFrame = UnityEngine.Time.frameCount;
            task = Task.Run(() =>
            {
                try
                {
                    HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri);
                    if (bytes != null)
                    {
                        message.Content = new ByteArrayContent(bytes);
                    }
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        {
                            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage answer = client.Send(message))
                    {
                        response = new Response((int)answer.StatusCode, answer.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
                    }
                }
                catch (Exception)
                {
                    response = null;
                }
            });
        }
    }
}
