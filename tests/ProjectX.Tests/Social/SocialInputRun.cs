using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using GameServer;
using UnityEngine;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// README's social run, once for the tests of the social screens: UnityHost/social.input frame
    /// by frame from the start against the stand-in server on the ports the shipped settings name.
    /// What the client and the server printed, and what the client's chat kept, are taken before
    /// the game quits.
    /// </summary>
    public sealed class SocialInputRun : IDisposable
    {
        public readonly List<string> ServerLog = new List<string>();
        public readonly List<string> ClientLog = new List<string>();
        public readonly Dictionary<ChatChannel, List<string>> ChatTexts = new Dictionary<ChatChannel, List<string>>();
        public readonly bool InputDone;
        public readonly string Pending;

        public SocialInputRun()
        {
            GameManager.Instance?.OnApplicationQuit();
            var server = new GameServerHost(new ServerSettings(), line => { lock (ServerLog) { ServerLog.Add(line); } });
            server.Start();
            Action<LogType, string> onLog = (type, text) => { lock (ClientLog) { ClientLog.Add(text); } };
            Debug.LogWritten += onLog;
            try
            {
                var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
                while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "social.input")))
                {
                    dir = dir.Parent;
                }
                var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "social.input"));
                var launcher = new GameObject("ProjectXGameLauncher");
                launcher.AddComponent(typeof(ProjectXGameLauncher));
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < 120 && !input.Done)
                {
                    input.Step();
                    EngineLoop.RunFrame();
                    System.Threading.Thread.Sleep(1);
                }
                InputDone = input.Done;
                Pending = input.Pending;
                var chat = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBChat() as LogicBlockChatClient;
                foreach (var channel in new[] { ChatChannel.Local, ChatChannel.SolarSystem })
                {
                    ChatTexts[channel] = chat.GetChatInfoList(channel).ConvertAll(info => (info as ChatContentText)?.m_text);
                }
            }
            finally
            {
                Debug.LogWritten -= onLog;
                EllaLio.ZendaNex.Runtime.TaskNs.TaskManager.Instance.StopAllTasks();
                EngineLoop.Broadcast("OnApplicationQuit");
                server.Stop();
            }
        }

        public void Dispose()
        {
        }
    }
}
