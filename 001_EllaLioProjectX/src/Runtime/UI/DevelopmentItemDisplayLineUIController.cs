/*
 * Lays out one line of development items. The line shows a group text, a sub-rank badge and a rank
 * icon, over a row of child item controllers. Init must run first: it collects the item
 * controllers in reverse hierarchy order and tags each with its line and slot. The update methods
 * then index the item info array in parallel with those controllers, and item clicks are re-raised
 * as this controller's event.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common.Client;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class DevelopmentItemDisplayLineUIController : UIControllerBase
    {
        [AutoBind("./IconTitle/TitleImage/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemGroupDescText;
        [AutoBind("./IconTitle/SubRankBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankBgStateCtrl;
        [AutoBind("./IconTitle/SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_subRankImage;
        [AutoBind("./IconTitle/TIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_itemTechImage;

        private DevelopmentSingleItemUIController[] m_itemCtrls;

        public event Action<UIControllerBase> EventOnItemClick;

        public void Init(GameObject itemTemplateGo, int lineIndex)
        {
            // GetComponentsInChildren returns the item controllers in hierarchy order.
            var itemCtrl = GetComponentsInChildren<DevelopmentSingleItemUIController>();
            m_itemCtrls = new DevelopmentSingleItemUIController[itemCtrl.Length];
            int length = m_itemCtrls.Length;
            for (int i = 0; i < length; ++i)
            {
                // Reverses the order. With three children, slot 0 gets itemCtrl[2] and slot 2 gets
                // itemCtrl[0]. Each item receives (lineIndex, slot) as its position.
                m_itemCtrls[i] = itemCtrl[length - 1 - i];
                m_itemCtrls[i].Init(itemTemplateGo, new Vector2Int(lineIndex, i));
                m_itemCtrls[i].EventOnItemClick += OnItemClick;
            }
        }

        public void UpdateViewOnItemLine(string descStr, DevelopmentCostItemList lineInfo, DevelopmentTransformationUITask.ItemDisplayInfo[] itemInfos, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_itemGroupDescText.text = descStr;

            var subRank = lineInfo.SubRank;
            // The badge state is named by the sub-rank number as text, so the state controller
            // needs a state for each sub-rank value.
            m_subRankBgStateCtrl.SetToUIStateExtra(subRank.ToString(), true, true, null);
            var subRankIconPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(subRank);
            m_subRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, subRankIconPath, true);

            var techIconPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(lineInfo.Rank);
            m_itemTechImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, techIconPath, true);

            // itemInfos is indexed by slot, so it must hold at least as many entries as there are
            // item controllers.
            for (int i = 0; i < m_itemCtrls.Length; i++)
            {
                m_itemCtrls[i].UpdateViewOnItem(itemInfos[i].m_itemDisplayState, itemInfos[i].m_itemChooseState, itemInfos[i].m_itemInfo, resDict);
            }
        }

        /// <summary>
        /// Refreshes only the choose state of each slot, leaving the other displayed data
        /// unchanged.
        /// </summary>
        public void UpdateItemLineChooseState(DevelopmentTransformationUITask.ItemDisplayInfo[] itemInfos)
        {
            for (int i = 0; i < m_itemCtrls.Length; i++)
            {
                m_itemCtrls[i].UpdateChooseState(itemInfos[i].m_itemChooseState);
            }
        }

        private void OnItemClick(UIControllerBase ctrl)
        {
            if(EventOnItemClick != null)
            {
                EventOnItemClick.Invoke(ctrl);
            }
        }
    }
}
