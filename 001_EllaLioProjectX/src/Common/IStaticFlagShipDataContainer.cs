/*
 * Declares data contracts for two kinds of static ships. The guild flagship extends the player
 * ship contract with a destroyed flag and destroy time, a registered captain and a list of offline
 * buffs. The hired-captain ship builds on the NPC ship contract and adds only a repair check.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IStaticFlagShipDataContainer:IStaticPlayerShipDataContainer,
        IFlagShipDataContainer,
        IShipDataContainer,
        ISpaceWeaponEquipDataContainer,
        IShipItemStoreDataContainer
    {
        bool IsFlagShipDestroyed();
        void UpdateFlagShipDestroyed(bool isDestroyed);
        void UpdateFlagShipDestroyedTime(DateTime time);
        void RegisterFlagShipCaptain(PlayerSimplestInfo captainInfo);
        void UnregisterFlagShipCaptain();
        PlayerSimplestInfo GetFlagShipCaptainInfo();
        GuildStaticFlagShipInstanceInfo GetReadOnlyShipInstanceInfo();

        void UpdateOffLineBufList(List<OffLineBufInfo> offLineBufList);
        List<OffLineBufInfo> GetOffLineBufList();
    }

    public interface IStaticHiredCaptainShipDataContainer: 
        INpcShipDataContainer,
        IShipDataContainer,
        ISpaceWeaponEquipDataContainer,
        IShipItemStoreDataContainer
    {
        bool IsNeedRepire();
    }
}
