/*
 * Groups building HUD items under one transform, and the first item added becomes the main item. A
 * building may join the group only if it is close enough to the main building, and the main
 * building's instance id decides where the whole group is drawn. Items are taken from, and
 * returned to, the EasyObjectPool that the caller passes in.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using MarchingBytes;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingHudGroupUIController : UIControllerBase
    {
        /// <summary>
        /// Compared with the value from the main item's CalculateDictancePowBetweenBuildings. A
        /// building joins only when that value is strictly below this constant.
        /// </summary>
        private const double DistancePowThresholdInGroup = 100000000000000000;
        private readonly List<GuildBuildingHudItemUIController> m_hudItemList = new List<GuildBuildingHudItemUIController>();
        private GuildBuildingHudItemUIController m_mainItem;

        [AutoBind("./HudGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Transform HudGroup;

        public void UpdateBuildingHudItem(GuildBuildingInfo buildingInfo, ProGuildBuildingExInfo buildingExInfo, ProGuildBattleClientSyncInfo battleInfo, EasyObjectPool pool)
        {
            // Searches the list by instance id. An item that already exists for the same building
            // is refreshed in place, so repeated calls never create duplicates.
            int index = 0;
            while (index < this.m_hudItemList.Count)
            {
                if (buildingInfo.m_instanceId == this.m_hudItemList[index].BuildingInstanceId)
                {
                    this.m_hudItemList[index].UpdateBuildingHudItem(buildingInfo, buildingExInfo, battleInfo);
                    return;
                }
                ++index;
            }
            GameObject itemFromPool = pool.GetObjectFromPool("GuildBuildingHudItem");
            GuildBuildingHudItemUIController hudItemCtrl = itemFromPool.GetComponent<GuildBuildingHudItemUIController>();
            hudItemCtrl.transform.SetParent(this.HudGroup, false);
            // Only the first item of an empty group becomes the main item. Later items never
            // replace it until ResetHudGroupCtrl runs.
            if (this.m_hudItemList.Count == 0)
                this.m_mainItem = hudItemCtrl;
            this.m_hudItemList.Add(hudItemCtrl);
            hudItemCtrl.UpdateBuildingHudItem(buildingInfo, buildingExInfo, battleInfo);
        }

        public bool IsHudItemMergeable2Group(GuildBuildingInfo buildingInfo)
        {
            // An empty group accepts any building. Otherwise, a building with null info or
            // instance id 0 gets double.MaxValue back and can never join.
            return null == m_mainItem || (double)this.m_mainItem.CalculateDictancePowBetweenBuildings(buildingInfo) < DistancePowThresholdInGroup;
        }

        public void UpdateMainBuildingPosition(Vector3 pos)
        {
            if (!(null != m_mainItem))
                return;
            // Moves the whole group transform, so every item under HudGroup follows the main
            // building's projected position.
            this.transform.position = pos;
        }

        public void ResetHudGroupCtrl(EasyObjectPool pool)
        {
            using (List<GuildBuildingHudItemUIController>.Enumerator enumerator = this.m_hudItemList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildBuildingHudItemUIController current = enumerator.Current;
                    pool.ReturnObjectToPool(current.gameObject, false);
                }
            }
            this.m_hudItemList.Clear();
            // Cleared so that the next building added becomes the new main item.
            this.m_mainItem = null;
        }

        public ulong MainHudItemInstanceId
        {
            get
            {
                // Returns 0 when there is no main item, and GuildBuildingHudUIController skips
                // such groups when positioning.
                return (ulong)(null == m_mainItem ? 0L : (long)this.m_mainItem.BuildingInstanceId);
            }
        }
    }
}
