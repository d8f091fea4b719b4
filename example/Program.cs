using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part: builds a game's scene as the Unity scene would hold it and runs its frames,
    /// driven by typed commands (see Host.Execute).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !Scenes.All.ContainsKey(args[0]))
            {
                Console.WriteLine("usage: dotnet run --project example -- <Game> [options]");
                Console.WriteLine("games: " + string.Join(", ", Scenes.All.Keys));
                return 1;
            }
            PlayerLoop.RealTimeScale = 1f;
            Scenes.All[args[0]](args[1..]);
            Host host = new Host();
            host.Wait(PlayerLoop.FrameTime);
            Console.WriteLine("commands: click NAME | press NAME | release NAME | key KEYCODE | wait SECONDS | show | quit");
            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                if (!host.Execute(line)) break;
            }
            return 0;
        }
    }
}
