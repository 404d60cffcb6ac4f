/*
 * Shows one recommended store item in a panel that switches between "Show" and "Close" UI states.
 * Once fields are bound, a shared item-icon prefab is created under the dummy anchor and its
 * controller is kept. UpdateRecommendItem shows the panel and fills that icon, so it needs binding
 * to have finished first. ClearRecommend only hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using SLua;

namespace EllaLio.ProjectX.Runtime.UI
{
    [Hotfix]
    public class RecommendWeaponOrChipItemInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Last item passed to UpdateRecommendItem; ClearRecommend does not reset it.
        /// </summary>
        public FakeLBStoreItem m_FakeLBStoreItem;

        [AutoBind("./Content/CommonItemUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonItemUIDummy;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RecommendItemUIState;

        [AutoBind("./Content/OpenButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RecommendItemOpenBtn;
        [AutoBind("./Content/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RecommendItemCloseBtn;

        /// <summary>
        /// Created once when binding completes and reused by every later update.
        /// </summary>
        private CommonItemIconUIController m_commenItemUICtr;

        [DoNotToLua]
        protected override void OnBindFiledsCompleted()
        {

            base.OnBindFiledsCompleted();

            GameObject commonItem = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            var gameObj = UnityEngine.GameObject.Instantiate(commonItem);
            // Controllers are created before the GetComponent call below so that it can find the
            // icon controller. Parenting with false keeps the prefab's local layout rather than
            // its world position.
            PrefabControllerCreater.CreateAllControllers(gameObj);
            gameObj.transform.SetParent(CommonItemUIDummy.transform, false);
            m_commenItemUICtr = gameObj.GetComponent<CommonItemIconUIController>();
            m_commenItemUICtr.Init(true);
        }

        [DoNotToLua]
        public void UpdateRecommendItem(FakeLBStoreItem fakeItem, Dictionary<string, UnityEngine.Object> resDict)
        {

            // A panel with no state yet counts as hidden and is switched to "Show". A panel
            // already showing is not set again.
            if (RecommendItemUIState.GetCurrentUIState() == null ||
                 (RecommendItemUIState.GetCurrentUIState() != null && !RecommendItemUIState.GetCurrentUIState().StateName.Equals("Show")))
            {
                RecommendItemUIState.SetToUIStateExtra("Show", false, true);
            }
            m_FakeLBStoreItem = fakeItem;
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(fakeItem, m_commenItemUICtr, resDict);
        }

        [DoNotToLua]
        public void ClearRecommend()
        {
            // Unlike the show path, a panel with no current state is left alone, so clearing a
            // panel that was never shown changes nothing.
            if (RecommendItemUIState.GetCurrentUIState() != null &&
                 (RecommendItemUIState.GetCurrentUIState() != null && !RecommendItemUIState.GetCurrentUIState().StateName.Equals("Close")))
            {
                RecommendItemUIState.SetToUIStateExtra("Close", false, true);
            }
        }
    }
}
