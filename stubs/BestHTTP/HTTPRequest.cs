// Stand-in for the BestHTTP client: a request sent with System.Net.Http, whose callback is
// delivered on the engine stand-in's frame loop, as BestHTTP delivers it on Unity's main thread.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut,
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public byte[] Data { get; internal set; }
        public bool IsSuccess { get; internal set; }

        public string DataAsText
        {
            get { return System.Text.Encoding.UTF8.GetString(Data); }
        }
    }

    public class HTTPRequest
    {
        private readonly Uri uri;
        private readonly OnRequestFinishedDelegate callback;

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.callback = callback;
        }

        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }
        public bool DisableCache { get; set; }
        public bool EnableTimoutForStreaming { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Processing;
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                try
                {
                    using (HttpClient client = new HttpClient { Timeout = Timeout })
                    using (HttpResponseMessage reply = await client.GetAsync(uri))
                    {
                        response = new HTTPResponse
                        {
                            Data = await reply.Content.ReadAsByteArrayAsync(),
                            IsSuccess = reply.IsSuccessStatusCode,
                        };
                        State = HTTPRequestStates.Finished;
                    }
                }
                catch (TaskCanceledException e)
                {
                    Exception = e;
                    State = HTTPRequestStates.TimedOut;
                }
                catch (Exception e)
                {
                    Exception = e;
                    State = HTTPRequestStates.Error;
                }
                Engine.Post(() => callback(this, response));
            });
            return this;
        }
    }
}
