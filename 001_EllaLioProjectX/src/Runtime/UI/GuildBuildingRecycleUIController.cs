/*
 * Shows the recycle view for one guild building. UpdateGuildBuildingRecycle reads the recycle item
 * ids for the building's type and level from config into m_recycleItemIdList. It then fills icon
 * controllers, made on demand from the container's item icon asset, and hides any extra ones. A
 * click finds the icon's index in the icon list and raises the id at the same index, so the two
 * lists must stay aligned. The main panel, the tip window and the in-produce message box each open
 * and close through Show/Close state processes that the owner plays.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild building recycle window: the building (picture, name and level), the items its
    /// recycling gives back (a click on one reports its item id), the confirm button, the rules
    /// tip and the message box shown while the building still produces.
    /// </summary>
    public class GuildBuildingRecycleUIController : UIControllerBase
    {
        /// <summary>
        /// These are the only two states the three panel processes use.
        /// </summary>
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        /// <summary>
        /// Looked up in the container each time a new icon has to be made.
        /// </summary>
        private const string ItemIconAssetName = "CommonItemUIPrefab";

        /// <summary>
        /// Only grows: icons are reused by index and hidden past the current count, and are not
        /// destroyed here.
        /// </summary>
        private readonly List<CommonItemIconUIController> m_recycleItemCtrlList = new List<CommonItemIconUIController>();
        /// <summary>
        /// Aligned by index with the icon list: icon i shows id i, so a click maps straight to its
        /// id.
        /// </summary>
        private readonly List<int> m_recycleItemIdList = new List<int>();

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_closeButton;
        [AutoBind("./DetailContent", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_detailContent;
        [AutoBind("./DetailContent/BuildingImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_buildingImage;
        [AutoBind("./DetailContent/BuildingNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_buildingNameText;
        [AutoBind("./DetailContent/RecycleItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_recycleItemRoot;
        [AutoBind("./DetailContent/TipButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_tipButton;
        [AutoBind("./DetailContent/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ConfirmButton;
        [AutoBind("./TipWindow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tipWindowStateCtrl;
        [AutoBind("./TipWindow/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_tipWindowCloseButton;
        [AutoBind("./BuildInProduceMsgBox", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buildInProduceMsgBoxStateCtrl;
        [AutoBind("./BuildInProduceMsgBox/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_buildInProduceConfirmButton;
        [AutoBind("./BuildInProduceMsgBox/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_buildInProduceBgButton;

        /// <summary>
        /// Raised with the config item id of the clicked recycle icon, not with its index.
        /// </summary>
        public event Action<int> EventOnRecycleItemClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Only toggles the detail object; the state processes are separate from it.
        /// </summary>
        public void ShowDetailContent(bool isShow)
        {
            m_detailContent.SetActive(isShow);
        }

        public UIProcess CreateShowMainPanelProcess(bool isShow)
        {
            return CreateStateProcess(m_mainStateCtrl, isShow);
        }

        public UIProcess CreateShowBuildingInProduceMsgBoxProcess(bool isShow)
        {
            return CreateStateProcess(m_buildInProduceMsgBoxStateCtrl, isShow);
        }

        public UIProcess GetTipWindowUIProcess(bool isShow)
        {
            return CreateStateProcess(m_tipWindowStateCtrl, isShow);
        }

        /// <summary>
        /// Shared by the three public process makers; isShow picks Show or Close.
        /// </summary>
        private static UIProcess CreateStateProcess(CommonUIStateController stateCtrl, bool isShow)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(stateCtrl, isShow ? StateShow : StateClose, false, false));
        }

        /// <summary>
        /// The building and the items its present level gives back when recycled.
        /// </summary>
        public void UpdateGuildBuildingRecycle(GuildBuildingInfo buildingInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Name and big picture both depend on type and level. The sprite comes from resDict,
            // so its path must already be loaded there.
            m_buildingNameText.text = GuildUIHelper.GetGuildBuildingNameWithLevel(buildingInfo);
            m_buildingImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict,
                GuildUIHelper.GetGuildBuildingBigDisplayResPath(buildingInfo.m_buildingType, buildingInfo.m_level));

            // Its RecycleItem entries give the ids in the order the icons show them.
            var detailConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingInfo.m_buildingType, buildingInfo.m_level);
            // Cleared before the refill so no id from a previous building remains. With 3 ids and
            // 5 icons already made, icons 0 to 2 are reused and icons 3 and 4 are hidden.
            m_recycleItemIdList.Clear();
            foreach (var itemInfo in detailConf.RecycleItem)
            {
                m_recycleItemIdList.Add(itemInfo.itemId);
            }
            for (int i = 0; i < m_recycleItemIdList.Count; i++)
            {
                // Missing icons are made on demand. If the asset cannot be found, the fill stops
                // at this point and the later icons are left as they were.
                var iconCtrl = i < m_recycleItemCtrlList.Count ? m_recycleItemCtrlList[i] : CreateRecycleItemIcon();
                if (iconCtrl == null)
                {
                    return;
                }
                iconCtrl.gameObject.SetActive(true);
                // Each id is shown as a plain item, not bound and not frozen, and no count is
                // passed.
                var itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(StoreItemType.StoreItemType_Normal, m_recycleItemIdList[i]);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, itemConfig, false, false, iconCtrl, resDict);
            }
            for (int i = m_recycleItemIdList.Count; i < m_recycleItemCtrlList.Count; i++)
            {
                m_recycleItemCtrlList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The new icon is placed under the item root with its local layout kept. It is given
        /// controllers, initialized and hooked before it joins the list, so its list index equals
        /// the index of the id it will show.
        /// </summary>
        private CommonItemIconUIController CreateRecycleItemIcon()
        {
            var asset = GetAssetInContainer<GameObject>(ItemIconAssetName);
            if (asset == null)
            {
                Debug.LogError("GuildBuildingRecycleUIController: no asset " + ItemIconAssetName);
                return null;
            }
            var go = UnityEngine.Object.Instantiate(asset);
            go.transform.SetParent(m_recycleItemRoot, false);
            PrefabControllerCreater.CreateAllControllers(go);
            var iconCtrl = go.GetComponent<CommonItemIconUIController>();
            iconCtrl.Init(true);
            iconCtrl.RegisterItemClickEvent(OnRecycleItemIconClick);
            m_recycleItemCtrlList.Add(iconCtrl);
            return iconCtrl;
        }

        private void OnRecycleItemIconClick(UIControllerBase ctrl)
        {
            // An icon that is not in the list, or that sits past the current id count, is ignored.
            int index = m_recycleItemCtrlList.IndexOf(ctrl as CommonItemIconUIController);
            if (index < 0 || index >= m_recycleItemIdList.Count)
            {
                return;
            }
            if (EventOnRecycleItemClick != null)
            {
                EventOnRecycleItemClick(m_recycleItemIdList[index]);
            }
        }
    }
}
