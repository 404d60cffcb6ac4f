using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityHost
{
    /// <summary>
    /// The start: does the engine's part and no more. Loads Assembly-CSharp, opens the game's scene
    /// (its event system, the launcher component on a new GameObject) and runs the player loop
    /// frame by frame.
    /// --frames N stops after N frames; --input FILE delivers the user's input (see InputScript).
    /// --scene FILE opens a scene of its own in place of the launcher: a prefab file (a tool's
    /// scene, as PrefabFileReader reads it).
    /// </summary>
    public static class Program
    {
        const string LauncherTypeName = "EllaLio.ProjectX.Static.ProjectXGameLauncher";
        const int FramesPerSecond = 60;

        public static int Main(string[] args)
        {
            int frames = -1;
            InputScript input = null;
            string scene = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
                else if (args[i] == "--input" && i + 1 < args.Length) input = InputScript.Load(args[++i]);
                else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
            }

            if (scene != null)
            {
                OpenScene(scene);
            }
            else if (OpenGameScene() == null)
            {
                Console.Error.WriteLine(LauncherTypeName + " is not in the build yet (Assembly-CSharp has no such type).");
                return 1;
            }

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

        /// <summary>
        /// Opens the game's scene: its event system, which sends the pointer's input to the UI (a
        /// scene that shows UI holds one), and the launcher on a GameObject of its own. Returns the
        /// launcher, or null when Assembly-CSharp has no launcher type. The tests start the game
        /// through it too.
        /// </summary>
        public static GameObject OpenGameScene()
        {
            var launcherType = Assembly.Load("Assembly-CSharp").GetType(LauncherTypeName);
            if (launcherType == null)
            {
                return null;
            }
            // One event system a scene: a test process keeps the one an earlier start made.
            if (EventSystem.current == null)
            {
                new GameObject("EventSystem", typeof(EventSystem));
            }
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(launcherType);
            return launcher;
        }

        /// <summary>
        /// Opens a scene saved as a prefab file: an instance of it, whose components wake with
        /// their fields set, as a scene's objects do.
        /// </summary>
        public static GameObject OpenScene(string file)
        {
            EllaLio.ZendaNex.Runtime.ClassLoader.CreateClassLoader();
            var template = EllaLio.ZendaNex.Runtime.Resource.PrefabFileReader.Read(System.IO.File.ReadAllText(file));
            var scene = UnityEngine.Object.Instantiate(template);
            scene.name = template.name;
            UnityEngine.Object.DestroyImmediate(template);
            return scene;
        }
    }
}
