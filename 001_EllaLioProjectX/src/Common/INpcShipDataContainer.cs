/*
 * Extends ship, weapon-equip and item-store data with NPC identifiers: ship and monster config
 * ids, template id, monster level, and the level's drop and buf config ids.
 */
namespace EllaLio.ProjectX.Common
{
    public interface INpcShipDataContainer : IShipDataContainer, ISpaceWeaponEquipDataContainer, IShipItemStoreDataContainer
    {
        int GetNpcShipConfigId();
        int GetNpcMonsterConfigId();
        int GetNPCShipTemplateId();
        int GetNPCMonsterLevel();
        int GetNpcMonsterLevelDropConfId();
        int GetNpcMonsterLevelBufConfId();
    }
}
