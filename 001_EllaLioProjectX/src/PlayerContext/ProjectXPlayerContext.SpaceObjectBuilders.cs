/*
 * Builds the client solar system's objects from the server's enter-view data, one builder per kind
 * of object, each reading only its own view member of the ProSpaceObjectEnterInfo. The ship
 * builders share a common path: the view becomes an instance info, which feeds a data container
 * and a captain logic block; m_clientSolarSystem creates the ship at the snapshot's position, and
 * the ship then takes the server's move state at syncTime. m_clientSolarSystem must be set before
 * any builder runs. OnSpaceObjectSyncNtfRecv checks this and reads syncTime once per batch, so
 * every object entering in one message starts at the same time.
 */
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The space objects CreateSpaceObject builds from what the server's view gives of them:
    /// other players' flag ships, NPC ships, hired captains' ships, simple and scene objects and
    /// drop boxes. Each returns null, with an error logged, when the solar system could not
    /// take the object.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Another player's ship as its enter view describes it.
        /// </summary>
        private SolarSystemPlayerShipInstanceInfo GetSolarSystemPlayerShipInstanceInfoByEnterInfo(ProSpaceObjectEnterInfo enterInfo)
        {
            var info = new SolarSystemPlayerShipInstanceInfo();
            FillPlayerShipInstanceInfo(info, enterInfo.PlayerShipViewInfo);
            return info;
        }

        /// <summary>
        /// Fills the members common to plain and flag player ships, so the flag ship builder can
        /// reuse it on its derived info before adding its fuel and solar system.
        /// </summary>
        private static void FillPlayerShipInstanceInfo(SolarSystemPlayerShipInstanceInfo info, ProPlayerShipViewInfo view)
        {
            info.m_instanceId = view.ShipInstanceId;
            info.m_shipConfId = view.ConfigId;
            info.m_shipName = view.ShipName;
            // A view with no player captain gives an empty owner name instead of failing.
            info.m_ownerPlayerName = view.PlayerCaptain != null ? view.PlayerCaptain.Name : string.Empty;
            info.m_state = ShipState.InSpaceWithPlayer;
            // The view's current values are cast to uint, the type the instance info stores them
            // in.
            info.m_armorCurr = (uint)view.Armor;
            info.m_shieldCurr = (uint)view.Shield;
            info.m_energyCurr = (uint)view.Energy;
            info.m_currGuildFleetId = view.GuildFleetId;
            // The high slots go into a fixed array, so the loop stops at the shorter of the two.
            // For example, a view with five groups and an array of four drops the fifth, and a
            // view with three leaves the fourth at its default.
            for (int i = 0; i < view.HighSlotList.Count && i < info.m_highSlotList.Length; i++)
            {
                info.m_highSlotList[i] = Convert2SlotGroupInfoOrNull(view.HighSlotList[i]);
            }
            for (int i = 0; i < view.HighSlotAmmoList.Count && i < info.m_highSlotAmmoList.Length; i++)
            {
                ProAmmoStoreItemInfo ammo = view.HighSlotAmmoList[i];
                // An ammo entry that is null or has config id 0 stays null, so each ammo keeps the
                // index of its high slot group.
                info.m_highSlotAmmoList[i] = ammo == null || ammo.ConfigId == 0
                    ? null
                    : new AmmoInfo { m_ammoConfigId = ammo.ConfigId, m_ammoCount = ammo.Count, m_ammoType = (StoreItemType)ammo.ItemType };
            }
            // The middle and low slots are lists and are appended in view order. Empty slots are
            // kept as null placeholders, so the index of each group is unchanged.
            foreach (ProShipSlotGroupInfo slot in view.MiddleSlotList)
            {
                info.m_middleSlotList.Add(Convert2SlotGroupInfoOrNull(slot));
            }
            foreach (ProShipSlotGroupInfo slot in view.LowSlotList)
            {
                info.m_lowSlotList.Add(Convert2SlotGroupInfoOrNull(slot));
            }
            info.m_staticBufList.AddRange(view.StaticBufList);
            info.m_dynamicBufList.AddRange(view.DynamicBufList);
            // Always gives a properties object, with all four values left at their defaults when
            // the view has no captain properties.
            info.m_captainBasicPropertiesInfo = Convert2BasicPropertiesInfo(view.CaptainProperties);
            if (view.CaptainProperties != null)
            {
                // The driving license id and level are set only when captain properties came, and
                // stay at their defaults otherwise.
                info.m_captainDrivingLicenseId = view.CaptainProperties.DrivingLicenseId;
                info.m_captainDrivingLicenseLevel = view.CaptainProperties.DrivingLicenseLevel;
            }
        }

        /// <summary>
        /// A slot with no item (null or config id 0) is kept as null, so slots keep their places.
        /// </summary>
        private static ShipSlotGroupInfo Convert2SlotGroupInfoOrNull(ProShipSlotGroupInfo slot)
        {
            return slot == null || slot.ConfigId == 0 ? null : CommonLogicUtil.Convert2ShipSlotGroupInfo(slot);
        }

        private static BasicPropertiesInfo Convert2BasicPropertiesInfo(ProCaptainBasicPropertiesInfo proInfo)
        {
            var info = new BasicPropertiesInfo();
            if (proInfo != null)
            {
                info.m_propertyBasicAttack = proInfo.Attack;
                info.m_propertyBasicDefence = proInfo.Defence;
                info.m_propertyBasicElectron = proInfo.Electron;
                info.m_propertyBasicDrive = proInfo.Drive;
            }
            return info;
        }

        /// <summary>
        /// The initial placement is read from the ship snapshot's basic location and rotation.
        /// SyncShipMoveState reads the same snapshot, so the position the ship is created at agrees
        /// with the first move state it syncs.
        /// </summary>
        private static SpaceShipPositionInfo GetShipPositionInfo(ProSpaceObjectEnterInfo enterInfo)
        {
            Vector3D location = CommonLogicUtil.Convert2MathLibVector(enterInfo.ShipSnapshot.Basic.Location);
            Vector3D rotation = CommonLogicUtil.Convert2MathLibVector(enterInfo.ShipSnapshot.Basic.Rotation);
            return SpaceShipPositionInfo.Create(location, rotation);
        }

        /// <summary>
        /// The ship starts from the server's synced move state at syncTime.
        /// </summary>
        private static void SyncShipMoveState(ClientSpaceShip ship, ProSpaceObjectEnterInfo enterInfo, uint syncTime)
        {
            SimSpaceShipStateSnapshot snapShot = CommonLogicUtil.Convert2SimSpaceShipStateSnapshot(enterInfo.ShipSnapshot);
            // The syncTime given here is the solar system's current time read by the caller, so
            // the ship's simulation joins the server's state at the client's present time.
            ship.OnServerSyncMoveState(snapShot, syncTime);
        }

        /// <summary>
        /// Another player's flag ship: built like CreateOtherPlayerSpaceShip, with the flag ship's
        /// data container, whose weapons come from the ship's config.
        /// </summary>
        private ClientOtherPlayerSpaceShip4FlagShip CreateOtherPlayerSpaceFlagShip(ProSpaceObjectEnterInfo enterInfo, uint syncTime)
        {
            ProPlayerShipViewInfo view = enterInfo.PlayerShipViewInfo;
            var flagShipInfo = new SolarSystemFlagShipInstanceInfo();
            FillPlayerShipInstanceInfo(flagShipInfo, view);
            // A flag ship carries two extra values the shared fill does not set: its current fuel
            // from the view, and the solar system it is in, taken from the character's current
            // solar system.
            flagShipInfo.m_currFuel = view.FuelCurr;
            flagShipInfo.m_solarSystemId = CurrSolarSystemId;

            var dataContainer = new InSpacePlayerShipDataContainerFlagShip();
            dataContainer.Initialize(flagShipInfo);

            var playerPVP = CommonLogicUtil.Convert2PlayerPVPInfo(view.PlayerPVPInfo);
            // The other player's identity is bound to m_clientSolarSystem and shared by the
            // captain logic block and the created ship.
            var playerInfo = new ClientOtherPlayerInfo(view.PlayerCaptain.GameUserId,
                view.PlayerCaptain.Name,
                view.PlayerCaptain.Level,
                view.PlayerCaptain.AvatarId,
                (ProfessionType)view.PlayerCaptain.Profession,
                m_clientSolarSystem);
            // The captain of another player's ship gets that player's properties, license and PVP
            // info. The faction credit map is null and the remaining values are zero, unlike the
            // self ship's captain.
            var captain = new LBInSpaceShipPlayerCaptain(flagShipInfo.m_captainBasicPropertiesInfo,
                flagShipInfo.m_captainDrivingLicenseId,
                flagShipInfo.m_captainDrivingLicenseLevel,
                playerInfo, playerPVP, null, 0, 0,
                null, null);
            // The guild, code name and alliance come from the player captain and are handed to the
            // solar system with the ship.
            var guild = new ShipGuildInfo()
            {
                m_guildId = view.PlayerCaptain.GuildId,
                m_codeName = view.PlayerCaptain.GuildCodeName,
                m_allianceId = view.PlayerCaptain.AllianceId,
            };
            var flagShip = m_clientSolarSystem.CreateOtherPlayerSpaceShip4FlagShip(enterInfo.ObjectId,
                view.ConfigId, dataContainer, GetShipPositionInfo(enterInfo), captain, playerInfo, guild);
            if (flagShip == null)
            {
                Debug.LogError(string.Format("CreateOtherPlayerSpaceFlagShip fail id={0}", view.ConfigId));
                return null;
            }
            // The move state is synced only after the solar system has accepted the ship, because
            // the sync needs the created object.
            SyncShipMoveState(flagShip, enterInfo, syncTime);
            // Invisibility is started after the move state sync, on the ship's space object logic
            // block, so a ship that enters view already cloaked begins invisible.
            if (view.IsInvisible)
            {
                (flagShip.GetLBSpaceObject() as LogicBlockShipCompSpaceObjectClient).OnInvisibleStart();
            }
            return flagShip;
        }

        /// <summary>
        /// The instance info of an NPC ship, from its monster config and level, with the current
        /// values and bufs of the view.
        /// </summary>
        private static SolarSystemNpcShipInstanceInfo CreateNpcShipInstanceInfo(int npcMonsterConfId, int monsterLevel,
            bool isCaptainShip, string shipName, float armor, float shield, float energy,
            List<int> staticBufList, List<ProBufInfo> dynamicBufList)
        {
            // An empty ship name is passed as null. The base info comes from the monster config id
            // and level, and returns null when that config does not exist.
            SolarSystemNpcShipInstanceInfo info = NpcShipDataContainerBase.CreateNpcSpaceShipInstanceInfoByNpcShipId(
                npcMonsterConfId, monsterLevel, isCaptainShip, string.IsNullOrEmpty(shipName) ? null : shipName);
            if (info == null)
            {
                return null;
            }
            info.m_armorCurr = armor;
            info.m_shieldCurr = shield;
            info.m_energyCurr = energy;
            // The lists of the config-made info are cleared first, so the view's bufs replace its
            // bufs instead of adding to them.
            info.m_staticBufList.Clear();
            info.m_staticBufList.AddRange(staticBufList);
            info.m_dynamicBufList.Clear();
            foreach (ProBufInfo buf in dynamicBufList)
            {
                info.m_dynamicBufList.Add(buf);
            }
            return info;
        }

        private ClientNpcSpaceShip CreateNpcSpaceShip(ProSpaceObjectEnterInfo enterInfo, uint syncTime)
        {
            ProNpcShipViewInfo view = enterInfo.NpcShipViewInfo;
            // A plain NPC ship takes its level from the view and is built with isCaptainShip
            // false.
            SolarSystemNpcShipInstanceInfo shipInfo = CreateNpcShipInstanceInfo(view.NpcMonsterConfId, view.MonsterLevel,
                false, view.ShipName, view.Armor, view.Shield, view.Energy, view.StaticBufList, view.DynamicBufList);
            if (shipInfo == null)
            {
                Debug.LogError(string.Format("CreateNpcSpaceShip fail: no npc monster config {0}", view.NpcMonsterConfId));
                return null;
            }
            // The view's master ship object id goes into the data container with the instance
            // info.
            var dataContainer = new InSpaceNpcShipDataContainerDefault(shipInfo, view.MasterShipObjId);
            // Without captain properties the NPC captain gets default basic properties and a
            // driving license id and level of 0.
            var captain = new LBInSpaceShipNpcCaptainDefault(Convert2BasicPropertiesInfo(view.CaptainProperties),
                view.CaptainProperties != null ? view.CaptainProperties.DrivingLicenseId : 0,
                view.CaptainProperties != null ? view.CaptainProperties.DrivingLicenseLevel : 0);
            // The ship config id comes from the instance info made from the monster config, not
            // from the view. The view's create effect type chooses the ship's appearance
            // animation.
            var npcShip = m_clientSolarSystem.CreateNpcSpaceShip(enterInfo.ObjectId, shipInfo.m_shipConfId, dataContainer,
                GetShipPositionInfo(enterInfo), captain, (NpcShipAnimEffectType)view.CreateEffectType);
            if (npcShip == null)
            {
                Debug.LogError(string.Format("CreateNpcSpaceShip fail id={0}", shipInfo.m_shipConfId));
                return null;
            }
            SyncShipMoveState(npcShip, enterInfo, syncTime);
            return npcShip;
        }

        /// <summary>
        /// A player's hired captain flying with them: the captain's ship from the captain ship
        /// config, under the owner's guild.
        /// </summary>
        private ClientHiredCaptainSpaceShip CreateHiredCaptainShip(ProSpaceObjectEnterInfo enterInfo, uint syncTime)
        {
            ProHiredCaptainShipViewInfo view = enterInfo.HiredCaptainShipViewInfo;
            // Resolving the ship takes two lookups: the captain ship config gives the NPC monster
            // config id, and that id gives the ship info. A miss at either step logs its own error
            // and returns null.
            ConfigDataNpcCaptainShipInfo captainShipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipInfo(view.NpcCaptainShipId);
            if (captainShipConf == null)
            {
                Debug.LogError(string.Format("CreateHiredCaptainShip fail: no captain ship config {0}", view.NpcCaptainShipId));
                return null;
            }
            // A hired captain's ship is built at level 0 and with isCaptainShip true, unlike a
            // plain NPC ship.
            SolarSystemNpcShipInstanceInfo shipInfo = CreateNpcShipInstanceInfo(captainShipConf.NpcMonsterConfId, 0,
                true, view.ShipName, view.Armor, view.Shield, view.Energy, view.StaticBufList, view.DynamicBufList);
            if (shipInfo == null)
            {
                Debug.LogError(string.Format("CreateHiredCaptainShip fail: no npc monster config {0}", captainShipConf.NpcMonsterConfId));
                return null;
            }
            var dataContainer = new InSpaceNpcShipDataContainerDefault(shipInfo, view.MasterShipObjId);
            // Besides the properties and the license, the hired captain holds the owner's game
            // user id and name, the converted hired captain info, and the guild id.
            var captain = new LBInSpaceShipHiredCaptain(Convert2BasicPropertiesInfo(view.CaptainProperties),
                view.CaptainProperties != null ? view.CaptainProperties.DrivingLicenseId : 0,
                view.CaptainProperties != null ? view.CaptainProperties.DrivingLicenseLevel : 0,
                view.OwnerGameUserId, view.OwnerPlayerName,
                CommonLogicUtil.Convert2NpcCaptainInfo(view.HiredCaptain), view.GuildId);
            var guild = new ShipGuildInfo()
            {
                m_guildId = view.GuildId,
                m_codeName = view.GuildCodeName,
                m_allianceId = view.AllianceId,
            };
            var hiredShip = m_clientSolarSystem.CreateHiredCaptainSpaceShip(enterInfo.ObjectId, shipInfo.m_shipConfId,
                dataContainer, GetShipPositionInfo(enterInfo), captain, (NpcShipAnimEffectType)view.CreateEffectType, guild);
            if (hiredShip == null)
            {
                Debug.LogError(string.Format("CreateHiredCaptainShip fail id={0}", shipInfo.m_shipConfId));
                return null;
            }
            SyncShipMoveState(hiredShip, enterInfo, syncTime);
            return hiredShip;
        }

        /// <summary>
        /// A scale of 0 (not given) is taken as 1.
        /// </summary>
        private ClientSpaceSimpleObject CreateSimpleObject(ProSpaceObjectEnterInfo enterInfo)
        {
            ProSimpleObjectViewInfo view = enterInfo.SimpleObjectViewInfo;
            // A scale that is not positive becomes 1. For example, 0 or -2 gives 1, and 2.5 stays
            // 2.5.
            float scale = view.Scale > 0f ? view.Scale : 1f;
            var simpleObject = m_clientSolarSystem.CreateSimpleObject(enterInfo.ObjectId, view.ConfigId,
                CommonLogicUtil.Convert2MathLibVector(view.Location), CommonLogicUtil.Convert2MathLibVector(view.Rotation), scale);
            if (simpleObject == null)
            {
                Debug.LogError(string.Format("CreateSimpleObject fail id={0}", view.ConfigId));
            }
            // Returns whatever the solar system gave, which is null after the error above.
            return simpleObject;
        }

        private ClientSpaceSceneObject CreateSceneObject(ProSpaceObjectEnterInfo enterInfo)
        {
            ProSceneObjectViewInfo view = enterInfo.SceneObjectViewInfo;
            // A scene object is placed by its scene config id and its index within that scene, and
            // the error names both.
            var sceneObject = m_clientSolarSystem.CreateSceneObject(enterInfo.ObjectId, view.SceneConfigId, view.Index,
                CommonLogicUtil.Convert2MathLibVector(view.Location), CommonLogicUtil.Convert2MathLibVector(view.Rotation));
            if (sceneObject == null)
            {
                Debug.LogError(string.Format("CreateSceneObject fail scene={0} index={1}", view.SceneConfigId, view.Index));
            }
            return sceneObject;
        }

        /// <summary>
        /// The view lists the items the box holds for this player, so the drop info has one
        /// owner: the player.
        /// </summary>
        private ClientSpaceDropBox CreateSpaceDropBox(ProSpaceObjectEnterInfo enterInfo)
        {
            ProDropBoxViewInfo view = enterInfo.DropBoxViewInfo;
            // The owner of the drop is this player's own game user id, since the view lists only
            // the items for this player.
            var playerDrop = new DropInfo4SinglePlayer { m_ownerPlayerGameUserId = m_gameUserId };
            foreach (ProSimpleItemInfoWithCount item in view.DropItemList)
            {
                // Each listed item becomes an ItemInfo with its config id, type, bind flag and
                // count. An empty list builds an empty box, but the caller skips those before any
                // builder is reached.
                playerDrop.m_itemList.Add(new ItemInfo
                {
                    m_configId = item.ConfigId,
                    m_type = (StoreItemType)item.ItemType,
                    m_isBind = item.IsBind,
                    m_count = item.Count,
                });
            }
            // The drop info keeps the name of the target and the NPC monster config the drop came
            // from, for the box to show.
            var dropInfo = new DropInfo
            {
                m_srcTargetName = view.SrcTargetName,
                m_srcNPCMonsterConfId = view.SrcNpcMonsterConfId,
            };
            // The drop list ends up with exactly one entry, this player's.
            dropInfo.m_dorpList.Add(playerDrop);
            var dropBox = m_clientSolarSystem.CreateDropBox(enterInfo.ObjectId, dropInfo,
                CommonLogicUtil.Convert2MathLibVector(view.Location), CommonLogicUtil.Convert2MathLibVector(view.Rotation));
            if (dropBox == null)
            {
                Debug.LogError(string.Format("CreateSpaceDropBox fail id={0}", enterInfo.ObjectId));
            }
            return dropBox;
        }
    }
}
