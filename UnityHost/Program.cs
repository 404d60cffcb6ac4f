using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace UnityHost
{
    /// <summary>
    /// The start: does the engine's part and no more. Loads Assembly-CSharp, adds the scene's
    /// launcher component to a new GameObject and runs the player loop frame by frame.
    /// --frames N stops after N frames; --input FILE delivers the user's input (see InputScript).
    /// </summary>
    public static class Program
    {
        const string LauncherTypeName = "EllaLio.ProjectX.Static.ProjectXGameLauncher";
        const int FramesPerSecond = 60;

        public static int Main(string[] args)
        {
            int frames = -1;
            InputScript input = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
                else if (args[i] == "--input" && i + 1 < args.Length) input = InputScript.Load(args[++i]);
            }

            var assembly = Assembly.Load("Assembly-CSharp");
            var launcherType = assembly.GetType(LauncherTypeName);
            if (launcherType == null)
            {
                Console.Error.WriteLine(LauncherTypeName + " is not in the build yet (Assembly-CSharp has no such type).");
                return 1;
            }

            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(launcherType);

            var frameTime = TimeSpan.FromSeconds(1.0 / FramesPerSecond);
            var clock = Stopwatch.StartNew();
            for (int frame = 0; frames < 0 || frame < frames; frame++)
            {
                var start = clock.Elapsed;
                if (input != null) input.Step();
                EngineLoop.RunFrame();
                var left = frameTime - (clock.Elapsed - start);
                if (left > TimeSpan.Zero) Thread.Sleep(left);
            }
            if (input != null && !input.Done) Console.WriteLine("UnityHost input: still waiting at " + input.Pending);
            EngineLoop.Broadcast("OnApplicationQuit");
            return 0;
        }
    }
}
