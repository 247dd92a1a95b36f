// The start: plays the engine's part. Builds the scenes, runs frames, reads typed commands.
// The first scene is Intro, or the one named as the first argument (a level opened on its own runs testrun).
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.RegisterAll();
            EngineHost.LoadFirstScene(args.Length > 0 ? args[0] : "Intro");
            EngineHost.Frame();
            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!commands.Run(line)) break;
            PlayerPrefs.Save();
            return 0;
        }
    }
}
