/*
 * Parses the command line, starts the ranking server at the URL read from the game's
 * StreamingAssets setting, runs the script or standard input through a Host, and exits with 1 if
 * Engine recorded any error. A flag that takes a value needs one after it, and any other word is
 * taken as the script path, with the last such word winning. The server is disposed when Main
 * returns.
 */
using System;
using System.IO;

namespace Player
{
    // dotnet run --project Player -- [script.txt] [--data <folder>] [--ranking <file>] [--platform android]
    public static class Program
    {
        public static int Main(string[] args)
        {
            string script = null;
            string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
            string ranking = Path.Combine(Directory.GetCurrentDirectory(), "ranking.json");
            UnityEngine.RuntimePlatform platform = UnityEngine.RuntimePlatform.LinuxPlayer;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    // A flag with no value after it falls through to the else branch and becomes
                    // the script path.
                    data = args[++i];
                }
                else if (args[i] == "--ranking" && i + 1 < args.Length)
                {
                    ranking = args[++i];
                }
                else if (args[i] == "--platform" && i + 1 < args.Length)
                {
                    // Any platform value other than android means LinuxPlayer.
                    platform = args[++i] == "android" ? UnityEngine.RuntimePlatform.Android : UnityEngine.RuntimePlatform.LinuxPlayer;
                }
                else
                {
                    script = args[i];
                }
            }
            using RankingServer.Server server = StartRankingServer(Path.GetFullPath(ranking));
            Host host = new Host(data, Console.WriteLine, platform);
            using (TextReader input = script != null ? File.OpenText(script) : Console.In)
            {
                host.Run(input);
            }
            // Exit code 1 when Engine recorded any error, otherwise 0.
            return host.Errors > 0 ? 1 : 0;
        }

        // The ranking server's stand-in on the address the game's setting gives; when another
        // Player already serves it, that one is used.
        private static RankingServer.Server StartRankingServer(string file)
        {
            // The settings file must exist and hold a Url property; otherwise this throws before
            // the game starts.
            string conf = File.ReadAllText(Path.Combine(UnityEngine.Engine.AssetsPath, "StreamingAssets", "ranking_server.json"));
            string url = Newtonsoft.Json.Linq.JObject.Parse(conf)["Url"].ToString();
            try
            {
                return new RankingServer.Server(url, file);
            }
            catch (System.Net.HttpListenerException)
            {
                // A listener failure means the address is already taken; null is returned, the
                // using statement skips disposing it, and the game talks to the Player already
                // serving it.
                return null;
            }
        }
    }
}
