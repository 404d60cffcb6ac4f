using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.PlayerContext;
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
        // The chat's system notices shown (the team tab's).
        public readonly HashSet<string> SystemNotices = new HashSet<string>();
        // The notices whose row also showed a player's name and head.
        public readonly HashSet<string> NoticesWithAPlayer = new HashSet<string>();
        // The players of the evaluate score list the ranking screen showed.
        public readonly List<string> RankedNames = new List<string>();
        // The tips shown (another player's locked chip slot).
        public readonly HashSet<string> Tips = new HashSet<string>();
        // The mails that reached the second player while online (MailNewArrivalNtf): sender and title.
        public readonly List<string> SecondPlayerNewMails = new List<string>();
        // The mail screen's tabs as they change: the tabs on and the mail rows listed.
        public readonly List<string> MailTabs = new List<string>();
        // The character window's overview at the end, on the other player's page.
        public readonly string OverviewPage;
        // Whether the mail's detail still showed when the screen closed after its Delete.
        public readonly bool DetailAfterDelete;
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
            // Another player in the same station, logged in as social-second.input leaves it (the
            // ranking's first row, whose info the input opens): it answers this player's first local
            // message and takes its team invitation.
            var second = new SecondPlayer(server.TcpPort);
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
                UnityHost.Program.OpenGameScene();
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < FullStartCaps.SocialInput && !input.Done)
                {
                    input.Step();
                    EngineLoop.RunFrame();
                    second.Tick();
                    int rows = 0;
                    foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
                    {
                        if (text.name == "SystemMassage" && !string.IsNullOrEmpty(text.text))
                        {
                            SystemNotices.Add(text.text);
                            if (text.transform.parent.Find("PlayerName")?.gameObject.activeSelf == true)
                            {
                                NoticesWithAPlayer.Add(text.text);
                            }
                        }
                        if (text.transform.parent?.name == "TipWindowTextItem(Clone)")
                        {
                            Tips.Add(text.text);
                        }
                        // A mail row's title (TitleText, MailItem, Content, Viewport, Scroll View, MailListPanel).
                        var list = text.transform.parent?.parent?.parent?.parent?.parent;
                        rows += text.name == "TitleText" && text.text != "" && list?.name == "MailListPanel" ? 1 : 0;
                    }
                    var tabs = Array.FindAll(UnityEngine.Object.FindObjectsOfType<EllaLio.ZendaNex.Runtime.UI.ToggleEx>(),
                        toggle => toggle.isOn && toggle.transform.parent.name == "ToggleGroup" && toggle.transform.parent.parent.name == "3DSceneLayer");
                    var mailTabs = string.Join(",", Array.ConvertAll(tabs, toggle => toggle.name)) + ": " + rows + " mails";
                    if (tabs.Length > 0 && (MailTabs.Count == 0 || MailTabs[MailTabs.Count - 1] != mailTabs))
                    {
                        MailTabs.Add(mailTabs);
                    }
                    var mailUi = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.MailUIController>();
                    lock (ServerLog)
                    {
                        if (mailUi != null && ServerLog.Exists(line => line.EndsWith("MailRemoveReq mails [0] -> 0, removed [0]")))
                        {
                            DetailAfterDelete = mailUi.m_mailDetailStateCtrl.gameObject.activeSelf;
                        }
                    }
                    System.Threading.Thread.Sleep(1);
                }
                InputDone = input.Done;
                Pending = input.Pending;
                OverviewPage = ProjectX.Tests.Character.CharacterInputTests.OverviewPage();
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
                SecondPlayerNewMails.AddRange(second.NewMails);
                second.Close();
                server.Stop();
            }
        }

        /// <summary>
        /// The second player as social-second.input plays it, through the client's network layer:
        /// it makes its character (Kai Morrow) and enters the world; the first local message it
        /// hears gets its "Hello Nova", a team invitation its confirm.
        /// </summary>
        internal sealed class SecondPlayer : EllaLio.ProjectX.LibClient.IClientEventHandler
        {
            private readonly NetWorkClient m_client;
            private readonly List<object> m_messages = new List<object>();
            private bool m_answered;
            public readonly List<string> NewMails = new List<string>();

            public SecondPlayer(int port)
            {
                m_client = new NetWorkClient(EllaLio.ProjectX.LibClient.ClientFactory.CreateClient(this, null, false));
                m_client.LoginByAuthToken("127.0.0.1", port, PlayerContextBase.CreateFakeAuthToken("pilot", "pw"), "1.0.0", "device-2", "en", 0, 0, null);
                Wait<int>();
                Ask<CreateCharactorAck>(new CreateCharactorReq { CharactorPlayerName = "Kai Morrow", GrandFaction = 3, AvatarId = 1,
                    Profession = (int)ProfessionType.ProfessionType_Engineer, Gender = (int)GenderType.GenderType_Male });
                Ask<PlayerInfoInitEndNtf>(new PlayerInfoInitReq());
                Ask<WorldEnterAck>(new WorldEnterReq());
            }

            private T Ask<T>(object req)
            {
                m_client.SendMessage(req);
                return Wait<T>();
            }

            private T Wait<T>()
            {
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (!m_messages.Exists(msg => msg is T) && clock.ElapsedMilliseconds < 10000)
                {
                    Tick();
                    System.Threading.Thread.Sleep(5);
                }
                return (T)m_messages.Find(msg => msg is T);
            }

            public void Tick()
            {
                m_client.Tick();
            }

            public void Close()
            {
                m_client.Close();
            }

            public void OnConnected() { }
            public void OnDisconnected() { }
            public void OnError(int err, string excepionInfo = null) { }
            public void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken) { m_messages.Add(result); }
            public void OnLoginBySessionTokenAck(int result) { }

            public void OnMessage(object msg, int msgId)
            {
                m_messages.Add(msg);
                if (msg is ChatInLocalNtf && !m_answered)
                {
                    m_answered = true;
                    m_client.SendMessage(new ChatInLocalReq { ChatInfo = new ProChatInfo { ChatContentType = (int)ChatContentType.Text },
                        ChatContent = new ProChatCententInfo { Text = "Hello Nova" } });
                }
                if (msg is MailNewArrivalNtf arrival)
                {
                    NewMails.AddRange(arrival.NewMailInfo.ConvertAll(mail => mail.MailInfo.SenderPlayerName + ": " + mail.MailInfo.Title));
                }
                if (msg is TeamInviteNtf)
                {
                    m_client.SendMessage(new TeamInviteConfirmReq());
                }
            }
        }
    }
}
