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
            // lines, the two crack boxes from the GM panel, both into the crack slots, the second
            // removed from the queue, the first cracked at its time and opened for its rewards).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-crack.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-crack.input"));
            UnityHost.Program.OpenGameScene();

            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.ProductionCrack && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30001") && line.Contains("cracks in 10 s"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueAddBoxReq") && line.Contains("box 30002") && line.Contains("waits in the queue at place 2"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackQueueRemoveBoxReq") && line.Contains("-> 0, box 30002 back into the item store"));
                Assert.DoesNotContain(m_serverLog, line => line.Contains("CrackQueueRemoveBoxReq") && !line.Contains("-> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("CrackedBoxGetRewardReq") && line.Contains("-> 0, item 31011 x1, item 30002 x1 into the item store"));
            }
            // The first box left the store for its rewards; the second, removed from the queue
            // (the cracking first one the client refused to remove), is back in the store.
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            var store = playerCtx.GetLBItemStore();
            Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_CrackBox, 30001));
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 30002));
            var crack = playerCtx.GetLBCrack();
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_CrackBox, 30002));
            Assert.Equal(0, crack.GetCrackedBoxList().Count + crack.GetCrackSlotInfo().m_inQueueItemIndexList.Count);
        }
    }
}
