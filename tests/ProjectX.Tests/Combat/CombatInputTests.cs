using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// README's combat run: combat.input (StationInputRun) from the login screen through the undock
    /// to the target list's hostile tab, the NPC ship chosen there and locked by the normal attack
    /// button, and the fight that destroys it; then the second NPC ship destroys the own ship and
    /// the rebirth window takes the character into the station, whose shop sells a good into the
    /// store and whose hangar shows the ship destroyed and salvages it from the salvage screen; on
    /// the same server combat.discard.input loses the
    /// salvaged ship again, founds a guild once reborn and discards the ship.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CombatInputTests
    {
        [Fact]
        public void TheCombatInputDestroysAnNpcShipThenLosesItsShipIsRebornInTheStationAndSalvagesItThenDiscardsIt()
        {
            using var run = new StationInputRun("combat.input");
            SolarSystemUITask screen = null;
            ClientSelfPlayerSpaceShip selfShip = null;
            SolarSystemUITask.TargetItemUIInfo target = null;
            ClientSpaceShip locked = null;
            float lockedShield = 0, lockedArmor = 0, selfShield = 0;
            RebirthUITask rebirth = null;
            UITaskBase station = null;
            bool lootInCargo = false, buffsShown = false;
            var buffDetailRows = new HashSet<string>();
            var tips = run.CollectTexts("TipWindowTextItem(Clone)");
            // The target list's rows (selected or not: their state) and tabs, and the hull icons.
            var rowStates = new HashSet<string>();
            var tabStates = new HashSet<string>();
            string rowHull = null, panelHull = null;
            run.OnFrame += () =>
            {
                foreach (var row in Object.FindObjectsOfType<SolarSystemTargetItemUIController>())
                {
                    if (row.CurrentItemUIInfo != null && row.CurrentItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_NpcShip)
                    {
                        rowStates.Add(row.CurrentItemUIInfo.IsSelected + " " + row.TargetItemSelectedStateCtrl.GetCurrentUIState()?.StateName);
                        rowHull = row.m_targetImage.sprite?.name ?? rowHull;
                    }
                }
                foreach (var tab in Object.FindObjectsOfType<SolarSystemTargetListUIController>())
                {
                    tabStates.Add("NoFriendly " + tab.m_noFriendlyToggleStateCtrl.GetCurrentUIState()?.StateName);
                    tabStates.Add("Friendly " + tab.m_friendlyToggleStateCtrl.GetCurrentUIState()?.StateName);
                    tabStates.Add("BuildingsAndDropBox " + tab.m_buildingsAndDropBoxToggleStateCtrl.GetCurrentUIState()?.StateName);
                }
                foreach (var panel in Object.FindObjectsOfType<SolarSystemSelectedTargetUIController>())
                {
                    panelHull = panel.m_targetImage.sprite?.name ?? panelHull;
                }
            };
            var escortTexts = new HashSet<string>();
            run.OnFrame += () =>
            {
                foreach (var notice in Object.FindObjectsOfType<SolarSystemNoticeUIController>())
                {
                    escortTexts.Add(notice.WingShipDestroyText.text);
                }
                foreach (var row in Object.FindObjectsOfType<SolarSystemShipBuffDetailInfoItemUIController>())
                {
                    if (row.transform.parent.name == "Content")
                    {
                        buffDetailRows.Add(row.m_buffName.text + ": " + row.m_buffDetailText.text);
                    }
                }
            };
            run.OnFrame += () =>
            {
                screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask") as SolarSystemUITask;
                selfShip = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance?.PlayerContext)?.SelfShip ?? selfShip;
                if (locked == null)
                {
                    target = screen?.GetCurrSelectedTargetItemUIInfo() ?? target;
                    buffsShown |= target != null && target.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Attack, true)
                        && target.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Defense, true) && !target.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Electric, true);
                    locked = selfShip?.GetLBFireControll().GetLockedTarget() as ClientSpaceShip;
                }
                if (rebirth == null && UIManager.Instance?.FindUITaskWithName("RebirthUITask") is RebirthUITask shown && shown.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
                {
                    rebirth = shown;
                }
                if (rebirth != null && rebirth.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Stopped)
                {
                    station = UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true);
                }
                lootInCargo |= selfShip != null && !selfShip.IsDead() && selfShip.GetLBShipItemStore().GetShipStoreItemByConfigId(StoreItemType.StoreItemType_Normal, 31011) != null;
                if (locked != null && !locked.IsDead())
                {
                    lockedShield = locked.GetLBBasicCtx().GetCurrShield();
                    lockedArmor = locked.GetLBBasicCtx().GetCurrArmor();
                    selfShield = selfShip.GetLBBasicCtx().GetCurrShield();
                }
            };
            // The salvage: the hangar's rows marked destroyed, and the salvage screen's states.
            var destroyedRowShown = false;
            var salvageStates = new HashSet<string>();
            var shipStoreIndex = -1;
            run.OnFrame += () =>
            {
                var hangars = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance?.PlayerContext)?.GetLBShipHangars();
                var hangarShip = hangars != null && hangars.GetHangerListCount() > 0 ? hangars.GetLBStaticPlayerShipByHangarIndex(0) : null;
                if (hangarShip != null)
                {
                    shipStoreIndex = ((EllaLio.ProjectX.Common.IStaticPlayerShipDataContainer)hangarShip.GetShipDataContainer()).GetShipStoreItemIndex();
                }
                foreach (var row in Object.FindObjectsOfType<HangarShipListItemUIController>())
                {
                    destroyedRowShown |= row.ShipDestoryedGroup.activeInHierarchy && row.transform.parent?.parent?.parent?.name == "ShipListPanel";
                }
                foreach (var salvage in Object.FindObjectsOfType<HangarShipSalvageUIController>())
                {
                    var ship = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext).GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0);
                    salvageStates.Add(salvage.m_shipSalvageStateCtrl.GetCurrentUIState()?.StateName + " " + ship?.GetLBStaticBasicCtx().GetShipDestroyState());
                }
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            // A purchase after the loss, before the salvage: the Supply Crate reached
            // the client's item store at the slot the server gave (the loot the lost ship picked up
            // left the server's store with it; its slots past the store's end threw
            // CreateEmptyItemForIndex index error before).
            var firstCtx = (EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            Assert.Equal(1, firstCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 22001));
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("NpcShopBuyItemReq 22002 x1 -> 0")));
            }
            Assert.True(run.RunThroughJob(99, out pending, "combat.discard.input"), pending);
            lock (run.ServerLog)
            {
                // The two fighting NPC ships (the wormhole gate's keeper, a building row, and the
                // police ship of the crime run are in view too; the second undock sees the second again).
                Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("npc ship") && line.Contains("in view") && !line.Contains("(monster 21001)") && !line.Contains("(monster 24003)"))
                    .Select(line => line.Substring(line.IndexOf("npc ship"))).Distinct().Count());
            }
            // The first row of the hostile tab's two NPC ships was selected.
            Assert.Equal(SpaceObjectType.SpaceObjectType_NpcShip, target.SpaceObjType);
            Assert.IsType<ClientNpcSpaceShip>(target.SpaceObj);
            // Its monster row's static bufs (24001 attack, 24002 defence) came with it into view and
            // are the selected target panel's buffs.
            Assert.True(buffsShown);
            // A tap on them opened its buff detail: a row for each buf, its name and effect.
            var strings = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager;
            var loader = (ClientConfigDataLoader)EllaLio.ZendaNex.Runtime.GameManager.Instance.ConfigDataLoader;
            Assert.Equal(new HashSet<string>
            {
                strings.GetStringInDefaultStringTable(loader.GetConfigDataBufInfo(24001).NameStrKey) + ": 全部伤害+10%",
                strings.GetStringInDefaultStringTable(loader.GetConfigDataBufInfo(24002).NameStrKey) + ": 装甲动能抗性+10%",
            }, buffDetailRows);
            // The normal attack button sent the lock, and the server's sync event locked the
            // selected NPC ship in the own ship's fire control.
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq LockTarget " + target.SpaceObj.ObjId + " -> locked")));
            }
            Assert.Same(target.SpaceObj, locked);
            // The fight: the normal attack's hits took the NPC ship's shield and then its armour
            // (150 a wave) until the server's sync event destroyed it; it fired back at the own ship.
            Assert.True(locked.IsDead());
            Assert.Equal(0, lockedShield);
            Assert.Equal(150, lockedArmor);
            Assert.True(selfShield < selfShip.GetLBBasicCtx().GetShieldMax());
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("npc ship " + locked.ObjId + " (monster 24001) destroyed")));
            }
            // Loot: the destroyed NPC ship's box (its monster's drop row 24001) was picked up, and its
            // Refined Ore came into the ship's cargo (and the second NPC ship's, at the second undock).
            lock (run.ServerLog)
            {
                Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("drop box") && line.Contains("picked: 2 items into the ship's cargo")).Count);
            }
            Assert.True(lootInCargo);
            Assert.Contains(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess),
                SolarSystemUIHelper.GetDropBoxItemDescStr(StoreItemType.StoreItemType_Normal, 31011, 1)), tips);
            // Death and rebirth: the second NPC ship destroyed the own ship; the solar system,
            // its self ship dead, answered the server's station entry with the rebirth window,
            // whose Resurgence button started the station screen.
            Assert.True(selfShip.IsDead());
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("own ship " + selfShip.ObjId + " destroyed by npc ship")));
                Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("reborn in station 1")).Count);
            }
            Assert.NotNull(rebirth);
            Assert.NotNull(station);
            // Salvage: the lost ship came back destroyed (PVE) into its hangar; the salvage screen's
            // info and buy panels showed, and the server took the 100 real money and restored it.
            Assert.True(destroyedRowShown);
            Assert.Contains("PVEShow PVEDestroy", salvageStates);
            Assert.Contains("BuyContractShow PVEDestroy", salvageStates);
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("HangarShipSalvageReq hangar 0 salvage -> 0, real money 100 paid, 0 left")));
            }
            var ctx = (EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            Assert.Equal(0UL, ctx.GetLBCharacter().GetRealMoney());
            Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HangarShipSalvageSucceed), tips);
            // Discard: the salvaged ship undocked again, the police ship destroyed it,
            // and the salvage screen's Abandon discarded it: the server took it out of its hangar,
            // and the client's DestoryShipImpl took its ship item out of the store by its index
            // (the starter ship had none and threw), showed the tip and refreshed the empty hangar.
            lock (run.ServerLog)
            {
                Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("ship 1 in space in solar system 1001")).Count);
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("HangarShipSalvageReq hangar 0 discard -> 0")));
            }
            Assert.True(shipStoreIndex >= 0);
            Assert.Null(ctx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0));
            Assert.True(ctx.GetLBItemStore().GetItemByIndex(shipStoreIndex).IsDeleted());
            Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AlreadyAbandonSalvageDetoryedShip), tips);
            // Reborn in the station, the client holds no ship in space (the lost
            // one stayed, and the founding's guild info threw at it); the guild is founded.
            Assert.Null(ctx.SelfShip);
            Assert.Equal(1u, ctx.GetLBGuild().GetGuildId());
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("GuildCreateReq \"Star Wardens\" [STAR]") && line.EndsWith("-> 0, guild 1")));
            }
            // The space HUD's target list marks the chosen row (Select, the others Unselect) and
            // its tabs; the row and the selected target panel show the NPC hull icon the screen
            // loads; the HUD's objects have the states their controllers set.
            Assert.Contains("True Select", rowStates);
            Assert.Contains("False Unselect", rowStates);
            Assert.Contains("NoFriendly Normal", tabStates);
            Assert.Contains("Friendly Normal", tabStates);
            Assert.Contains("BuildingsAndDropBox Normal", tabStates);
            Assert.Equal("Icon_UI_Battle_NpcShip_FF", rowHull);
            Assert.Equal("Icon_UI_Battle_NpcShip_FF", panelHull);
            lock (run.Logs)
            {
                Assert.DoesNotContain(run.Logs, line => line.Contains("is not loaded"));
                Assert.DoesNotContain(run.Logs, line => line.Contains("has no state"));
                Assert.DoesNotContain(run.Logs, line => line.Contains("CreateEmptyItemForIndex"));
            }
            // The space notice's escort ship texts are StringTable 423-426, the ids its code reads.
            Assert.Contains("友舰被摧毁", escortTexts);
        }
    }
}
