using System;
using System.Collections.Generic;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Character
{
    /// <summary>
    /// README's kill record run: combat.input's fight destroys an NPC ship and then the own ship,
    /// and on the same server character.killrecords.input opens the character window's kill
    /// records (CharacterKillRecordUITask) and one record's detail
    /// (CharacterKillRecordDetailInfoUITask), then the ranking's kill lists, frame by frame from the
    /// start.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class KillRecordInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public KillRecordInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            var cache = System.IO.Path.Combine(Application.persistentDataPath, "ServerDataSection");
            if (System.IO.Directory.Exists(cache))
            {
                System.IO.Directory.Delete(cache, true);
            }
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        // CI runs it in a process of its own (.ci/lanes.py): after other starts in the same process
        // the frames are slower and the combat run's first part did not end within its 360 s.
        [Fact]
        public void TheFightsKillAndLossAreListedARecordOpensAndTheRankingCountsTheKill()
        {
            Run("combat.input", FullStartCaps.KillRecordCombat, () => false);
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");

            CharacterKillRecordDetailInfoUITask detail = null;
            var input = Run("character.killrecords.input", FullStartCaps.KillRecords, () =>
            {
                detail = UIManager.Instance?.FindUITaskWithName("CharacterKillRecordDetailInfoUITask") as CharacterKillRecordDetailInfoUITask ?? detail;
                return false;
            });

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                Assert.Single(m_serverLog.FindAll(line => line.Contains("KillRecordInfoNtf record 1: ship") && line.Contains("of npc monster 24001 destroyed by")));
                Assert.Single(m_serverLog.FindAll(line => line.Contains("KillRecordInfoNtf record 2: ship") && line.Contains("destroyed by ship") && line.EndsWith("of npc monster 24002")));
                // The ranking's kill count list counts the records the character won: the one kill.
                Assert.Contains(m_serverLog, line => line.EndsWith("RankingListInfoQueryReq KillRecordCount top 1 -> 0, [Nova Reyes 1], own rank 1"));
            }
            // The login's kill records section holds both; the list split them by the winner.
            var ctx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            var records = ctx.GetLBKillRecord().GetKillRecordList();
            Assert.Equal(2, records.Count);
            Assert.Single(records.FindAll(record => record.m_winnerInfo.m_playerGameUserId == ctx.m_gameUserId));
            Assert.Single(records.FindAll(record => record.m_losserInfo.m_playerGameUserId == ctx.m_gameUserId && record.m_lostShipInstanceId != 0));
            Assert.NotNull(detail);
        }

        private UnityHost.InputScript Run(string inputName, int seconds, Func<bool> done)
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", inputName)))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", inputName));
            var launcher = UnityHost.Program.OpenGameScene();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds && !input.Done && !done())
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }
            // The input's last lines wait on their screens.
            for (var i = 0; i < 120 && !input.Done; i++)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }
            Object.Destroy(launcher);
            return input;
        }
    }
}
