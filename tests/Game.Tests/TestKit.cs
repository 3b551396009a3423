using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the example's scenes on a fresh engine and a fresh data folder.</summary>
    public static class TestKit
    {
        /// <summary>A new, empty GAME_DATA_DIR: no saved settings or progress.</summary>
        public static string FreshData()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tabletennis-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
            return dir;
        }

        /// <summary>Starts the scene without pacing; output goes to the writer given, if any.</summary>
        public static Runner Start(string scene, TextWriter output = null, bool freshData = true)
        {
            if (freshData)
                FreshData();
            Runner runner = new Runner(output ?? TextWriter.Null, false);
            runner.Start(scene);
            return runner;
        }

        /// <summary>Runs frames until the condition holds, giving network replies real time to come; false at the deadline.</summary>
        public static bool RunUntil(Runner runner, Func<bool> condition, float realSeconds = 10f)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > realSeconds)
                    return false;
                runner.Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        public static T Find<T>(string name) where T : Component
        {
            return Runner.Find<T>(name, 0);
        }
    }
}
