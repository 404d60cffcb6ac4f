/*
 * Builds nine low-slot item views at bind time. On update it fills one view per low slot group of
 * the given ship, marks recommended items and hides the views left over. Showing and closing the
 * panel go through the state controller's "Show" and "Close" states, wrapped as UI processes
 * either directly or through a custom executor with start and end callbacks. Item clicks are
 * passed on by slot index through EventOnLowSlotAssemblyItemButtonClick.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipLowSlotGroupAssemblyUIController : UIControllerBase
    {
        /// <summary>
        /// UpdateLowSlotGroup indexes m_lowSlotCtrls by group, so it expects the ship to have at
        /// most this many low slot groups.
        /// </summary>
        private const int m_lowSlotGroupMaxCount = 9;

        private string m_hangarShipLowSlotItemAssetName = "LowSlotUIPrefab";
        /// <summary>
        /// Set when a show or close process is created, not when that process finishes playing.
        /// </summary>
        private bool m_isLowSlotAssemblyPanelShow = false;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./BGImage/FrameImage/LowSlotGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_lowSlotGroupDummy;

        public event Action<int> EventOnLowSlotAssemblyItemButtonClick;
        private List<ShipWeaponEquipSlotItemUIController> m_lowSlotCtrls = new List<ShipWeaponEquipSlotItemUIController>();

        /// <summary>
        /// The asset is instantiated once as an inactive template under the slot group and given
        /// its controllers. Each of the nine views is cloned from that template, so GetComponent
        /// finds the controller on every clone. The loop index becomes the index the click event
        /// reports, and the template stays as a hidden child.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            var prefabAsset = GetAssetInContainer(m_hangarShipLowSlotItemAssetName) as GameObject;
            var prefabAssetInstance = GameObject.Instantiate(prefabAsset);
            prefabAssetInstance.gameObject.SetActive(false);
            prefabAssetInstance.transform.SetParent(m_lowSlotGroupDummy, false);
            EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerCreater.CreateAllControllers(prefabAssetInstance);

            for (int i = 0; i < m_lowSlotGroupMaxCount; i++)
            {
                var itemInstance = GameObject.Instantiate(prefabAssetInstance);
                itemInstance.transform.SetParent(m_lowSlotGroupDummy, false);
                var itemCtrl = itemInstance.GetComponent<ShipWeaponEquipSlotItemUIController>();
                m_lowSlotCtrls.Add(itemCtrl);
                itemCtrl.RegisterItemClickEvent(OnLowSlotAssemblyItemButtonClick);
                itemCtrl.ItemIndex = i;
            }
        }

        public UIProcess CreatePopupWndWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            m_isLowSlotAssemblyPanelShow = isShow;
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }

        public UIProcess CreatePopupWndCustomProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, Action onStart = null, Action onEnd = null, EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            m_isLowSlotAssemblyPanelShow = isShow;
            return UIProcessFactory.CreateExecutorProcess(mode,
                new CustomUIProcess.UIProcessExecutor((end) =>
                {
                    if (onStart != null)
                    {
                        onStart();
                    }
                    // When the state change completes, onEnd runs before end receives the result
                    // code, so the caller's callback comes before the process finishes.
                    m_stateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState, (resCode) =>
                     {
                         if (onEnd != null)
                         {
                             onEnd();
                         }
                         if (end != null)
                         {
                             end(resCode);
                         }
                     });
                }));
        }

        // 根据船体的低槽改造信息，更新UI到与之相符的状态
        public void UpdateLowSlotGroup(ILBStaticShip staticShip,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool isPlayerShip = true)
        {
            var weaponEquipComp = staticShip.GetLBWeaponEquip();
            int i = 0;
            // Views are filled in group order, so view i shows group i.
            for (; i < weaponEquipComp.GetLowSlotGroupCount(); i++)
            {
                var slotGroup = weaponEquipComp.GetLowSlotGroup(i);
                m_lowSlotCtrls[i].UpdateSlotGroup(slotGroup, staticShip, dynamicResCacheDict);
                var isRecommendSlot = GetCurrentSlotRecommendState(slotGroup, staticShip, isPlayerShip);
                var ctx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
                var itemStore = ctx.GetLBItemStore() as Common.Client.LogicBlockItemStoreClient;
                // The recommend flag shows only when the store holds a recommended item for this
                // slot's item type and config id and the slot itself qualifies.
                var isRecommendItemExist = itemStore.HasAnyRecommendStoreItemForCertainItem(slotGroup.GetItemType(), slotGroup.GetItemConfId());
                m_lowSlotCtrls[i].m_commonItemIconUICtrl.SetRecommendItemFlag(isRecommendItemExist && isRecommendSlot);
            }
            // 关闭剩下没用到的低槽格子
            for (; i < m_lowSlotGroupMaxCount; i++)
            {
                m_lowSlotCtrls[i].gameObject.SetActive(false);
            }
        }

        // 是否是当前舰船最优的低槽
        private bool GetCurrentSlotRecommendState(LBStaticWeaponEquipSlotGroup weaponSlotGroup,
            ILBStaticShip shipInfo, bool isPlayerShip)
        {
            // 玩家的舰船，而且低槽物品不为空，并且能使用，并且能没有损坏，才有做推荐测试
            if (isPlayerShip &&
                (shipInfo is ILBStaticPlayerShip) &&
                !weaponSlotGroup.IsGroupEmpty() &&
                (shipInfo as ILBStaticPlayerShip).GetLBWeaponEquipSetupEnv().IsWeaponEquipSlotGroupOptAvaiable(weaponSlotGroup) &&
                shipInfo.GetLBStaticBasicCtx().GetShipDestroyState() == ShipDestroyState.Normal)
            {
                return true;
            }
            return false;
        }

        public void ShowLowSlotEquipedEffect(int index)
        {
            // Indexes at or past the number of views are ignored.
            if (index >= m_lowSlotCtrls.Count)
            {
                return;
            }
            m_lowSlotCtrls[index].ShowEquipedEffect();
        }

        public RectTransform GetRectTranformBySlotIndex(int index)
        {
            // There is no range check here, so index must lie from 0 to 8.
            return m_lowSlotCtrls[index].transform as RectTransform;
        }

        private void OnLowSlotAssemblyItemButtonClick(int itemIndex)
        {
            if (EventOnLowSlotAssemblyItemButtonClick != null)
            {
                EventOnLowSlotAssemblyItemButtonClick(itemIndex);
            }
        }

        public bool IsLowSlotAssemblyPanelShow
        {
            get
            {
                return m_isLowSlotAssemblyPanelShow;
            }
        }
    }
}
