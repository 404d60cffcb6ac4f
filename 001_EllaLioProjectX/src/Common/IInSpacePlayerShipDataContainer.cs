/*
 * Extends the in-space ship contract with player-only state: instance id, weapon and equip group
 * launch-ready times, super weapon energy, wing ship state, auto fight, hate targets, in-space
 * store items and guild fleet id.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IInSpacePlayerShipDataContainer : IInSpaceShipDataContainer, IShipDataContainer, ISpaceWeaponEquipDataContainer, IShipItemStoreDataContainer
    {
        ulong GetInstanceId();
        List<uint> GetHigSlotWeaponReadyForLaunchTime();
        List<uint> GetEquipGroupReadyForLaunchTime();
        Single GetSuperWeaponEnergy();
        bool IsWingShipEnable();
        uint GetLastWingShipOpTime();
        uint GetCurrWingShipObjId();
        bool IsAutoFight();
        /// <summary>
        /// Hate target seeds are exposed as uint key and uint value pairs rather than as a
        /// dictionary.
        /// </summary>
        IEnumerable<KeyValuePair<uint, uint>> GetHateTagetInitInfoList();
        List<ShipStoreItemInfo> GetInSpaceShipStoreItemList();

        ulong GetGuildFleetId();
    }
}
