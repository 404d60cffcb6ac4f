using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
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
    /// the undock to the weapon panel's high slot, tapped at an NPC ship beyond its range, then
    /// fired at it from close by.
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
        public void TheHighSlotWeaponIsRefusedAtATargetOutOfItsRangeAndFiresAtItFromCloseBy()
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
            ClientSpaceShip target = null;
            float targetShield = -1;
            int firstAmmo = -1, lastAmmo = -1;
            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 300 && !input.Done)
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
                            lastAmmo = highSlot.GetWeaponGroup().GetAmmoCount();
                            firstAmmo = firstAmmo < 0 ? lastAmmo : firstAmmo;
                        }
                    }
                    target = ((SolarSystemUITask)screen).GetCurrSelectedTargetItemUIInfo()?.SpaceObj as ClientSpaceShip ?? target;
                    targetShield = target != null ? target.GetLBBasicCtx().GetCurrShield() : targetShield;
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
            // and that tap sent nothing: the server saw only the two taps from close by.
            var loader = (ClientConfigDataLoader)EllaLio.ZendaNex.Runtime.GameManager.Instance.ConfigDataLoader;
            var outOfRange = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                loader.GetConfigDataErrorCodeTip(ErrorCode.ErrCodeWeaponEquipLaunchTargetIsOutOfFireRange).ValueStrKey);
            Assert.Contains(outOfRange, tips);
            lock (m_serverLog)
            {
                Assert.Equal(2, m_serverLog.FindAll(line => line.Contains("FightOperationCmdReq")).Count);
                Assert.Equal(2, m_serverLog.FindAll(line => line.Contains("FightOperationCmdReq WeaponUse high slot group 0 at " + target.ObjId + " -> 0")).Count);
            }
            // Each launch took a round from the clip the hangar filled (10 of ammo 300101), and its
            // 300 damage reached the client's NPC ship: its 600 shield fell to 0.
            Assert.Equal(10, firstAmmo);
            Assert.Equal(8, lastAmmo);
            Assert.Equal(0, targetShield);
        }
    }
}
