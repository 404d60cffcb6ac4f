/*
 * Fills a list of driving-ability items for one driving licence level, with one item per ship in
 * DependsOnShips, and reuses item controllers across calls. Items are created from the AbilityItem
 * prefab only when the pool is too small. Surplus items are hidden rather than destroyed, so the
 * pool only grows. Every shown item receives the same state string, computed from the level.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingAbilityItemListUIController : UIControllerBase
    {
        private const string PrefabAsset_Ability = "AbilityItem";
        /// <summary>
        /// Pool of item controllers, where index i serves DependsOnShips[i].
        /// </summary>
        List<DrivingAbilityItemUIController> m_rivingAbilityItemUIControllerList = new List<DrivingAbilityItemUIController>();
        public void UpdateDrivingAbilityItemList(ConfigDataDrivingLicenseInfo drvingLicenseInfo, int level, Transform root, Dictionary<string, Object> resDict)
        {
            string state = "None";
            // Level 1 or below gives LiscenseGet. Above that, a level in LowSlotUnlockList wins
            // over MiddleSlotUnlockList because it is checked second, and a level in neither list
            // stays None.
            if (level > 1)
            {
                foreach (var unlockLevel in drvingLicenseInfo.MiddleSlotUnlockList)
                {
                    if (level == unlockLevel)
                    {
                        state = "MiddleSlotGet";
                        break;
                    }

                }

                foreach (var unlockLevel in drvingLicenseInfo.LowSlotUnlockList)
                {
                    if (level == unlockLevel)
                    {
                        state = "LowSlotGet";
                        break;
                    }
                }
            }
            else
            {
                state = "LiscenseGet";
            }


            for (int i = 0; i < drvingLicenseInfo.DependsOnShips.Count; i++)
            {
                if (i >= m_rivingAbilityItemUIControllerList.Count)
                {
                    var prefabInstance = GetAssetInContainer<GameObject>(PrefabAsset_Ability);
                    var go = Object.Instantiate<GameObject>(prefabInstance);
                    go.transform.SetParent(root, false);
                    // Controllers are created on the new instance before GetComponent reads its
                    // DrivingAbilityItemUIController.
                    PrefabControllerCreater.CreateAllControllers(go);
                    m_rivingAbilityItemUIControllerList.Add(go.GetComponent<DrivingAbilityItemUIController>());
                }
                ConfigDataSpaceShipInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(drvingLicenseInfo.DependsOnShips[i]);
                m_rivingAbilityItemUIControllerList[i].gameObject.SetActive(true);
                m_rivingAbilityItemUIControllerList[i].UpdateDrivingShipInfo(info, resDict, state, level);

            }

            // With 3 ships and a pool of 5, items 3 and 4 are deactivated.
            for (int i = drvingLicenseInfo.DependsOnShips.Count; i < m_rivingAbilityItemUIControllerList.Count; i++)
            {
                m_rivingAbilityItemUIControllerList[i].gameObject.SetActive(false);
            }

        }

    }
}
