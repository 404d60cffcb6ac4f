/*
 * Renders one lost item as an icon that shows how much of it the guild's stock can cover, or grays
 * it out with a lack marker when none remains. Several item views share the usedItemCount
 * dictionary passed to UpdateView. Each call subtracts what earlier calls already claimed from the
 * guild's count and then adds its own claim, so the order of calls decides which items are
 * covered. Items of rank T1 with sub-rank S1 are always shown as available at their full count.
 * The icon itself is created from the "CommonItemUIPrefab" asset when the fields are bound.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildCompensationHintItemUIController : UIControllerBase
    {
        [AutoBind("./Mask", AutoBindAttribute.InitState.NotInit, false)]
        public Image GrayImage;
        [AutoBind("./ItemIconDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemIconDummy;
        [AutoBind("./Lack", AutoBindAttribute.InitState.NotInit, false)]
        public Text LackText;
        public CommonItemIconUIController m_commonItemIconCtrl;

        /// <summary>
        /// Repeats the icon setup already done in OnBindFiledsCompleted, and relies on
        /// m_commonItemIconCtrl having been set there.
        /// </summary>
        public void Init()
        {
            this.m_commonItemIconCtrl.Init(true);
            this.m_commonItemIconCtrl.RegisterItemClickEvent(this.OnCommonIconClick);
        }

        public void UpdateView(LostItem lostItem, Dictionary<SimpleItemInfoWithCount, int> usedItemCount, Dictionary<string, UnityEngine.Object> dict)
        {
            SimpleItemInfoWithCount item = lostItem.m_item.m_item;
            int id = item.m_id;
            StoreItemType itemType = item.m_itemType;
            object configData = ClientStoreItemBaseHelper.GetItemConfigData(itemType, id);

            m_commonItemIconCtrl.SetData( CommonItemIconUIController.CommonItemIconDataType.ItemInfo, lostItem);

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var guildClient = playerContext.GetLBGuild();
            int guildItemCount = guildClient.GetGuildItemCountByItemId(item.m_itemType, item.m_id);

            // The first time an item key is seen, its claimed count starts at 0, so the indexer
            // read below finds an entry.
            if (!usedItemCount.ContainsKey(item))
            {
                usedItemCount.Add(item, 0);
            }

            // Guild stock minus what earlier views claimed. For example, a stock of 5 with 3
            // already claimed leaves 2. This can go negative after T1 S1 items have claimed more
            // than the guild holds.
            int remainCount = guildItemCount - usedItemCount[item];
            RankType storeItemRank = LBStoreItem.GetStoreItemRank(configData);
            SubRankType storeItemSubRank = LBStoreItem.GetStoreItemSubRank(configData);

            if ((remainCount > 0) || (storeItemRank == RankType.RankType_T1 && storeItemSubRank == SubRankType.SubRankType_S1))
            {
                UnityUtil.SetGameObjectActive(GrayImage.gameObject, false);
                UnityUtil.SetGameObjectActive(LackText.gameObject, false);
                // Shows no more than what remains. For example, with 2 remaining and 5 needed, the
                // view shows 2 and claims 2, and a later item with the same key then sees 0 and is
                // grayed out.
                int count = Math.Min(remainCount, item.m_count);
                // T1 S1 items show and claim their full count even when the remaining count is
                // zero or negative.
                if (storeItemRank == RankType.RankType_T1 && storeItemSubRank == SubRankType.SubRankType_S1)
                {
                    count = item.m_count;
                }
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, configData, false, false, m_commonItemIconCtrl, dict, count, false);
                usedItemCount[item] += count;
            }
            else
            {
                // Lacking items show the full needed count under the gray mask and lack text, and
                // claim nothing from the shared dictionary.
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, configData, false, false, m_commonItemIconCtrl, dict, item.m_count, false);
                UnityUtil.SetGameObjectActive(GrayImage.gameObject, true);
                UnityUtil.SetGameObjectActive(LackText.gameObject, true);
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The icon prefab comes from this controller's asset container. CreateAllControllers
            // runs on the clone before its CommonItemIconUIController is fetched and initialised.
            GameObject obj = this.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            GameObject itemIconObj = UnityEngine.Object.Instantiate<GameObject>(obj);
            PrefabControllerCreater.CreateAllControllers(itemIconObj);
            itemIconObj.transform.SetParent(this.ItemIconDummy, false);
            this.m_commonItemIconCtrl = itemIconObj.GetComponent<CommonItemIconUIController>();
            this.m_commonItemIconCtrl.Init(true);
            this.m_commonItemIconCtrl.RegisterItemClickEvent(this.OnCommonIconClick);
        }

        private void OnCommonIconClick(UIControllerBase ctrl)
        {
            if (this.EventOnCommonIconClick != null)
            {
                this.EventOnCommonIconClick(ctrl);
            }
        }

        public event Action<UIControllerBase> EventOnCommonIconClick;
    }
}
