using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheProductionCrackInputCracksABoxAndTakesItsRewardsIntoTheItemStore()
        {
            // README's run: UnityHost with --input UnityHost/production-crack.input (login.input's
            // lines, the crack boxes from the GM panel; the item store's Go to crack on the crate
            // opens the crack screen;
            // the crate cracked at its time and opened for
            // its rewards; a core cracking 600 s with two more behind it, the second removed from
            // the queue, then four slots hold boxes; the fifth, locked, refused without real money
            // (the black market box) and the sixth with its tip; bought after the GM panel's real
            // money and given a crate; the first core opened now with real money, a last crate queued),
            // then production-crack-relogin.input once both crates have cracked while the user was away.
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-crack.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-crack.input"));
            UnityHost.Program.OpenGameScene();

            var tips = new System.Collections.Generic.HashSet<string>();
            // The message boxes' texts, each as it shows.
            var boxes = new System.Collections.Generic.List<string>();
            var lastBox = "";
            // The slots whose close showed without a queued box.
            var closesWithoutBox = new System.Collections.Generic.HashSet<string>();
            // The box store window, shown by a slot's tap and hidden by its Add.
            bool storeShown = false, storeClosed = false;
            // The state panel's time while it shows a waiting box (it kept the cracking box's
            // live time when a waiting box was picked after it).
            var waitTimes = new System.Collections.Generic.HashSet<string>();
            Action collect = () =>
            {
                var main = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.CrackManagerUIController>();
                if (main != null && main.CrackNoticeStateCtrl.gameObject.activeInHierarchy && main.CrackNoticeDetailStateCtrl.GetCurrentUIState()?.StateName == "WaitForCrack")
                {
                    waitTimes.Add(main.CrackTimerText.text);
                }
                var store = UnityEngine.GameObject.Find("SceneRoot/UIRoot")?.transform.Find("CrackManagerUILayer/CrackUIPrefab/ItemStoreWnd");
                storeClosed |= store != null && storeShown && !store.gameObject.activeSelf;
                storeShown |= store != null && store.gameObject.activeSelf;
                foreach (var slot in UnityEngine.Object.FindObjectsOfType<EllaLio.ProjectX.Runtime.UI.CrackSlotUIController>())
                {
                    var state = slot.CurrSlotState;
                    if (slot.SlotStateCtrl.GetCurrentUIState() != null && slot.CloseButton.gameObject.activeSelf
                        && state != EllaLio.ProjectX.Runtime.UI.CrackSlotUIController.SlotState.Cracking
                        && state != EllaLio.ProjectX.Runtime.UI.CrackSlotUIController.SlotState.WaitForCrack)
                    {
                        closesWithoutBox.Add(slot.name + " " + state);
                    }
                }
                var box = "";
                foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
                {
                    var parent = text.transform.parent;
                    if (parent != null && parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                    if (text.name == "Text" && text.text != "" && parent != null && parent.name == "TextGroup" && parent.parent != null && parent.parent.name == "MsgBoxUIPrefab")
                    {
                        box = text.text;
                    }
                }
                if (box != "" && box != lastBox)
                {
                    boxes.Add(box);
                }
                lastBox = box;
            };
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.ProductionCrack && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                collect();
            }

            Assert.True(input.Done, input.Pending);
            Assert.Empty(closesWithoutBox);
            Assert.True(storeShown && storeClosed);
            // A waiting core or crate shows its full time, 600 s or 10 s.
            Assert.NotEmpty(waitTimes);
            Assert.All(waitTimes, time => Assert.Contains(time, new[] { "00:10:00", "00:00:10" }));
            var blackMarket = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney).ValueStrKey);
            Assert.Equal("付费货币不足，是否前往黑市充值？", blackMarket);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30001") && line.Contains("cracks in 10 s"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackedBoxGetRewardReq") && line.Contains("-> 0, item 31011 x1, item 30002 x1 into the item store"));
                // The cores queue behind one that cracks for 600 s, however fast the frames run.
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("cracks in 600 s"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("waits in the queue at place 2"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("waits in the queue at place 3"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("waits in the queue at place 4"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueRemoveBoxReq") && line.Contains("-> 0, box 30002 back into the item store"));
                Assert.DoesNotContain(m_serverLog, line => line.Contains("CrackQueueRemoveBoxReq") && !line.Contains("-> 0"));
                // The fifth slot: refused without real money (-1532), bought with it; the second
                // crate waits in it behind the four cores.
                Assert.Contains(m_serverLog, line => line.Contains("CrackSlotExtendReq extendIndex 4 -> -1532, real money 100"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackSlotExtendReq extendIndex 4 -> 0, real money 100, 5 slots"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30001") && line.Contains("waits in the queue at place 5"));
                // The cracking core, opened now: its 600 s in real money, cracked and opened.
                Assert.Contains(m_serverLog, line => line.Contains("CrackSpeedUpByRealMoneyReq") && line.Contains("-> 0, real money 600"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackedBoxGetRewardReq") && line.Contains("-> 0, item 30001 x1, item 400101 x1 into the item store"));
            }
            // The refused purchase offered the black market; the sixth slot, locked while the fifth
            // was not bought, was refused (-1531) with its tip, the slot's number in it.
            Assert.Contains(blackMarket, boxes);
            Assert.Contains("请先开启前面的栏位，才能开启第6个栏位", tips);
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            var store = playerCtx.GetLBItemStore();
            var crack = playerCtx.GetLBCrack();
            Assert.Equal(5, crack.GetCrackSlotInfo().m_availableSlotCount);
            Assert.Equal(100UL, playerCtx.GetLBCharacter().GetRealMoney());
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));
            Assert.Equal(3, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_CrackBox, 30002));
            // The three cores behind the opened one went back to the store: the second crate
            // cracks at the queue's head (or has cracked, where the run's last steps took past its
            // 10 s), the third waits behind it.
            var queue = crack.GetCrackSlotInfo().m_inQueueItemIndexList;
            Assert.Equal(2, queue.Count + crack.GetCrackedBoxList().FindAll(index => store.GetItemByIndex(index).GetConfId() == 30001).Count);
            Assert.Equal(30001, store.GetItemByIndex(queue[0]).GetConfId());
            var texts = GameObject.Find("SceneRoot").GetComponentsInChildren<UnityEngine.UI.Text>(true);
            var slotPrices = Array.FindAll(texts, t => t.name == "RealMoneyText" && t.transform.parent.parent.parent.name == "CrackSlotGroup");
            Assert.Equal(6, slotPrices.Length);
            Assert.Equal(crack.CalcCrackSlotExtendRealmMoneyCost(5).ToString(), slotPrices[5].text);
            lock (m_logs)
            {
                // The report's close: the crate's slot shows its state panel again.
                var closed = m_logs.FindLastIndex(line => line == "CrackManagerUITask OnCrackReportWndBGButtonClick");
                Assert.Contains(m_logs.GetRange(closed, m_logs.Count - closed), line => line == "CrackStatePanel--ShowOrHideCrackStatePanel state:Show");
            }

            // The next login on the same server, once both crates' times have passed while the user
            // was away: the server tells their cracks after the login's data, the client takes them.
            // The crate at the queue's head at the run's end is the one checked so (the last one
            // alone, where the first has cracked already).
            var lastCrateIndex = queue[queue.Count - 1];
            var left = crack.GetCrackSlotInfo().m_endTime - playerCtx.GetCurrServerTime()
                + TimeSpan.FromSeconds(queue.Count > 1 ? store.GetItemByIndex(lastCrateIndex).GetConfigInfo<ConfigDataCrackBoxInfo>().CrackTimeCost : 0);
            var crateIndex = queue[0];
            EllaLio.ZendaNex.Runtime.TaskNs.TaskManager.Instance.StopAllTasks();
            GameManager.Instance.OnApplicationQuit();
            ProjectX.Tests.Station.StationInputRun.ResetScreens();
            if (left > TimeSpan.Zero)
            {
                System.Threading.Thread.Sleep(left + TimeSpan.FromSeconds(1));
            }
            int loginLine;
            lock (m_serverLog)
            {
                Assert.DoesNotContain(m_serverLog, line => line.EndsWith("crack box at " + crateIndex + " is cracked"));
                loginLine = m_serverLog.Count;
            }
            input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-crack-relogin.input"));
            UnityHost.Program.OpenGameScene();
            boxes.Clear();
            clock.Restart();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.ProductionCrackRelogin && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                collect();
            }
            Assert.True(input.Done, input.Pending);
            Assert.Empty(closesWithoutBox);
            lock (m_serverLog)
            {
                var relogin = m_serverLog.GetRange(loginLine, m_serverLog.Count - loginLine);
                var init = relogin.FindIndex(line => line.Contains("PlayerInfoInitReq -> player"));
                var cracked = relogin.FindIndex(line => line.EndsWith("crack box at " + crateIndex + " is cracked"));
                Assert.InRange(init, 0, cracked - 1);
                Assert.Contains(relogin, line => line.Contains("CrackedBoxGetRewardReq box " + crateIndex + " -> 0, item 31011 x1, item 30002 x1"));
                // Seen, it stood cracked when the screen opened again, and the last crate after the
                // first one's Open: the state panel's Open showed and took it.
                Assert.Contains(relogin, line => line.Contains("CrackedBoxGetRewardReq box " + lastCrateIndex + " -> 0"));
                // Other values: a core's speed-up with the 100 left, refused by the client (-1538),
                // and the sixth slot (200), refused by the server.
                Assert.Contains(relogin, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("cracks in 600 s"));
                Assert.DoesNotContain(relogin, line => line.Contains("CrackSpeedUpByRealMoneyReq"));
                Assert.Contains(relogin, line => line.Contains("CrackSlotExtendReq extendIndex 5 -> -1532, real money 200"));
            }
            lock (m_logs)
            {
                Assert.Contains(m_logs, line => line == "OnCrackCompleteNtf boxItemIndex " + crateIndex);
                Assert.DoesNotContain(m_logs, line => line.Contains("GameManager tick exception"));
                // The speed-up's tap reached the screen's check, which sent nothing.
                Assert.Contains(m_logs, line => line == "CrackManagerUITask OnCrackingBoxInfoWndSpeedUpButtonClick");
            }
            Assert.Contains(blackMarket, boxes);
            playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            Assert.Equal(3, playerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));
            Assert.Single(playerCtx.GetLBCrack().GetCrackSlotInfo().m_inQueueItemIndexList);
            Assert.Empty(playerCtx.GetLBCrack().GetCrackedBoxList());
            Assert.Equal(100UL, playerCtx.GetLBCharacter().GetRealMoney());
        }
    }
}
