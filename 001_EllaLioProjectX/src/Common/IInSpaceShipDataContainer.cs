/*
 * Adds buff data to the ship contracts: static buffs as int ids, dynamic buffs as objects, and
 * adding guild solar system buffs by id.
 */
using System.Collections.Generic;
using ProtoBuf;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IInSpaceShipDataContainer : IShipDataContainer, ISpaceWeaponEquipDataContainer, IShipItemStoreDataContainer
    {
        List<int> GetStaticBufList();
        List<object> GetDynamicBufList();
        void AddGuildSolarSystemBuf(List<int> bufList);
    }
}
