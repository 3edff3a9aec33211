// The host: plays Unity's part for the game. It starts the first scene, runs frames and reads typed commands
// (one a line) that stand in for the touch screen and the display. See README for the commands.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new GameHost();
            host.Start();
            Console.WriteLine("ready");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                bool goOn = host.Execute(line);
                Console.Out.Flush();
                if (!goOn)
                    break;
            }

            if (!host.HasQuit)
                host.Quit();
            return 0;
        }
    }
}
