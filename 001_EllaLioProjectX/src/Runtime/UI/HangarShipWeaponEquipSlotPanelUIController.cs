/*
 * Builds and refreshes the hangar panel that shows a ship's weapon equipment slots as three high,
 * three middle and one low slot controller. OnBindFiledsCompleted creates the controllers once
 * from two UI templates, and UpdateShipWeaponEquipSlotPanel then fills them from the ship's weapon
 * equipment. The same update sets recommendation flags from the player's item store, writes the
 * low slot count and sets the gray overlay for player ships. Clicks from the slot controllers are
 * re-raised as the panel's events, and the effect and rect methods reach a controller by its index
 * in its group list.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipWeaponEquipSlotPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Raised with the index a high slot controller reports on click. The middle event works
        /// the same way, while the low event carries no index because the panel has only one low
        /// controller.
        /// </summary>
        public event Action<int> EventOnHighSlotButtonClick;
        public event Action<int> EventOnMiddleSlotButtonClick;
        public event Action EventOnLowSlotButtonClick;

        /// <summary>
        /// Filled with exactly HighSlotGroupMaxCount controllers when fields are bound. The update
        /// indexes this list by high group number, so a ship must have at most three high groups.
        /// </summary>
        List<ShipWeaponEquipHighSlotItemUIController> m_highSlotGroupCtrls = new List<ShipWeaponEquipHighSlotItemUIController>();

        /// <summary>
        /// Replaced on every update and passed on to each slot controller refreshed in that call.
        /// </summary>
        Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;
        List<ShipWeaponEquipSlotItemUIController> m_middleSlotGroupCtrls = new List<ShipWeaponEquipSlotItemUIController>();

        ShipWeaponEquipSlotItemUIController m_lowSlotGroupCtrl;

        /// <summary>
        /// The asset named here is the template for the middle and low slot controllers, while
        /// m_middleAndLowSlotAssetName supplies the high slot template.
        /// </summary>
        string m_highSlotAssetName = "CommonSlotUIPrefab";
        string m_middleAndLowSlotAssetName = "HighSlotUIPrefab";

        const int HighSlotGroupMaxCount = 3;
        const int MiddleSlotGroupMaxCount = 3;

        [AutoBind("./LowSlotGroups/LowSlotCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LowSlotCountText;

        [AutoBind("./HighSlotGroups", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_highSlotGroups;

        [AutoBind("./MiddleSlotGroups", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_middleSlotGroups;

        [AutoBind("./LowSlotGroups/LowSlotGroups", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_lowSlotGroups;

        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemRoot;

        [AutoBind("./LowSlotGroups/BetterGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RecommendSlotGroupUIStateCtr;

		[AutoBind("./MarImage", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.GameObject HangarShipWeaponEquipSlotPanelGrayImage;
        /// <summary>
        /// Each asset is instantiated once under m_itemRoot as a template,
        /// PrefabControllerCreater.CreateAllControllers runs on that template, and the template is
        /// then cloned into the group transforms. Each clone is expected to carry the slot
        /// controller that GetComponent looks up. The templates stay under m_itemRoot, and
        /// m_itemRoot and the group transforms must be bound before this runs.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            //先加载加载槽位模板，为每一个槽位分类创建对应的UI控件
            var highSlotAsset = GetAssetInContainer(m_highSlotAssetName) as GameObject;
            var highSlotGo = GameObject.Instantiate(highSlotAsset);
            highSlotGo.transform.SetParent(m_itemRoot, false);
            PrefabControllerCreater.CreateAllControllers(highSlotGo);
            // The single low slot is a clone of the same template as the middle slots, and its
            // clicks go to OnLowSlotButtonClick.
            var lowSlotGo = GameObject.Instantiate(highSlotGo);
            lowSlotGo.transform.SetParent(m_lowSlotGroups, false);
            m_lowSlotGroupCtrl = lowSlotGo.GetComponent<ShipWeaponEquipSlotItemUIController>();
            m_lowSlotGroupCtrl.RegisterItemClickEvent(OnLowSlotButtonClick);

            for (int i = 0; i < MiddleSlotGroupMaxCount; i++)
            {
                var middleSlotGo = GameObject.Instantiate(highSlotGo);
                middleSlotGo.transform.SetParent(m_middleSlotGroups, false);
                var shipWeaponCtrl = middleSlotGo.GetComponent<ShipWeaponEquipSlotItemUIController>();
                m_middleSlotGroupCtrls.Add(shipWeaponCtrl);
                shipWeaponCtrl.RegisterItemClickEvent(OnMiddleSlotButtonClick);
                // ItemIndex is set to the list position, 0 to 2, which is the same index that
                // ShowMiddleSlotEquipedEffect and GetMiddlewSlotRectBySlotIndex take.
                shipWeaponCtrl.ItemIndex = i;
            }

            var middleAndLowSlotAsset = GetAssetInContainer(m_middleAndLowSlotAssetName) as GameObject;
            var middleAndLowSlotAssetTemplate = GameObject.Instantiate(middleAndLowSlotAsset);
            middleAndLowSlotAssetTemplate.transform.SetParent(m_itemRoot, false);
            PrefabControllerCreater.CreateAllControllers(middleAndLowSlotAssetTemplate);
            for (int i = 0; i < HighSlotGroupMaxCount; i++)
            {
                var highSlotHighTemplate = GameObject.Instantiate(middleAndLowSlotAssetTemplate);
                highSlotHighTemplate.transform.SetParent(m_highSlotGroups, false);
                var highSlotItem = highSlotHighTemplate.GetComponent<ShipWeaponEquipHighSlotItemUIController>();
                m_highSlotGroupCtrls.Add(highSlotItem);
                highSlotItem.RegisterItemClickEvent(OnHighSlotButtonClick);
                highSlotItem.ItemIndex = i;
            }
        }

        /// <summary>
        /// The player context must be a ProjectXPlayerContext and its item store a
        /// LogicBlockItemStoreClient. Otherwise the as-casts give null and the first recommendation
        /// lookup fails. High and middle groups map one to one onto controllers, while all low
        /// groups share the single low controller.
        /// </summary>
        public void UpdateShipWeaponEquipSlotPanel(ILBStaticShip shipInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool isPlayerShip=true)
      {
            m_dynamicResCacheDict = dynamicResCacheDict;
            
            var lbWeaponEquip = shipInfo.GetLBWeaponEquip();

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var itemStoreClient = projectXPlayerContext.GetLBItemStore() as LogicBlockItemStoreClient;
            
            for (int i = 0; i < lbWeaponEquip.GetHighSlotGroupCount(); i++)
            {
                var weaponSlotGroup = lbWeaponEquip.GetHighSlotGroup(i);
                m_highSlotGroupCtrls[i].UpdateSlotGroup(weaponSlotGroup, shipInfo, m_dynamicResCacheDict, isPlayerShip);
                // Player ships can click every group, including empty ones, while other ships can
                // click only groups that hold something.
                m_highSlotGroupCtrls[i].EnableButtonClick(isPlayerShip || !weaponSlotGroup.IsGroupEmpty());

                var isRecommendState = GetCurrentSlotRecommendState(weaponSlotGroup, shipInfo, isPlayerShip);
                // The icon is marked only when the store has a recommended item for this group's
                // item and the group itself passes GetCurrentSlotRecommendState.
                var hasRecommendStoreItem = itemStoreClient.HasAnyRecommendStoreItemForCertainItem(weaponSlotGroup.GetItemType(), weaponSlotGroup.GetItemConfId());
                m_highSlotGroupCtrls[i].m_commonItemIconUICtrl.SetRecommendItemFlag(hasRecommendStoreItem && isRecommendState);
            }
            for (int i = 0; i < lbWeaponEquip.GetMiddleSlotGroupCount(); i++)
            {
                var weaponSlotGroup = lbWeaponEquip.GetMiddleSlotGroup(i);
                m_middleSlotGroupCtrls[i].UpdateSlotGroup(lbWeaponEquip.GetMiddleSlotGroup(i), shipInfo, m_dynamicResCacheDict);
                m_middleSlotGroupCtrls[i].EnableButtonClick(isPlayerShip || !weaponSlotGroup.IsGroupEmpty());
                
                var isRecommendState = GetCurrentSlotRecommendState(weaponSlotGroup, shipInfo, isPlayerShip);
                var hasRecommendStoreItem = itemStoreClient.HasAnyRecommendStoreItemForCertainItem(weaponSlotGroup.GetItemType(), weaponSlotGroup.GetItemConfId());
                m_middleSlotGroupCtrls[i].m_commonItemIconUICtrl.SetRecommendItemFlag(hasRecommendStoreItem && isRecommendState);
            }
            // lowIndex doubles as a flag. It is set to -1 once the first non-empty low group is
            // shown, so the check below runs only when every low group is empty. For example, with
            // groups [empty, filled, filled] group 1 is shown. With [empty, empty], group 0 is
            // shown as an empty slot.
            int lowIndex = 0;
            for (; lowIndex < lbWeaponEquip.GetLowSlotGroupCount(); lowIndex++)
            {
                var weaponSlotGroup = lbWeaponEquip.GetLowSlotGroup(lowIndex);         
                if (weaponSlotGroup.IsGroupEmpty()) continue;              
                m_lowSlotGroupCtrl.UpdateLowSlotGroups(weaponSlotGroup, shipInfo, m_dynamicResCacheDict);
                lowIndex = -1;
                break;
            }
            if (lowIndex >= 0)
            {
                // 如果全部是空的，就显示一个空的槽位（添加按钮）
                m_lowSlotGroupCtrl.UpdateLowSlotGroups(lbWeaponEquip.GetLowSlotGroup(0), shipInfo, m_dynamicResCacheDict); 
            }
           
            // 低槽的推荐显示
            var hasRecommendCount = false;
            var lowSlotGroupCount = lbWeaponEquip.GetLowSlotGroupCount();
            var lowSlotGroupCountNoEmpty = 0;
            // Counts the non-empty low groups for the count text and checks them for a
            // recommendation that covers the whole low slot group.
            for (int i = 0; i < lowSlotGroupCount; i++)
            {
                var weaponSlotGroup = lbWeaponEquip.GetLowSlotGroup(i);
                if (weaponSlotGroup.IsGroupEmpty()) continue;
                
                lowSlotGroupCountNoEmpty++;
                var isRecommendState = GetCurrentSlotRecommendState(weaponSlotGroup, shipInfo, isPlayerShip);
                // hasRecommendCount is a flag, not a count. Once one qualifying group has a
                // recommended store item, later groups are still counted but no longer queried.
                if (isRecommendState && !hasRecommendCount)
                {
                    hasRecommendCount= itemStoreClient.HasAnyRecommendStoreItemForCertainItem(weaponSlotGroup.GetItemType(), weaponSlotGroup.GetItemConfId());
                }
            }
            
            RecommendSlotGroupUIStateCtr.SetToUIStateExtra(hasRecommendCount ? "Show" : "Close");

            // 低槽计数
            LowSlotCountText.text = $"<color=#fdc010>{lowSlotGroupCountNoEmpty}</color>/{lowSlotGroupCount}";

            // 玩家船需要根据时候被摧毁进行置灰处理
            if (isPlayerShip)
            {
                // Only player ships touch the overlay. For other ships the overlay keeps whatever
                // state an earlier call left it in.
                SetGrayImage(shipInfo.GetLBStaticBasicCtx().GetShipDestroyState()!= ShipDestroyState.None);
            }
            
        }

        /// <summary>
        /// True only for a non-empty group on a player ship that is an ILBStaticPlayerShip, whose
        /// setup environment allows operating on this group, and whose destroy state is None. The
        /// is-check guards the cast in the fourth condition.
        /// </summary>
        bool GetCurrentSlotRecommendState(LBStaticWeaponEquipSlotGroup weaponSlotGroup, ILBStaticShip shipInfo, bool isPlayerShip)
        {
            if (isPlayerShip &&
                shipInfo is ILBStaticPlayerShip &&
                !weaponSlotGroup.IsGroupEmpty() &&
                ((ILBStaticPlayerShip)shipInfo).GetLBWeaponEquipSetupEnv().IsWeaponEquipSlotGroupOptAvaiable(weaponSlotGroup) &&
                shipInfo.GetLBStaticBasicCtx().GetShipDestroyState()== ShipDestroyState.None
                )
            {
                return true;
            }
            return false;
        }


        #region 以下针对图标需要显示的特效控制

        public void ShowHighSlotEquipedEffect(int index)
        {
            // Indices past the end are ignored, but a negative index reaches the list indexer and
            // throws.
            if (index >= m_highSlotGroupCtrls.Count) return;
            m_highSlotGroupCtrls[index].ShowEquipedEffect();
        }

        public void ShowMiddleSlotEquipedEffect(int index)
        {
            if (index >= m_middleSlotGroupCtrls.Count) return;
            m_middleSlotGroupCtrls[index].ShowEquipedEffect();
        }

        /// <summary>
        /// isAll takes precedence and applies the state to every high slot. Otherwise only listed
        /// indices inside the list's range are applied, and a null indexList with isAll false does
        /// nothing.
        /// </summary>
        public void ShowAssemblyOptimizationHighSlotState(bool isShown, bool isImmediateComplete, bool allowToRefreshSameState, bool isAll, List<int> indexList = null)
        {
            if (isAll)
            {
                foreach (var itemIndex in m_highSlotGroupCtrls)
                {
                    itemIndex.ShowAssemblyOptimizationState(isShown, isImmediateComplete, allowToRefreshSameState);
                }
            }
            else if (indexList !=null)
            {
                foreach (var itemIndex in indexList)
                {
                    if(itemIndex < 0 || itemIndex>= m_highSlotGroupCtrls.Count)
                        continue;
                    m_highSlotGroupCtrls[itemIndex].ShowAssemblyOptimizationState(isShown, isImmediateComplete, allowToRefreshSameState);
                }
            }

        }

        public void ShowAssemblyOptimizationMiddleSlotState(bool isShown, bool isImmediateComplete, bool allowToRefreshSameState, bool isAll, List<int> indexList = null)
        {
            if (isAll)
            {
                foreach (var itemIndex in m_middleSlotGroupCtrls)
                {
                    itemIndex.ShowAssemblyOptimizationState(isShown, isImmediateComplete, allowToRefreshSameState);
                }
            }
            else if (indexList != null)
            {
                foreach (var itemIndex in indexList)
                {
                    if (itemIndex < 0 || itemIndex >= m_middleSlotGroupCtrls.Count)
                        continue;
                    m_middleSlotGroupCtrls[itemIndex].ShowAssemblyOptimizationState(isShown, isImmediateComplete, allowToRefreshSameState);
                }
            }
        }

        /// <summary>
        /// There is one low controller, so no index selection is needed.
        /// </summary>
        public void ShowAssemblyOptimizationLowSlotState(bool isShown, bool isImmediateComplete, bool allowToRefreshSameState)
        {
            m_lowSlotGroupCtrl.ShowAssemblyOptimizationState(isShown, isImmediateComplete, allowToRefreshSameState);
        }

        #endregion

        #region 灰化逻辑
        
        public void SetGrayImage(bool enable)
        {
            UnityUtil.SetGameObjectActive(HangarShipWeaponEquipSlotPanelGrayImage, enable);
        }

        #endregion

        /// <summary>
        /// The list is created with the field and never set to null here. In practice the null
        /// result comes only before the controllers are built.
        /// </summary>
        public RectTransform GetFirstHighSlotRect()
        {
            if (m_highSlotGroupCtrls != null && m_highSlotGroupCtrls.Count > 0)
            {
                // ShipWeaponEquipHighSlotItemUIControllerS继承自UIControllerBase，继承自UnityEngine.MonoBehaviour，挂载在对应GameObject上
                // 所以可以通过GetComponent<T>方法获取控件上的RectTransform组件
                return m_highSlotGroupCtrls[0].GetComponent<RectTransform>();
            }

            return null;
        }

        /// <summary>
        /// Has no bounds check, so an index outside 0 to 2 throws. The cast gives null if the
        /// transform is not a RectTransform.
        /// </summary>
        public RectTransform GetHighSlotRectBySlotIndex(int index)
        {
            return m_highSlotGroupCtrls[index].transform as RectTransform;
        }

        public RectTransform GetMiddlewSlotRectBySlotIndex(int index)
        {
            return m_middleSlotGroupCtrls[index].transform as RectTransform;
        }
        void OnHighSlotButtonClick(int itemIndex)
        {
            if (EventOnHighSlotButtonClick != null)
            {
                EventOnHighSlotButtonClick(itemIndex);
            }
        }

        void OnMiddleSlotButtonClick(int itemIndex)
        {
            if (EventOnMiddleSlotButtonClick != null)
            {
                EventOnMiddleSlotButtonClick(itemIndex);
            }
        }

        /// <summary>
        /// The index from the low controller is dropped, since there is only one low slot to
        /// report.
        /// </summary>
        void OnLowSlotButtonClick(int itemIndex)
        {
            if (EventOnLowSlotButtonClick != null)
            {
                EventOnLowSlotButtonClick();
            }
        }
    }
}
