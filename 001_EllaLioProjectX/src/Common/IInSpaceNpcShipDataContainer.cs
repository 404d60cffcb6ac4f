/*
 * Combines the in-space ship contracts with the NPC ship contract and adds the object id of the
 * master ship.
 */
using ProtoBuf;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IInSpaceNpcShipDataContainer : INpcShipDataContainer, IInSpaceShipDataContainer,
        IShipDataContainer, ISpaceWeaponEquipDataContainer, IShipItemStoreDataContainer
    {
        uint GetMasterShipObjId();
    }
}
