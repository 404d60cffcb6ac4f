using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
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
    public sealed class SocialInputRun
    {
        private static readonly Lazy<SocialInputRun> s_run = new Lazy<SocialInputRun>(() => new SocialInputRun());

        // One run for all the social tests (they are in the start's collection, one at a time).
        public static SocialInputRun Run
        {
            get { return s_run.Value; }
        }

        public readonly List<string> ServerLog = new List<string>();
        public readonly List<string> ClientLog = new List<string>();
        public readonly Dictionary<ChatChannel, List<string>> ChatTexts = new Dictionary<ChatChannel, List<string>>();
        public readonly int MailCount;
        public readonly int MailsLeft;
        // The players of the evaluate score list the ranking screen showed.
        public readonly List<string> RankedNames = new List<string>();
        public readonly bool InputDone;
        public readonly string Pending;

        private SocialInputRun()
        {
            GameManager.Instance?.OnApplicationQuit();
            // The server is new, and so is its character: the data sections the client cached
            // from an earlier server's run (same user, same versions) are not its.
            var cache = System.IO.Path.Combine(Application.persistentDataPath, "ServerDataSection");
            if (System.IO.Directory.Exists(cache))
            {
                System.IO.Directory.Delete(cache, true);
            }
            var server = new GameServerHost(new ServerSettings(), line => { lock (ServerLog) { ServerLog.Add(line); } });
            server.Start();
            // Another player on the server, as social-second.input makes one (the ranking's first
            // row, whose info the input opens).
            AccountStore.Account second;
            server.Store.CheckAuthToken("pilot:pw", out second);
            server.Store.CreateCharacter(second, new EllaLio.ProjectX.Protocol.CreateCharactorReq { CharactorPlayerName = "Kai Morrow", GrandFaction = 1,
                Profession = (int)ProfessionType.ProfessionType_Engineer, Gender = (int)GenderType.GenderType_Male }, DateTime.Now);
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
                while (clock.Elapsed.TotalSeconds < 180 && !input.Done)
                {
                    input.Step();
                    EngineLoop.RunFrame();
                    System.Threading.Thread.Sleep(1);
                }
                InputDone = input.Done;
                Pending = input.Pending;
                var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var mails = (ctx.GetLBMail() as LogicBlockMailClient).GetMailList();
                MailCount = mails.Count;
                MailsLeft = mails.FindAll(mail => !mail.IsDeleted()).Count;
                var ranking = ctx.GetLBRankingList().GetRankingListInfoByType(RankingListType.CharacterEvaluateScore);
                if (ranking != null)
                {
                    RankedNames.AddRange(ranking.m_targetList.ConvertAll(target => ((RankingPlayerBasicInfo)target.m_target).m_playerName));
                }
                var chat = ctx.GetLBChat() as LogicBlockChatClient;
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
    }
}
