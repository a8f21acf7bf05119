using System;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// The start: registers the scenes, loads Splash and runs frames from the commands on its input,
    /// one a line, until the input ends or the game quits.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register(args.Length > 0 ? args[0] : null);
            Host.Load("Splash");
            Session session = new Session(Console.Out);
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                session.Run(line);
            }
            Console.WriteLine(Host.QuitRequested ? "-- quit" : "-- end of input");
            // A script that threw fails the run.
            return Host.Log.Exists(line => line.StartsWith("Exception")) ? 1 : 0;
        }
    }
}
