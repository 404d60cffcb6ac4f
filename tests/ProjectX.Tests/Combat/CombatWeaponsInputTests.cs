using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// README's high-slot weapon run: UnityHost with --input UnityHost/combat.weapons.input, frame
    /// by frame, from the login screen through the GM panel's weapon, its fitting in the hangar and
    /// the undock to the weapon panel's high slot, tapped at an NPC ship beyond its range.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CombatWeaponsInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public CombatWeaponsInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void TheHighSlotWeaponIsRefusedAtATargetOutOfItsRange()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "combat.weapons.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "combat.weapons.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            SolarSystemUITask.WeaponEquipGroupItemUIInfo highSlot = null;
            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 160 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                var screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask");
                if (screen != null && screen.State == Task.TaskState.Running)
                {
                    foreach (var slot in Object.FindObjectsOfType<SolarSystemWeaponEquipItemUIController>())
                    {
                        if (slot.gameObject.name == "HighSlot0" && slot.GetWeaponEquipInfo() != null)
                        {
                            highSlot = slot.GetWeaponEquipInfo();
                        }
                    }
                }
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // The hangar fitted the GM's railgun into the first high slot, and in space that
            // slot's button holds its weapon group.
            Assert.NotNull(highSlot);
            Assert.True(highSlot.IsWeaponGroup());
            Assert.Equal(23001, highSlot.GetWeaponGroup().GetConfInfo().ID);
            // The far NPC ship was refused by the client's launch check with the out-of-range tip,
            // and no fight command went to the server.
            var loader = (ClientConfigDataLoader)EllaLio.ZendaNex.Runtime.GameManager.Instance.ConfigDataLoader;
            var outOfRange = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                loader.GetConfigDataErrorCodeTip(ErrorCode.ErrCodeWeaponEquipLaunchTargetIsOutOfFireRange).ValueStrKey);
            Assert.Contains(outOfRange, tips);
            lock (m_serverLog)
            {
                Assert.DoesNotContain(m_serverLog, line => line.Contains("FightOperationCmdReq"));
            }
        }
    }
}
