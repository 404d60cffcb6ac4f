using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheCaptainsInputHiresThreeCaptainsWithPermitsListsThemAndTrainsOne()
        {
            // README's run: UnityHost with --input UnityHost/captains.input (login.input's lines,
            // the crew dormitory refused, three permits and two memoir books from the GM panel, the
            // permits used in the item store, the dormitory's captains and the training; the strike
            // screen's captain list).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "captains.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "captains.input"));
            UnityHost.Program.OpenGameScene();

            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The tips shown on the way (each tip item hides when its fade ends).
            var tips = new System.Collections.Generic.HashSet<string>();
            // The captains the captain screen showed (the list's rows pick its captain; two drawn
            // names may be alike, so by instance id).
            var shown = new System.Collections.Generic.HashSet<ulong>();
            var selected = typeof(EllaLio.ProjectX.Runtime.UI.CaptainUITask).GetField("m_selCaptain", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // The message boxes' texts and the strike screen's wingman slots' titles.
            var boxes = new System.Collections.Generic.HashSet<string>();
            var strikeSlots = new System.Collections.Generic.HashSet<string>();
            // The star signs the new captain screen showed, and the one the
            // captain screen shows for each captain.
            var newCaptainSigns = new System.Collections.Generic.HashSet<string>();
            var signs = new System.Collections.Generic.Dictionary<ulong, string>();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.Captains && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                    if (text.transform.parent != null && text.transform.parent.name == "TextGroup" && text.transform.parent.parent != null && text.transform.parent.parent.name == "MsgBoxUIPrefab")
                    {
                        boxes.Add(text.text);
                    }
                    if (text.name == "TitleText" && text.transform.parent != null && text.transform.parent.parent != null && text.transform.parent.parent.name == "StrikeHireCaptainItemUIPrefab")
                    {
                        strikeSlots.Add(text.text);
                    }
                }
                var newCaptainSign = UnityEngine.GameObject.Find("SceneRoot/UIRoot/Main/NewCaptainGetUIPrefab/Margin/CaptainInfoRoot/ConstellationGroup/ValueText");
                if (newCaptainSign != null && newCaptainSign.activeInHierarchy)
                {
                    newCaptainSigns.Add(newCaptainSign.GetComponent<Text>().text);
                }
                if (UIManager.Instance?.FindUITaskWithName("CaptainUITask") is EllaLio.ProjectX.Runtime.UI.CaptainUITask captainTask && selected.GetValue(captainTask) is LBStaticHiredCaptain captain)
                {
                    shown.Add(captain.GetInstanceId());
                    var sign = UnityEngine.GameObject.Find("SceneRoot/UIRoot/CaptainUILayer/CaptainUIPrefab/BasicStatePanel/CaptainDetailPanel/Details/ConstellationText");
                    if (sign != null && sign.activeInHierarchy)
                    {
                        signs[captain.GetInstanceId()] = sign.GetComponent<Text>().text;
                    }
                }
                // Frames of a 60 a second run: the screens' tweens run on real time, and the
                // input's waits count frames.
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            // Before the hire the station screen's check (no hired captain) keeps the captains'
            // screen shut and shows its tip: the string table's row for StringTableId_NoCptAddable.
            var loader = (ClientConfigDataLoader)GameManager.Instance.ConfigDataLoader;
            var expected = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                loader.GetConfigDataStringTable(StringTableId.StringTableId_NoCptAddable).ValueStrKey);
            Assert.False(string.IsNullOrEmpty(expected));
            Assert.Contains(expected, tips);
            // The crew function is open, so the strike screen asked whether to
            // strike with no wingman set, and its captain list showed the empty slots, then the
            // captain set from its first slot as the first to strike.
            System.Func<StringTableId, string> row = id => ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(loader.GetConfigDataStringTable(id).ValueStrKey);
            Assert.Contains(row(StringTableId.StringTableId_NoCaptainSetUpIsStillAttacked), boxes);
            Assert.Contains(row(StringTableId.StringTableId_ShipStrike_CaptainCantStrike), strikeSlots);
            Assert.Contains(row(StringTableId.StringTableId_ShipStrike_CaptainFirst), strikeSlots);
            // Its ship select panel refused the ship the captain drives with its tip.
            Assert.Contains(row(StringTableId.StringTableId_CaptainShipIsDrivingTip), tips);
            // Each of the list's three rows was picked (its viewport holds a cell for each).
            Assert.Equal(3, shown.Count);
            // Three permits hire three captains, each shown by the new captain screen; two blue memoir
            // books (60 exp each) take the last one picked to level 2 with 20 exp, and that one is
            // retired: the other two stay, untrained.
            var captains = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBHiredCaptainManagement().GetCaptainList();
            Assert.Equal(2, captains.FindAll(captain => captain.GetLevel() == 1 && captain.GetExp() == 0).Count);
            // Each screen names the captain's star sign (its ConfigDataConstellationInfo row).
            foreach (var captain in captains)
            {
                var sign = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(loader.GetConfigDataConstellationInfo((int)captain.GetConstellation())?.NameStrKey);
                Assert.False(string.IsNullOrEmpty(sign));
                Assert.Contains(sign, newCaptainSigns);
                Assert.Equal(sign, signs[captain.GetInstanceId()]);
            }
            Assert.NotNull(UIManager.Instance.FindUITaskWithName("CaptainManagerUITask"));
            lock (m_logs)
            {
                Assert.Equal(3, m_logs.FindAll(line => line == "OnLoadAllResCompleted task=NewCaptainGetUITask(NewCaptainGetUITask)").Count);
                // The second book's level-up is reported once (HiredCaptainLevelUpNtf before the ack).
                Assert.Single(m_logs, line => line == "OnLoadAllResCompleted task=CaptainLevelUpReportUITask(CaptainLevelUpReportUITask)");
                Assert.Single(m_logs, line => line == "OnLoadAllResCompleted task=CaptainRetireReportUITask(CaptainRetireReportUITask)");
                // The captain icons and the item store list have the states their controllers set.
                Assert.DoesNotContain(m_logs, line => line.Contains("has no state") && (line.Contains("CommonCaptainUIPrefab") || line.Contains(" LvState ") || line.Contains(" CaptainState ")
                    || line.Contains(" DiplomacyState ") || line.Contains("ItemStoreListUIPrefab")));
            }
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("StoreItemUseReq recruit permit x3 -> 0, 3 captains"));
                Assert.Contains(m_serverLog, line => line.Contains("item 27002 x1 -> 0, level 2 exp 20"));
                Assert.Contains(m_serverLog, line => line.Contains("level 1 -> 2"));
                // The second ship of the growth line, unlocked by the two modules, is then
                // the one the captain drives.
                Assert.Contains(m_serverLog, line => line.Contains("HiredCaptainUnlockShipReq captain") && line.Contains("ship 27002 -> 0, ships 27001,27002, driving 27001"));
                Assert.Contains(m_serverLog, line => line.Contains("HiredCaptainSetCurrShipReq captain") && line.Contains("ship 27002 -> 0, ships 27001,27002, driving 27002"));
                // Its 120 exp and the sub rank's 50 or 80 (100 or 160 when doubled) come back as one
                // purple book (150) and blue ones (60) for the rest.
                // The captain shown is put into the first wingman slot and taken out again.
                Assert.Contains(m_serverLog, line => line.Contains("HiredCaptainWingManSetReq captain") && line.Contains("slot -1 -> 0: 0, wingmen [") && !line.EndsWith("[0,0,0]"));
                // The strike screen's first empty slot sets it again, its ship
                // select panel gives it the growth line's first ship, and it is taken out again.
                Assert.Equal(2, m_serverLog.FindAll(line => line.Contains("HiredCaptainWingManSetReq captain") && line.Contains("slot -1 -> 0: 0, wingmen [") && !line.EndsWith("[0,0,0]")).Count);
                Assert.Equal(2, m_serverLog.FindAll(line => line.Contains("HiredCaptainWingManSetReq captain") && line.EndsWith("slot 0 -> -1: 0, wingmen [0,0,0]")).Count);
                Assert.Contains(m_serverLog, line => line.Contains("HiredCaptainSetCurrShipReq captain") && line.Contains("ship 27001 -> 0, ships 27001,27002, driving 27001"));
                // Its feat learnt from the GM panel's book and kept with eight blank books
                // (the keep rate 0.2 + 8 x 10 % = 100 %): the books are taken and the feat's book comes back.
                Assert.Contains(m_serverLog, line => line.Contains("HiredCaptainRetireReq captain") && line.Contains("-> 0, item 27005 -8, item 27003 +1")
                    && line.EndsWith(", item 27102 +1, 2 captains"));
            }

            // A second run on the same server with the data sections kept (captains-relogin.input):
            // its first login brings the two captains' sections; the later hired is retired, and the
            // next login reads both sections from the player folder while the answer counts one, so
            // the client clears its list and the server sends the whole list.
            EllaLio.ZendaNex.Runtime.TaskNs.TaskManager.Instance.StopAllTasks();
            GameManager.Instance.OnApplicationQuit();
            ProjectX.Tests.Station.StationInputRun.ResetScreens();
            input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "captains-relogin.input"));
            UnityHost.Program.OpenGameScene();
            clock.Restart();
            // The feat names the captain screen's feat panel shows after the last login.
            var featsShownAfterLogin = new System.Collections.Generic.HashSet<string>();
            var loggedInAgain = false;
            while (clock.Elapsed.TotalSeconds < FullStartCaps.CaptainsRelogin && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                if (!loggedInAgain)
                {
                    lock (m_logs)
                    {
                        loggedInAgain = m_logs.Contains("OnPlayerInfoInitAck Clear m_dsHiredCaptainInfoList");
                    }
                }
                foreach (var text in loggedInAgain ? UnityEngine.Object.FindObjectsOfType<Text>() : new Text[0])
                {
                    if (text.name == "FeatNameText" && text.transform.parent != null && text.transform.parent.name == "CaptainFeatInfoPanelUIPrefab(Clone)")
                    {
                        featsShownAfterLogin.Add(text.text);
                    }
                }
                System.Threading.Thread.Sleep(16);
            }
            Assert.True(input.Done, input.Pending);
            Assert.Equal(1, ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBHiredCaptainManagement().GetCaptainList().Count);
            // The captain left learnt Rapid Fire I (feats book 27102, the retire's kept one among them)
            // before the log out, and the new login showed it (its feat panel), then Gunnery Expert I
            // (27101): two addition feats.
            var left = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBHiredCaptainManagement().GetCaptainList()[0];
            Assert.Equal(new[] { 27102, 27101 }, left.GetAdditionFeats().ConvertAll(feat => feat.GetFeatsId()).ToArray());
            var featsLoader = (ClientConfigDataLoader)GameManager.Instance.ConfigDataLoader;
            Assert.Contains(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featsLoader.GetConfigDataNpcCaptainFeatsInfo(27101).NameStrKey), featsShownAfterLogin);
            Assert.Contains(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featsLoader.GetConfigDataNpcCaptainFeatsInfo(27102).NameStrKey), featsShownAfterLogin);
            // The input ends on the strike screen: the list's rows that show a captain.
            var strike = (EllaLio.ProjectX.Runtime.UI.SignalStrikeUITask)UIManager.Instance.FindUITaskWithName("SignalStrikeUITask");
            var shownCaptains = (System.Collections.IList)typeof(EllaLio.ProjectX.Runtime.UI.SignalStrikeUITask).GetField("m_captainInfoCacheList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(strike);
            Assert.Equal(1, shownCaptains.Count);
            lock (m_logs)
            {
                // The first login kept what it held; the one after the retire cleared.
                Assert.Single(m_logs, line => line == "OnPlayerInfoInitAck Clear m_dsHiredCaptainInfoList");
            }
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("HiredCaptainRetireReq captain") && line.Contains("-> 0") && line.EndsWith(" 1 captains"));
                Assert.Contains(m_serverLog, line => line.EndsWith("PlayerInfoInitReq captains: the client holds 2 sections, the server 1: the whole list"));
                // One request a learnt book (and captains.input's): the Rapid Fire book tapped again
                // after its learn shows Learned and sends nothing.
                Assert.Equal(3, m_serverLog.FindAll(line => line.Contains("HiredCaptainLearnFeatsBookReq captain")).Count);
                Assert.Equal(2, m_serverLog.FindAll(line => line.Contains("HiredCaptainLearnFeatsBookReq captain") && line.EndsWith("(item 27102) -> 0, feats [27102 lv1]")).Count);
                Assert.Contains(m_serverLog, line => line.Contains("HiredCaptainLearnFeatsBookReq captain") && line.EndsWith("(item 27101) -> 0, feats [27102 lv1,27101 lv1]"));
            }
        }
    }
}
