using System;
using EllaLio.ConfigData;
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
            // lines, the crack boxes from the GM panel, three into the crack slots, the second
            // removed from the queue, the first cracked at its time and opened for its rewards; then
            // four slots hold boxes and the fifth, locked, opens its unlock window; the sixth, locked
            // while the fifth is not bought, is refused with its tip and the fifth opens again).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-crack.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-crack.input"));
            UnityHost.Program.OpenGameScene();

            var tips = new System.Collections.Generic.HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.ProductionCrack && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30001") && line.Contains("cracks in 10 s"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("waits in the queue at place 2"));
                // The third slot's box and, behind the one cracking after the first, the fourth's.
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("waits in the queue at place 3"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("waits in the queue at place 4"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueRemoveBoxReq") && line.Contains("-> 0, box 30002 back into the item store"));
                Assert.DoesNotContain(m_serverLog, line => line.Contains("CrackQueueRemoveBoxReq") && !line.Contains("-> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackedBoxGetRewardReq") && line.Contains("-> 0, item 31011 x1, item 30002 x1 into the item store"));
            }
            // The first box left the store for its rewards; the second, removed from the queue
            // (the cracking first one the client refused to remove), went back to the store and
            // into a slot again with the other two: four boxes fill the four available slots.
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            var store = playerCtx.GetLBItemStore();
            Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_CrackBox, 30001));
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 30002));
            var crack = playerCtx.GetLBCrack();
            Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_CrackBox, 30002));
            Assert.Equal(4, crack.GetCrackedBoxList().Count + crack.GetCrackSlotInfo().m_inQueueItemIndexList.Count);
            // The group's six slots: the fifth and sixth, locked, show the prices of slots 4 and 5,
            // and the fifth's tap opened the unlock window with its price; the sixth's was refused
            // (-1531, slots are bought in order) with its tip, the slot's number in it.
            Assert.Contains("请先开启前面的栏位，才能开启第6个栏位", tips);
            var texts = GameObject.Find("SceneRoot").GetComponentsInChildren<UnityEngine.UI.Text>(true);
            var slotPrices = Array.FindAll(texts, t => t.name == "RealMoneyText" && t.transform.parent.parent.parent.name == "CrackSlotGroup");
            Assert.Equal(6, slotPrices.Length);
            Assert.Equal(crack.CalcCrackSlotExtendRealmMoneyCost(4).ToString(), slotPrices[4].text);
            Assert.Equal(crack.CalcCrackSlotExtendRealmMoneyCost(5).ToString(), slotPrices[5].text);
            Assert.Equal(slotPrices[4].text, Array.Find(texts, t => t.name == "MoneyText" && t.transform.parent.parent.parent.name == "UnlockCrackSlotWnd").text);
        }
    }
}
