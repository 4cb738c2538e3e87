// Stand-in for the BestHTTP client: a request sent with System.Net.Http, whose callback is
// delivered on the engine stand-in's frame loop, as BestHTTP delivers it on Unity's main thread.
// The stand-in waits for the reply in Send (the callback still comes on the frame loop), so a run
// is the same whatever the network's speed. It reaches only this machine: a host the code names is
// sent to the address HTTPManager.Hosts gives it, and a host not listed there is unreachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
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
            HTTPResponse response = null;
            try
            {
                Uri target = HTTPManager.Hosts.TryGetValue(uri.Host, out string local)
                    ? new Uri(new Uri(local), uri.PathAndQuery)
                    : uri;
                if (!target.IsLoopback)
                {
                    throw new HttpRequestException("no route to " + uri.Host + " from this machine (HTTPManager.Hosts)");
                }
                using (SocketsHttpHandler handler = new SocketsHttpHandler { ConnectTimeout = ConnectTimeout })
                using (HttpClient client = new HttpClient(handler) { Timeout = Timeout })
                using (HttpResponseMessage reply = client.Send(new HttpRequestMessage(HttpMethod.Get, target)))
                using (MemoryStream body = new MemoryStream())
                {
                    reply.Content.ReadAsStream().CopyTo(body);
                    response = new HTTPResponse
                    {
                        Data = body.ToArray(),
                        IsSuccess = reply.IsSuccessStatusCode,
                    };
                    State = HTTPRequestStates.Finished;
                }
            }
            catch (OperationCanceledException e)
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
            return this;
        }
    }

    // BestHTTP's global settings; Hosts is the stand-in's own: host name -> base address on this
    // machine (e.g. "http://127.0.0.1:5000/"), as a device's hosts file would point it.
    public static class HTTPManager
    {
        public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();
    }
}
