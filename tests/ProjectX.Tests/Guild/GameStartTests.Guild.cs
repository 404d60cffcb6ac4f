using System;
using System.Linq;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheGuildInputFoundsAGuildAndItsScreensShowItAndItsMembers()
        {
            // README's run: UnityHost with --input UnityHost/guild.input (login.input's lines, the
            // menu's guild button, the emblem, the empty name refused, the founding, the guild's
            // screen on its info tab, the announcement, the message board with its empty message
            // refused, the moments, the member list, the leader's refused leave; the dismiss and
            // its abort, the new name and logo, a guild mail and the guild's chat; the editor's
            // box is gone after the announcement's and the dismiss's Yes; the box shows the
            // chosen edit's group alone, the dismiss hint without the other edits' Yes/No row,
            // the announcement without the name's fields; the Quit box's Cancel, which has no
            // callback, closes the box; the input's gone lines wait for the info tab's office
            // explanation and influence panels to be hidden before they open and after their
            // close; the founding form shows no cover or level hint beside Establish).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "guild.input"));
            UnityHost.Program.OpenGameScene();

            var tips = new System.Collections.Generic.HashSet<string>();
            // The texts the screens showed, and whether the guild's and the member screen's tasks
            // ran (the input closes the guild's screens at its end for the chat).
            var shown = new System.Collections.Generic.HashSet<string>();
            bool managerRan = false, memberRan = false;
            // Whether the mail screen's writing panel closed after the guild mail went out.
            bool sendPanelClosed = false;
            // Whether a mail row with no title showed: the list's template, no row while the list
            // had none (the writing panel's Cancel shows the empty guild list).
            bool emptyMailRow = false;
            // Whether the editor's box showed two edits' groups at once.
            bool mixedBox = false;
            // How often the editor's Quit box came on screen: its Cancel closes it and Quit shows it
            // again.
            int quitBoxShows = 0;
            bool quitBoxShown = false;
            // The founding form's state and the controls it showed.
            var forms = new System.Collections.Generic.HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.Guild && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    // The tips, the editor's dismiss hint and field hints and the message box's question.
                    if (text.transform.parent != null && (text.transform.parent.name == "TipWindowTextItem(Clone)" || text.name == "HintText" || text.transform.parent.parent?.name == "MsgBoxUIPrefab"
                        || text.transform.parent.name == "CodeInputField"))
                    {
                        tips.Add(text.text);
                    }
                    if (text.transform.parent != null && Time.frameCount % 10 == 0)
                    {
                        shown.Add(text.transform.parent.name + "/" + text.name + ": " + text.text);
                    }
                }
                var editor = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.GuildInfoEditorController>();
                mixedBox |= editor != null && (editor.m_dismissHint.gameObject.activeInHierarchy && editor.m_yesBtn.gameObject.activeInHierarchy
                    || editor.m_announcementInputField.gameObject.activeInHierarchy && editor.m_nameInputField.gameObject.activeInHierarchy);
                var box = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.MsgBoxUIController>();
                bool quitBox = box != null && box.gameObject.activeInHierarchy && box.m_text.text == "确定退出军团吗？";
                quitBoxShows += quitBox && !quitBoxShown ? 1 : 0;
                quitBoxShown = quitBox;
                var form = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.CreateOrSearchGuildUIController>()?.m_establishGroupStateCtrl;
                if (form != null && form.gameObject.activeInHierarchy && form.GetCurrentUIState() != null)
                {
                    forms.Add(form.GetCurrentUIState().StateName + ":" + string.Concat(form.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => " " + c.name)));
                }
                managerRan |= UIManager.Instance.FindUITaskWithName("GuildManagerUITask") != null;
                memberRan |= UIManager.Instance.FindUITaskWithName("GuildMemberUITask") != null;
                var mail = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.MailUIController>();
                emptyMailRow |= mail != null
                    && Array.Exists(mail.m_mailItemRoot.GetComponentsInChildren<Text>(), text => text.name == "TitleText" && text.text == "");
                lock (m_serverLog)
                {
                    sendPanelClosed |= mail != null && !mail.m_mailSendStateCtrl.gameObject.activeSelf
                        && m_serverLog.Exists(line => line.Contains("GuildMailSendReq \"Muster\" -> 0"));
                }
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("GuildCreateReq \"Star Wardens\" [STAR]") && line.Contains("-> 0, guild"));
                Assert.Contains(m_serverLog, line => line.Contains("GuildMainPanelInfoReq guild") && line.EndsWith("-> 0"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildMemberListInfoReq -> 0, 1 members"));
                // The announcement, the one message sent (the empty one was not) and the
                // moments of the founding and the announcement.
                Assert.Contains(m_serverLog, line => line.Contains("GuildChangeBasicInfoReq announcement \"Muster at Alpha at 20:00\"") && line.EndsWith("-> 0"));
                Assert.Single(m_serverLog, line => line.Contains("GuildMessageWriteReq"));
                // (after the newest moment the client keeps: an earlier run's data may hold some).
                Assert.Contains(m_serverLog, line => line.Contains("GuildMomentsLatestListReq after") && line.Contains("-> 0,"));
                // The leader may not leave (the Quit box's Cancel sent nothing, its Confirm once).
                Assert.Single(m_serverLog, line => line.Contains("GuildLeaveReq"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildLeaveReq -> -1830"));
                // The dismiss started and taken back, the new name and the old one
                // again and the logo (the unchanged name was not sent), the guild mail and a
                // line in the guild's chat.
                Assert.Contains(m_serverLog, line => line.Contains("GuildDismissStartReq -> 0, ends"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildDismissAbortReq -> 0"));
                Assert.Equal(2, m_serverLog.FindAll(line => line.Contains("GuildChangeNameAndCodeReq")).Count);
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildChangeNameAndCodeReq \"Star Keepers\" [KEEP] -> 0"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildChangeNameAndCodeReq \"Star Wardens\" [STAR] -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("GuildLogoSetReq logo") && line.EndsWith("-> 0"));
                Assert.Single(m_serverLog, line => line.Contains("GuildMailSendReq"));
                Assert.Contains(m_serverLog, line => line.EndsWith("GuildMailSendReq \"Muster\" -> 0, 1 members"));
                Assert.Contains(m_serverLog, line => line.EndsWith("Chat guild (Text) \"Keepers, muster at Alpha\" -> 0"));
            }
            Assert.Contains("军团名称和简称没有变化", tips);
            // The emptied code's hint.
            Assert.Contains("请输入军团代号", tips);
            Assert.Contains("军团名称已修改", tips);
            // The third name, without the real money, offers the black market
            // (its box; CheckGuildChangeNameAndCode's -1827) and is not sent (the two above).
            Assert.Contains("付费货币不足，是否前往黑市充值？", tips);
            Assert.Contains("标题和内容不能为空", tips);
            Assert.Contains("邮件已发送", tips);
            Assert.True(sendPanelClosed);
            Assert.False(emptyMailRow);
            Assert.False(mixedBox);
            Assert.Equal(2, quitBoxShows);
            // The founder has the level and the trade money.
            Assert.Equal(new[] { "Normal: EstablishButton" }, forms);
            Assert.Contains("MailItem/TitleText: Muster", shown);
            Assert.Contains("Details/NameText: [KEEP]Star Keepers", shown);
            Assert.Contains("ChatBGImage/ChatText: Keepers, muster at Alpha", shown);
            Assert.Contains("军团公告已修改", tips);
            Assert.Contains("留言内容不能为空", tips);
            Assert.Contains("留言过于频繁，请稍后再试", tips);
            Assert.Contains("军团长不能退出军团", tips);
            // The editor's first-commit rows read by number: the dismiss time in hours (567) and
            // the leave question (565).
            Assert.Contains("解散后军团将在24小时后消失", tips);
            Assert.Contains("确定退出军团吗？", tips);
            // The founding opens the guild's screen (the manager and its five tabs) on the info
            // tab, which shows the founded guild from the server's main panel answer.
            Assert.True(managerRan);
            Assert.Contains("Details/NameText: [STAR]Star Wardens", shown);
            Assert.Contains("MemberCountText/ValueText: 1/50", shown);
            Assert.Contains("Viewport/DescText: Muster at Alpha at 20:00", shown);
            Assert.Contains("MessageImage/LeaveWordText: Welcome aboard, wardens", shown);
            // The member screen lists the founder, who leads the guild and is online.
            Assert.True(memberRan);
            Assert.Contains("GuildMemberItemUIPrefab/Name: Nova Reyes", shown);
            Assert.Contains("GuildMemberItemUIPrefab/State: 在线", shown);
        }
    }
}
