using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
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
    /// README's equipment run: combat.equip.input (StationInputRun) from the login screen through
    /// the GM panel's equipment, its fitting into a middle slot in the hangar and the undock to the
    /// weapon panel's equipment button, whose use attaches the equipment's buf to the own ship; a
    /// second tap within its CD is refused.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CombatEquipInputTests
    {
        [Fact]
        public void TheMiddleSlotEquipmentAttachesItsBufToTheOwnShipAndIsRefusedOnItsCD()
        {
            using var run = new StationInputRun("combat.equip.input");
            SolarSystemUITask.WeaponEquipGroupItemUIInfo equipSlot = null;
            bool buffHiddenBeforeUse = false, bufAttached = false, buffShown = false;
            var tips = new HashSet<string>();
            var buffDetailRows = new HashSet<string>();
            run.OnFrame = () =>
            {
                foreach (var row in Object.FindObjectsOfType<SolarSystemShipBuffDetailInfoItemUIController>())
                {
                    if (row.transform.parent.name == "Content")
                    {
                        buffDetailRows.Add(row.m_buffName.text + ": " + row.m_buffDetailText.text);
                    }
                }
                var screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask");
                if (screen != null && screen.State == Task.TaskState.Running)
                {
                    var self = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext).SelfShip;
                    bool defenseBuffShown = false, defenseBuffHidden = false;
                    foreach (var buffPanel in Object.FindObjectsOfType<SolarSystemSelfShipBuffInfoUIController>())
                    {
                        defenseBuffShown |= buffPanel.DefenseBuffObj != null && buffPanel.DefenseBuffObj.activeInHierarchy;
                        defenseBuffHidden |= buffPanel.gameObject.activeInHierarchy && buffPanel.DefenseBuffObj != null && !buffPanel.DefenseBuffObj.activeSelf;
                    }
                    bool used;
                    lock (run.ServerLog)
                    {
                        used = run.ServerLog.Exists(line => line.Contains("FightOperationCmdReq EquipUse"));
                    }
                    buffHiddenBeforeUse |= !used && defenseBuffHidden;
                    bufAttached |= self != null && self.GetLBBufContainer().GetFirstBufByBufConfId(24003) != null;
                    buffShown |= used && defenseBuffShown;
                    foreach (var slot in Object.FindObjectsOfType<SolarSystemWeaponEquipItemUIController>())
                    {
                        if (slot.gameObject.name == "EquipSlot0" && slot.GetWeaponEquipInfo() != null && slot.GetWeaponEquipInfo().IsEquipGroup())
                        {
                            equipSlot = slot.GetWeaponEquipInfo();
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
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            // The hangar fitted the GM's equipment into the first middle slot, and in space the
            // first equipment button holds its group.
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("HangarShipAddWeaponEquip2SlotReq hangar 0 middle slot 0") && line.Contains("-> 0")));
            }
            Assert.NotNull(equipSlot);
            Assert.Equal(24001, equipSlot.GetEquipGroup().GetConfInfo().ID);
            // The first tap sent the use once; the server attached the equipment's buf, which the
            // own ship took and its buff panel showed (a defence buff), where none showed before.
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq EquipUse")));
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq EquipUse ShipEquipSlotType_Middle slot group 0 -> 0")));
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("attaches buf 24003 to own ship")));
            }
            Assert.True(buffHiddenBeforeUse);
            Assert.True(bufAttached);
            Assert.True(buffShown);
            // The second tap, within the group's CD, was refused by the client's launch check
            // with its tip, and sent nothing (the one use above).
            var loader = (EllaLio.ConfigData.ClientConfigDataLoader)EllaLio.ZendaNex.Runtime.GameManager.Instance.ConfigDataLoader;
            var onCD = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                loader.GetConfigDataErrorCodeTip(ErrorCode.ErrCodeWeaponEquipLaunchOnGroupCD).ValueStrKey);
            Assert.Contains(onCD, tips);
            // The self info panel's buff icons opened the own ship's buff detail: the one buf.
            var bufName = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(loader.GetConfigDataBufInfo(24003).NameStrKey);
            Assert.Equal(new HashSet<string> { bufName + ": 护盾动能抗性+20%" }, buffDetailRows);
        }
    }
}
