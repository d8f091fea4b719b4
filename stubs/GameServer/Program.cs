// Plain stand-in for the game server: the console program. Usage:
//   dotnet run --project stubs/GameServer -- [port] [--seed N] [--money N]
// Typed commands: money PLAYER AMOUNT | live PLAYER AMOUNT | change PLAYER MONEY | exit PLAYER |
// drop PLAYER | <game id> ARGS... (a game's own command) | quit
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static class Program
    {
        /// <summary>Every game's part, as registered here.</summary>
        public static Game[] AllGames()
        {
            return new Game[]
            {
                new OK2Game(),
                new RLSPGame(),
                new AmazonStarGame(),
                new FaFaFaGame(),
                new AliceGame(),
                new Sicbo3DGame(),
                new FunkyMonkeyGame(),
                new SharkGame(),
            };
        }

        public static int Main(string[] args)
        {
            Server server = new Server(AllGames());
            int port = 7700;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--seed") server.Seed = int.Parse(args[++i]);
                else if (args[i] == "--money") server.StartMoney = int.Parse(args[++i]);
                else port = int.Parse(args[i]);
            }
            server.Start(port);
            string line;
            // Without a console (stdin at its end) the server runs on until it is stopped.
            while ((line = Console.ReadLine() ?? WaitForever()) != null)
            {
                string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (a.Length == 0) continue;
                if (a[0] == "quit") break;
                if (!Execute(server, a)) Console.WriteLine("unknown command: " + line);
            }
            server.Stop();
            return 0;
        }

        static string WaitForever()
        {
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return null;
        }

        /// <summary>Runs one console command.</summary>
        public static bool Execute(Server server, string[] a)
        {
            switch (a[0])
            {
                case "money": server.PushMoney(a[1], int.Parse(a[2]), false); return true;
                case "live": server.PushMoney(a[1], int.Parse(a[2]), true); return true;
                case "change": server.ChangeMoney(a[1], int.Parse(a[2])); return true;
                case "exit": server.ExitTheme(a[1]); return true;
                case "drop": server.Drop(a[1]); return true;
            }
            if (int.TryParse(a[0], out int id))
                foreach (Game g in server.Games)
                    if (g.GameId == id) lock (server.Lock) return g.Console(a[1..]);
            return false;
        }
    }
}
