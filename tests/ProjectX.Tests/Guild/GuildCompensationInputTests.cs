using System;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// README's compensation run: combat.input's fight loses the character's ship, and on the same
    /// server guild-compensation.input founds a guild, puts a ship of that kind into its store from
    /// the GM panel, asks for the compensation from the kill record's detail
    /// (CharacterKillRecordDetailInfoUITask), opens it (GuildCompensationDetailUITask) and gives the
    /// ship out of the guild store with its Compensation button.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildCompensationInputTests
    {
        [Fact]
        public void ALostShipsCompensationIsAskedForAndTheGuildStoreGivesTheShip()
        {
            using var run = new StationInputRun("combat.input");
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            // The first client's tasks stop with its scene, as its process would end.
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            var tips = run.CollectTexts("TipWindowTextItem(Clone)");
            // Whether the compensation's hint was still open half a second after its Confirm was
            // taken.
            int framesAfterConfirm = 0;
            bool hintOpenAfterConfirm = false;
            // The kill record's detail under the compensation's detail its Issue opened: paused,
            // not left running with its compensation listener behind it.
            var recordDetailStates = new System.Collections.Generic.HashSet<Task.TaskState>();
            run.OnFrame += () =>
            {
                if (UIManager.Instance.FindUITaskWithName("GuildCompensationDetailUITask") is Task detail && detail.State == Task.TaskState.Running
                    && UIManager.Instance.FindUITaskWithName("CharacterKillRecordDetailInfoUITask") is Task recordDetail)
                {
                    recordDetailStates.Add(recordDetail.State);
                }
                lock (run.ServerLog)
                {
                    framesAfterConfirm += run.ServerLog.Exists(line => line.Contains("GuildCompensationConfirmReq 2 -> 0")) ? 1 : 0;
                }
                hintOpenAfterConfirm |= framesAfterConfirm > 30 && Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.GuildCompensationHintUIController>() != null;
            };
            Assert.True(run.RunThroughJob(99, out pending, "guild-compensation.input"), pending);
            Assert.False(hintOpenAfterConfirm);
            Assert.Equal(new[] { Task.TaskState.Paused }, recordDetailStates);

            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.Contains("GuildCompensationCreateReq kill record 2 -> 0, 1 lost items"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildCompensationConfirmReq 2 -> 0, 1 items given"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildCompensationListReq -> 0, 1 compensations"));
            }
            // The owner's own donation is refused by the client; the guild store's is given.
            Assert.Contains("你拥有的该物品数量不足", tips);
            Assert.Contains("军团补偿已发放", tips);
            var list = UIManager.Instance.FindUITaskWithName("GuildCompensationUITask");
            Assert.NotNull(list);
            var shown = Array.ConvertAll(Object.FindObjectsOfType<Text>(), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("GuildCompensationShipItemUIPrefab/PlayerNmaeText: Nova Reyes", shown);
            Assert.Contains("GuildCompensationShipItemUIPrefab/CompensationProgressText: 1/1", shown);
        }
    }
}
