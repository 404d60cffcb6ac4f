/*
 * Declares the data contract for a player's static ship: its instance id, state and destroy state,
 * which can be read and updated, plus its store item index, hangar index, unpack time and deleted
 * flag.
 */
using System;

namespace EllaLio.ProjectX.Common {
    public interface IStaticPlayerShipDataContainer : IShipDataContainer,
                                                      ISpaceWeaponEquipDataContainer,
                                                      IShipItemStoreDataContainer {
        UInt64 GetInstanceId();
        ShipState GetShipState();
        void UpdateShipState(ShipState state);
        ShipDestroyState GetShipDestroyState();
        int GetShipStoreItemIndex();
        DateTime GetUnpackTime();
        bool IsDeleted();
        int GetShipHangarIndex();
        void UpdateShipDestroyState(ShipDestroyState state);
    }
}
