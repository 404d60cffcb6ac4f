/*
 * Contract for the object that owns weapons. It gives its root transform and skinned mesh, maps
 * logical, super and normal weapon slot indices to lists of real slot objects, and supplies scale
 * values and prefab weapon descriptions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem.Weapon
{
    public interface IWeaponOwnerProvider
    {
        Transform GetWeaponOwnerRoot();
        SkinnedMeshRenderer GetOwnerSkinMeshRender();

        bool IsLogicWeaponSlotWithIndexExist(int groupIndex, int slotIndex);
        /// <summary>
        /// Only this lookup also reports a flag, isCreateVisibleObject, alongside the list.
        /// </summary>
        List<GameObject> GetRealSlotsByLogicWeaponSlotIndex(int groupIndex, int slotIndex, out bool isCreateVisibleObject);
        List<GameObject> GetRealSlotsBySuperWeaponSlotIndex(int slotIndex);
        List<GameObject> GetRealSlotsByNormalWeaponSlotIndex(int slotIndex);
        float GetShipWeaponScale();
        float GetShipWeaponEffectScale();
        float GetSuperWeaponScale();

        PrefabSuperWeaponDesc GetPrefabSuperWeaponDesc();
        PrefabNormalWeaponDesc GetPrefabNormalWeaponDesc();
    }
}
