// Stand-in for the game's server: runs GameServer on 127.0.0.1 until Ctrl+C.
// Port: first argument, else GAME_SERVER_PORT, else a free port. GAME_SERVER_SECRET overrides the
// shared secret, GAME_SERVER_WEEK_SECONDS the length of a leaderboard week.
using System;
using System.Threading;

namespace StandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port, weekSeconds;
            string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!int.TryParse(p ?? "0", out port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer [port]   (port 0 or none: a free port)");
                return 2;
            }
            TimeSpan? week = null;
            if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_WEEK_SECONDS"), out weekSeconds) && weekSeconds > 0)
                week = TimeSpan.FromSeconds(weekSeconds);

            using (var server = new GameServer(Environment.GetEnvironmentVariable("GAME_SERVER_SECRET"), week))
            {
                var quit = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                server.Start(port);
                Console.WriteLine("Game server stand-in listening on " + server.Url);
                Console.WriteLine("GAME_SERVER_URL=" + server.Url);
                quit.WaitOne();
            }
            return 0;
        }
    }
}
