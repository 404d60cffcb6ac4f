/*
 * Shows one item needed to commit a quest as a common item icon with its held and required counts.
 * OnBindFiledsCompleted clones the common item prefab from the asset container under ItemDummy1,
 * creates its controllers, initialises the icon and registers a click handler, so SetItemInfo only
 * works after binding. Clicks on the icon are resolved to its CommonItemIconUIController and
 * re-raised through EventOnRewardItemClick.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class QuestItemForCommitUIController : UIControllerBase
    {
        [AutoBind("./ItemGroup/ItemDummy")]
        public GameObject ItemDummy1;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The prefab has to be present in this controller's asset container, and every bind
            // instantiates a new copy.
            var commonPrefabGo = this.GetAssetInContainer<GameObject>(CommonItemPrefabResName);
            var newCommonPrefabGo = GameObject.Instantiate(commonPrefabGo);
            // Passing false keeps the clone's local transform rather than its world placement, and
            // the local position is then zeroed so the clone sits exactly on the dummy.
            newCommonPrefabGo.transform.SetParent(ItemDummy1.transform, false);
            newCommonPrefabGo.transform.localPosition = Vector3.zero;
            // Controllers must exist on the clone before GetComponent can return the icon
            // controller.
            PrefabControllerCreater.CreateAllControllers(newCommonPrefabGo);
            m_itemCtrl = newCommonPrefabGo.GetComponent<CommonItemIconUIController>();
            m_itemCtrl.Init(true);
            m_itemCtrl.RegisterItemClickEvent(OnRewardItemClick);
            // 根据裁剪比例调整为全显示
            GraphicSettingHelper.MarginAdjustHorizontal(this.transform as RectTransform);
        }
        

        /// <summary>
        /// The ItemInfo count is the held amount. The held and needed counts, e.g. 3 and 5, go to
        /// GetItemCountStringWithColor, whose string is passed to the icon update as its count
        /// text.
        /// </summary>
        public void SetItemInfo(StoreItemType itemType, int itemId, bool isBind, bool isFreezing, int haveItemCount, int needItemCount, Dictionary<string, UnityEngine.Object> resDic)
        {
            var itemInfo = new ItemInfo();
            itemInfo.m_configId = itemId;
            itemInfo.m_type = itemType;
            itemInfo.m_isBind = false;
            itemInfo.m_count = haveItemCount;

            m_itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);

            string haveItemCountStr = StringFormatUtil.GetItemCountStringWithColor(needItemCount, haveItemCount);

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                           itemType,
                           ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemId),
                           isBind,
                           isFreezing,
                           m_itemCtrl,
                           resDic,
                           haveItemCountStr
            );
        }

        /// <summary>
        /// Logs an error and returns when the clicked object carries no CommonItemIconUIController;
        /// otherwise it forwards that controller to subscribers.
        /// </summary>
        private void OnRewardItemClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (itemCtrl == null)
            {
                UnityEngine.Debug.LogError("OnRewardItemClick get CommonItemIconUIController fail!");
                return;
            }

            Action<CommonItemIconUIController> action = EventOnRewardItemClick;
            if (action != null)
            {
                action.Invoke(itemCtrl);
            }
        }

        private void OnRewardItem3DTouch(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (itemCtrl == null)
            {
                UnityEngine.Debug.LogError("OnRewardItem3DTouch get CommonItemIconUIController fail!");
                return;
            }
            var action = EventOnRewardItem3DTouch;
            if (action != null)
            {
                action.Invoke(itemCtrl);
            }
        }
        
        /// <summary>
        /// Raised with the icon controller whenever the shown item is clicked.
        /// </summary>
        public event Action<CommonItemIconUIController> EventOnRewardItemClick;

        public event Action<CommonItemIconUIController> EventOnRewardItem3DTouch;
        
        private CommonItemIconUIController m_itemCtrl;

        /// <summary>
        /// Name of the asset in the container that is cloned for the item icon.
        /// </summary>
        private string CommonItemPrefabResName = "CommonItemUIPrefab";
    }
}
