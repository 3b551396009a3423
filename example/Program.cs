// The start: a console program that does the engine's part for the game's scripts. It builds the
// scene named on the command line (Intro by default), runs it at 60 frames a second of game time,
// paced in real time, and takes one input line at a time from standard input.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Runner runner = new Runner(Console.Out, true);
            runner.Start(args.Length > 0 ? args[0] : "Intro");
            string line;
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            {
                if (!runner.Execute(line))
                    Console.WriteLine("? " + Runner.Usage);
            }
            Engine.Quit();
            return 0;
        }
    }
}
