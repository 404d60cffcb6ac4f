using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem.Weapon
{
    /// <summary>
    /// What a ship's weapon slot group is built from: the group's item and weapon kind, its logic
    /// slots (total, used, first index), how many units a wave fires and how many waves, the
    /// weapon model of the LOD level and its effect assets.
    /// </summary>
    public class WeaponSlotGroupConstructInfo
    {
        public int GroupIndex;
        public StoreItemType ItemType;
        public WeaponCategory WeaponType;
        public EquipCategory EquipType;

        public int TotalLogicWeaponSlotCount;
        public int UsedLogicWeaponSlotCount;
        public int UnitCount;
        public int WaveCount;
        public int StartLogicWeaponIndex;

        public GameObject WeaponLODPrefab;
        public GameObject BulletEffectAsset;
        public GameObject OnHitEffectAsset;
        public GameObject FireEffectAsset;
        public GameObject ChargingEffectAsset;
        public float WeaponEffectScale = 1f;
    }
}
