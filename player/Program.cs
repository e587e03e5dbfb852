// The host program: starts the game at its first scene and plays a script of taps and clicks.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project player -- SCRIPT   (a file, or - for standard input)");
                return 2;
            }
            TextReader script = args[0] == "-" ? Console.In : new StreamReader(args[0]);
            Game.Boot();
            new ScriptRunner(Console.Out).Run(script);
            return 0;
        }
    }
}
