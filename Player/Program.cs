// The start: a console program doing the host's part for the game's scripts (see README).
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Host.Start(args.Length > 0 ? args[0] : "game");
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null)
                Host.Execute(line);
            return 0;
        }
    }
}
