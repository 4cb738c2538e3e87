// Stand-in for the recommended-games feed server: an HTTP server on this machine serving the files
// of a folder. The feed's address (any path under /ads/, whatever its query) answers with
// feed.json, where "{feed}" stands for the server's own address so its image links point back
// here; any other path is the file of that name (the item images). A missing file is a 404. Each
// request's path and query is kept in Requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace AdFeed
{
    public sealed class FeedServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        public readonly List<string> Requests = new List<string>();

        public FeedServer(string folder)
        {
            this.folder = folder;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(Serve);
        }

        public string Address { get; }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                lock (Requests)
                {
                    Requests.Add(context.Request.Url.PathAndQuery);
                }
                string file = path.StartsWith("/ads/")
                    ? Path.Combine(folder, "feed.json")
                    : Path.Combine(folder, path.TrimStart('/'));
                byte[] body = new byte[0];
                if (File.Exists(file))
                {
                    body = file.EndsWith(".json")
                        ? Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{feed}", Address.TrimEnd('/')))
                        : File.ReadAllBytes(file);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
