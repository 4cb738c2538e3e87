// Stand-in for the game's ranking server (a data store of score records per class, e.g.
// "HighScore1".."HighScore4"): a small HTTP server on this machine that keeps the records in a JSON
// file and answers the top of a class and a record's rank. Requests (GET, JSON replies):
//   /classes/<class>/save?id=<objectId>&name=<nickName>&score=<n>  -> {"objectId": "..."}
//       (no or unknown id: a new record)
//   /classes/<class>/top?limit=<n>                                 -> {"results": [{"nickName", "scoreNum"}]}
//   /classes/<class>/rank?id=<objectId>                            -> {"rank": n} (1 + records with a higher score)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace RankingServer
{
    public sealed class Record
    {
        public string objectId;
        public string nickName;
        public int scoreNum;
    }

    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string file;
        private readonly object gate = new object();

        // Serves the given address prefix (e.g. "http://127.0.0.1:18090/"), keeping records in file.
        public Server(string prefix, string file)
        {
            this.file = file;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                int status = 200;
                try
                {
                    lock (gate)
                    {
                        body = Answer(context.Request.Url);
                    }
                }
                catch (Exception e)
                {
                    status = 400;
                    body = JsonConvert.SerializeObject(new { error = e.Message });
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Answer(Uri url)
        {
            string[] path = url.AbsolutePath.Trim('/').Split('/');
            if (path.Length != 3 || path[0] != "classes")
            {
                throw new ArgumentException("unknown request " + url.AbsolutePath);
            }
            Dictionary<string, string> query = url.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=', 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            Dictionary<string, List<Record>> store = Load();
            if (!store.TryGetValue(path[1], out List<Record> records))
            {
                records = new List<Record>();
                store[path[1]] = records;
            }
            string id = query.TryGetValue("id", out string i) ? i : "";
            switch (path[2])
            {
                case "save":
                    Record record = records.FirstOrDefault(r => r.objectId == id);
                    if (record == null)
                    {
                        record = new Record { objectId = Guid.NewGuid().ToString("N").Substring(0, 10) };
                        records.Add(record);
                    }
                    record.nickName = query["name"];
                    record.scoreNum = int.Parse(query["score"]);
                    File.WriteAllText(file, JsonConvert.SerializeObject(store, Formatting.Indented));
                    return JsonConvert.SerializeObject(new { objectId = record.objectId });
                case "top":
                    int limit = int.Parse(query["limit"]);
                    return JsonConvert.SerializeObject(new { results = records.OrderByDescending(r => r.scoreNum).Take(limit).Select(r => new { r.nickName, r.scoreNum }) });
                case "rank":
                    Record mine = records.First(r => r.objectId == id);
                    return JsonConvert.SerializeObject(new { rank = 1 + records.Count(r => r.scoreNum > mine.scoreNum) });
            }
            throw new ArgumentException("unknown request " + url.AbsolutePath);
        }

        private Dictionary<string, List<Record>> Load()
        {
            return File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, List<Record>>>(File.ReadAllText(file))
                : new Dictionary<string, List<Record>>();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
