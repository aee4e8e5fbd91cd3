using System;
using System.IO;

namespace Example
{
    /// <summary>
    /// Starts the game and plays the commands read from standard input, one a line (see Game.Run).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string dataPath = args.Length > 0
                ? args[0]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PetData");
            Directory.CreateDirectory(dataPath);
            Game.Start(dataPath);

            bool echo = Console.IsInputRedirected;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (echo) Console.WriteLine("> " + line);
                // The egg countdown, the age and the ads read the real clock, so waits run in real time.
                string result = Game.Run(line, realTime: true);
                if (result.Length > 0) Console.WriteLine(result);
                if (line.Trim() == "quit") return;
            }
            Game.Quit();
        }
    }
}
