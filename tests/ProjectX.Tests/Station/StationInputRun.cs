using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using UnityEngine;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// README's station run, as UnityHost does it: the launcher and the player loop frame by
    /// frame with the stand-in server on the configured ports, the user's input being
    /// UnityHost/station.input (the login's lines first) up to the end of one job's lines
    /// ("# Job N" starts a job's); another area's input file in the same way.
    /// </summary>
    public sealed class StationInputRun : IDisposable
    {
        public readonly GameServerHost Server;

        public readonly List<string> ServerLog = new List<string>();
        public readonly List<string> Logs = new List<string>();
        public readonly List<string> Exceptions = new List<string>();

        private readonly string m_inputName;

        /// <summary>Called after each frame of RunThroughJob, to see what the screens show on the way.</summary>
        public Action OnFrame;

        public StationInputRun(string inputName = "station.input")
        {
            m_inputName = inputName;
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            Server = new GameServerHost(new ServerSettings(), line => { lock (ServerLog) { ServerLog.Add(line); } });
            Server.Start();
            Debug.LogWritten += OnLogWritten;
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLogWritten;
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            Server.Stop();
            // The next start of this process begins as a new process does too.
            ResetScreens();
        }

        /// <summary>
        /// A new scene and UI manager, as a new process has: the screens and tasks a start of this
        /// process left would take a later start's input.
        /// </summary>
        internal static void ResetScreens()
        {
            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (transform.parent == null && transform.name == "SceneRoot")
                {
                    UnityEngine.Object.DestroyImmediate(transform.gameObject);
                }
            }
            typeof(EllaLio.ZendaNex.Runtime.Scene.SceneManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(UIManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private void OnLogWritten(LogType type, string text)
        {
            lock (Logs)
            {
                Logs.Add(text);
                if (type == LogType.Exception)
                {
                    Exceptions.Add(text);
                }
            }
        }

        /// <summary>
        /// Runs the input (or <paramref name="inputName"/>, on the same server) through job
        /// <paramref name="job"/>'s lines and a second more; false when an action still waits at its cap (FullStartCaps.StationInput), with the last log lines in pending.
        /// </summary>
        public bool RunThroughJob(int job, out string pending, string inputName = null)
        {
            // Another input on the same server: a second start of the client, as a second UnityHost
            // run; the first start's client quits first.
            if (inputName != null)
            {
                TaskManager.Instance.StopAllTasks();
                EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            }
            inputName = inputName ?? m_inputName;
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "UnityHost", inputName)))
            {
                dir = dir.Parent;
            }
            var lines = new List<string>();
            foreach (var line in File.ReadAllLines(Path.Combine(dir.FullName, "UnityHost", inputName)))
            {
                if (line.StartsWith("# Job " + (job + 1) + ","))
                {
                    break;
                }
                lines.Add(line);
            }
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            var input = UnityHost.InputScript.Load(file);
            File.Delete(file);
            // A run begins as a fresh install does, with no data section kept from another run.
            var kept = Path.Combine(Application.persistentDataPath, "ServerDataSection");
            if (Directory.Exists(kept))
            {
                Directory.Delete(kept, true);
            }
            ResetScreens();
            var launcher = UnityHost.Program.OpenGameScene();
            // 60 frames a second, as UnityHost paces them: the input's waits are counted in frames.
            var frameTime = TimeSpan.FromSeconds(1.0 / 60);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            int after = 60;
            while (clock.Elapsed.TotalSeconds < FullStartCaps.StationInput && (!input.Done || after-- > 0))
            {
                var start = clock.Elapsed;
                input.Step();
                EngineLoop.RunFrame();
                OnFrame?.Invoke();
                var left = frameTime - (clock.Elapsed - start);
                if (left > TimeSpan.Zero)
                {
                    System.Threading.Thread.Sleep(left);
                }
            }
            pending = input.Pending;
            if (!input.Done)
            {
                // Where the run stopped: the client's and the server's last lines.
                lock (Logs) { pending += "\nclient: " + string.Join("\n", Logs.GetRange(Math.Max(0, Logs.Count - 30), Math.Min(30, Logs.Count))); }
                lock (ServerLog) { pending += "\nserver: " + string.Join("\n", ServerLog.GetRange(Math.Max(0, ServerLog.Count - 10), Math.Min(10, ServerLog.Count))); }
            }
            return input.Done;
        }

        /// <summary>
        /// Input lines after the run's end, 60 frames a second, at most thirty seconds; whether all
        /// of them ran (a line whose object never shows stops them), pending says where not.
        /// </summary>
        public bool RunLines(out string pending, params string[] lines)
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            var input = UnityHost.InputScript.Load(file);
            File.Delete(file);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!input.Done && clock.Elapsed.TotalSeconds < 30)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }
            pending = input.Pending;
            return input.Done;
        }

        /// <summary>
        /// Runs frames until done says so, at most ten seconds; done's last answer.
        /// </summary>
        public bool RunFramesUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 10)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            return done();
        }

        /// <summary>
        /// The texts shown under items named <paramref name="parentName"/> (tips, prompts), gathered
        /// on every frame of RunThroughJob from now on: a tip hides a few seconds after it shows.
        /// </summary>
        public HashSet<string> CollectTexts(string parentName)
        {
            var texts = new HashSet<string>();
            OnFrame += () =>
            {
                foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == parentName)
                    {
                        texts.Add(text.text);
                    }
                }
            };
            return texts;
        }

        public T FindTask<T>(string name) where T : UITaskBase
        {
            return UIManager.Instance.FindUITaskWithName(name) as T;
        }
    }
}
