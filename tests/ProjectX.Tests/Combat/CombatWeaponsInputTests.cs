using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// README's high-slot weapon run: combat.weapons.input (StationInputRun) from the login screen
    /// through the GM panel's weapon, its fitting in the hangar and the undock to the weapon panel's
    /// high slot, tapped at an NPC ship beyond its range, then fired at it from close by; docked,
    /// the hangar's ammo reload screen reads the clip the launches left; undocked
    /// again, two more launches, the loss to the police ship, the rebirth and the salvage, and the
    /// reload screen reads the clip the server keeps.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CombatWeaponsInputTests
    {
        [Fact]
        public void TheHighSlotWeaponIsRefusedAtATargetOutOfItsRangeAndFiresAtItFromCloseBy()
        {
            using var run = new StationInputRun("combat.weapons.input");
            SolarSystemUITask.WeaponEquipGroupItemUIInfo highSlot = null;
            ClientSpaceShip target = null;
            float targetShield = -1;
            int firstAmmo = -1, lastAmmo = -1, lostAmmo = -1;
            var tips = new HashSet<string>();
            run.OnFrame = () =>
            {
                var screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask");
                bool docked;
                lock (run.ServerLog)
                {
                    docked = run.ServerLog.Exists(line => line.Contains(" docked at station "));
                }
                if (screen != null && screen.State == Task.TaskState.Running)
                {
                    foreach (var slot in Object.FindObjectsOfType<SolarSystemWeaponEquipItemUIController>())
                    {
                        if (slot.gameObject.name == "HighSlot0" && slot.GetWeaponEquipInfo() != null && docked)
                        {
                            lostAmmo = slot.GetWeaponEquipInfo().GetWeaponGroup().GetAmmoCount();
                        }
                        else if (slot.gameObject.name == "HighSlot0" && slot.GetWeaponEquipInfo() != null)
                        {
                            highSlot = slot.GetWeaponEquipInfo();
                            lastAmmo = highSlot.GetWeaponGroup().GetAmmoCount();
                            firstAmmo = firstAmmo < 0 ? lastAmmo : firstAmmo;
                        }
                    }
                    if (!docked)
                    {
                        target = ((SolarSystemUITask)screen).GetCurrSelectedTargetItemUIInfo()?.SpaceObj as ClientSpaceShip ?? target;
                        targetShield = target != null ? target.GetLBBasicCtx().GetCurrShield() : targetShield;
                    }
                }
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            };
            var clips = run.CollectTexts("ProgressBar");
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            // The hangar fitted the GM's railgun into the first high slot, and in space that
            // slot's button holds its weapon group.
            Assert.NotNull(highSlot);
            Assert.True(highSlot.IsWeaponGroup());
            Assert.Equal(23001, highSlot.GetWeaponGroup().GetConfInfo().ID);
            // The far NPC ship was refused by the client's launch check with the out-of-range tip,
            // and that tap sent nothing: before the dock the server saw only the two taps from close by.
            var loader = (ClientConfigDataLoader)EllaLio.ZendaNex.Runtime.GameManager.Instance.ConfigDataLoader;
            var outOfRange = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                loader.GetConfigDataErrorCodeTip(ErrorCode.ErrCodeWeaponEquipLaunchTargetIsOutOfFireRange).ValueStrKey);
            Assert.Contains(outOfRange, tips);
            lock (run.ServerLog)
            {
                Assert.Equal(2, run.ServerLog.TakeWhile(line => !line.Contains(" docked at station ")).Count(line => line.Contains("FightOperationCmdReq")));
                Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq WeaponUse high slot group 0 at " + target.ObjId + " -> 0")).Count);
            }
            // Each launch took a round from the clip the hangar filled (10 of ammo 300101), and its
            // 300 damage reached the client's NPC ship: its 600 shield fell to 0.
            Assert.Equal(10, firstAmmo);
            Assert.Equal(8, lastAmmo);
            Assert.Equal(0, targetShield);
            // Docked, the hangar ship holds the server's clip, not the undock's 10.
            Assert.Contains("8/10", clips);
            // Undocked again, two more launches left 6 rounds; the police ship destroyed the own
            // ship, and after the rebirth and the salvage the hangar ship holds the clip the server
            // keeps (the loss's HangarShipDetailInfoUpdateNtf), not the dock's 8.
            Assert.Equal(6, lostAmmo);
            lock (run.ServerLog)
            {
                Assert.Equal(4, run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq WeaponUse high slot group 0 at ") && line.EndsWith(" -> 0")).Count);
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("of Nova Reyes destroyed by ship 100101 of npc monster 24003")));
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("HangarShipSalvageReq hangar 0 salvage -> 0")));
            }
            Assert.Contains("6/10", clips);
            lock (run.Logs)
            {
                // The weapon panel's slots have the states their controller sets.
                Assert.DoesNotContain(run.Logs, line => line.Contains("has no state") && (line.Contains(" HighSlot") || line.Contains(" EquipSlot") || line.Contains(" Quality ")));
            }
        }
    }
}
