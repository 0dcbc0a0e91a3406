// Stand-in for the game's server: the console program. Run it with
// `dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080`.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace GameServer
{
    /// <summary>Starts the server on --urls (default http://127.0.0.1:5080) until Ctrl+C.</summary>
    internal static class Program
    {
        public static void Main(string[] args)
        {
            string url = "http://127.0.0.1:5080";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--urls" && i + 1 < args.Length)
                {
                    url = args[i + 1];
                }
                else if (args[i].StartsWith("--urls=", StringComparison.Ordinal))
                {
                    url = args[i].Substring("--urls=".Length);
                }
            }

            WebApplication app = GameServerApp.Start(url);
            Console.WriteLine("game server stand-in listening on " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }
    }
}
