using System;
using System.IO;

namespace Player
{
    // dotnet run --project Player -- [script.txt] [--data <folder>]
    public static class Program
    {
        public static int Main(string[] args)
        {
            string script = null;
            string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else
                {
                    script = args[i];
                }
            }
            Host host = new Host(data, Console.WriteLine);
            using (TextReader input = script != null ? File.OpenText(script) : Console.In)
            {
                host.Run(input);
            }
            return host.Errors > 0 ? 1 : 0;
        }
    }
}
