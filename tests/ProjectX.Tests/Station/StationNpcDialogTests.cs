using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// Job 1 of the station: a tap on the shop building opens the shop room's NPC list
    /// (NpcListDialogUITask) on the quartermaster's greeting; the second NPC is chosen and the
    /// server answers its greeting; its Goodbye returns to the station screen, whose player list
    /// and detail panel each show on their button and hide again; the list's row names
    /// the player.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StationNpcDialogTests
    {
        [Fact]
        public void TheShopRoomListsItsTwoNpcsAndTheirGreetingsComeFromTheServer()
        {
            using (var run = new StationInputRun())
            {
                // The panels seen shown and then hidden.
                var panels = new[]
                {
                    "SpaceStationUILayer/StationVersionBusinessUIPrefab/Margin/PlayerListPanel",
                    "SpaceStationIntroduceUILayer/SpaceportExplainUIPrefab/DescriptionImage",
                };
                var panelsShown = new System.Collections.Generic.HashSet<string>();
                var panelsClosed = new System.Collections.Generic.HashSet<string>();
                // The player list's rows.
                var rows = new System.Collections.Generic.HashSet<string>();
                run.OnFrame = () =>
                {
                    foreach (var row in UnityEngine.Object.FindObjectsOfType<SpaceStationPlayerListItemUIController>())
                    {
                        rows.Add(row.PlayerNameText.text + " " + row.LvText.text);
                    }
                    foreach (var path in panels)
                    {
                        var panel = UnityEngine.GameObject.Find("SceneRoot/UIRoot")?.transform.Find(path);
                        if (panel != null && panel.gameObject.activeSelf)
                        {
                            panelsShown.Add(path);
                        }
                        else if (panel != null && panelsShown.Contains(path))
                        {
                            panelsClosed.Add(path);
                        }
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(1, out pending), pending);
                Assert.Equal(panels, System.Linq.Enumerable.Where(panels, panelsClosed.Contains));
                Assert.Contains("Nova Reyes 1", rows);

                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("NpcDialogStartReq npc 22001 -> 0, dialog 22001, 2 options"));
                    Assert.Contains(run.ServerLog, line => line.Contains("NpcDialogStartReq npc 22002 -> 0, dialog 22002, 1 options"));
                }
                var list = run.FindTask<NpcListDialogUITask>(NpcListDialogUITask.TaskName);
                Assert.Equal(Task.TaskState.Paused, list.State);
                Assert.Equal(Task.TaskState.Running, run.FindTask<SpaceStationUITask>("SpaceStationUITask").State);
                lock (run.Logs)
                {
                    Assert.Empty(run.Exceptions);
                }
            }
        }
    }
}
