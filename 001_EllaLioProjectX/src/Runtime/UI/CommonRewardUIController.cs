/*
 * Fills a row of reward slots with item icons from one of several sources: a mineral type and
 * count, monster drop entries, a drop config, or the rewards of a PVP signal. Each fill method
 * walks its entries in order, gets or creates the slot at that index, and sets up the icon when
 * the icon path is found in the caller's resource dictionary. Slots are clones of the hidden
 * ItemMode template placed under RewardItemGroup. Icons under them come from an optional pool or
 * are instantiated from the prefab loaded at binding. Slots past the used count are hidden, not
 * destroyed, so later fills reuse them; icon clicks and 3D touches are passed on through two
 * public events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonRewardUIController : UIControllerBase
    {
        /// <summary>
        /// The same name is the asset key in the container and the key asked of the pool, so a pool
        /// passed to SetEasyPool must serve objects under this name.
        /// </summary>
        protected const string QuestRewardItemPrefabName  = "CommonItemUIPrefab";
        
        /// <summary>
        /// Holds every icon controller whose handlers this class has registered. Clear walks it to
        /// unregister them, and GetChildCommonItemIconUIController checks membership to decide
        /// whether a reused icon needs registering again.
        /// </summary>
        protected List<CommonItemIconUIController> m_rewardItemCtrlList  = new List<CommonItemIconUIController>();

        /// <summary>
        /// Loaded once the fields are bound, and used only when no pool is set.
        /// </summary>
        private GameObject commonItemIconPrefab;

        /// <summary>
        /// Optional. Clear returns every tracked icon to whichever pool is set at that moment,
        /// including icons that were instantiated before it was set.
        /// </summary>
        private EasyObjectPool m_easyObjectPool;
        
        // 奖励图标组
        [AutoBind("./RewardItemGroup")]
        public GameObject RewardItemGroup;
        // 图标成员
        [AutoBind("./ItemMode")]
        public Transform ItemMode;
  
        /// <summary>
        /// The template is hidden so it never shows as a reward itself. Its clones start inactive
        /// too, which is why each fetched slot is switched on explicitly.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            commonItemIconPrefab = GetAssetInContainer<GameObject>(QuestRewardItemPrefabName);
            ItemMode.gameObject.SetActive(false);
        }
        
        public void SetEasyPool(EasyObjectPool pool)
        {
            m_easyObjectPool = pool;
        }

        /// <summary>
        /// Subscribers are dropped first, then each tracked icon's handlers are removed and, if a
        /// pool is set, the icon is handed back. Emptying the list lets the next fill register
        /// handlers again on icons still sitting in reused slots.
        /// </summary>
        public override void Clear()
        {
            OnRewardItemClickEvent = null;
            OnRewardItem3DTouchEvent = null;
            foreach (var itemCtrl in m_rewardItemCtrlList)
            {
                itemCtrl.UnregisterItem3DTouchEvent(OnRewardItem3DTouch);
                itemCtrl.UnregisterItemClickEvent(OnRewardItemClick);
                if (m_easyObjectPool)
                {
                    m_easyObjectPool.ReturnObjectToPool(itemCtrl.gameObject,true);
                }
            }
            m_rewardItemCtrlList.Clear();
            base.Clear();
        }
       
        /// <summary>
        /// Always uses slot 0 and hides every slot after it. If the path is empty or missing from
        /// resDict, slot 0 is still switched on but is not updated, and no warning is logged.
        /// </summary>
        public virtual void SetMineralRewardInfo(ConfigDataMineralTypeInfo mineInfo, int mineCount, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (!RewardItemGroup.activeSelf)
            {
                RewardItemGroup.SetActive(true);
            }

            var itemCtrl = GetChildCommonItemIconUIController(0);

            // The path is resolved from the config object itself rather than from a type and id
            // pair.
            var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Mineral, mineInfo);
            if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath, out UnityEngine.Object resObj))
            {
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.m_configId = mineInfo.ID;
                itemInfo.m_type = StoreItemType.StoreItemType_Mineral;
                itemInfo.m_isBind = false;
                itemInfo.m_count = mineCount;
                itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);

                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(itemInfo), itemCtrl, resDict);
            }
   
            HideSurplusItemActive(1);
        }
        
        /// <summary>
        /// The group is shown only when there are entries. With an empty list,
        /// HideSurplusItemActive(0) also hides every slot. With 3 entries and 5 existing slots,
        /// slots 0 to 2 are filled and slots 3 and 4 are hidden.
        /// </summary>
        public virtual void SetMonsterDropInfo(List<SignalInfoMonsterDropInfo> monDropInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (monDropInfoList.Count != 0 && !RewardItemGroup.activeSelf)
            {
                RewardItemGroup.SetActive(true);
            }
            else if (monDropInfoList.Count == 0 && RewardItemGroup.activeSelf)
            {
                RewardItemGroup.SetActive(false);
            }

            for (int i = 0; i < monDropInfoList.Count; i++)
            {
                var itemCtrl = GetChildCommonItemIconUIController(i);
                var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(monDropInfoList[i].Type, monDropInfoList[i].Id);
                if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath,out UnityEngine.Object resObj))
                {
                    ItemInfo itemInfo = new ItemInfo();
                    itemInfo.m_configId = monDropInfoList[i].Id;
                    itemInfo.m_type = monDropInfoList[i].Type;
                    itemInfo.m_isBind = monDropInfoList[i].IsBind;
                    itemInfo.m_count = monDropInfoList[i].Count;
                    itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);

                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new  FakeLBStoreItem(itemInfo), itemCtrl, resDict);
                }
                else
                {
                    Debug.LogWarning("Quest reward item icon resource not loaded!");
                }
            }

            HideSurplusItemActive(monDropInfoList.Count);

            
        }
        
        /// <summary>
        /// Looks up the drop config by id and hands it on. A lookup that yields null hides the
        /// whole group.
        /// </summary>
        public virtual void SetItemDropInfoByDropId(int dropId, Dictionary<string, UnityEngine.Object> resDict,
            bool showProbability = false)
        {
            var dropInfo = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(dropId);
            SetItemDropInfoByDropConfig(dropInfo, resDict, showProbability);
        }

        /// <summary>
        /// A null config hides the group and returns without touching the slots. An empty
        /// UIShowItemList leaves the group visible with all of its slots hidden.
        /// </summary>
        public virtual void SetItemDropInfoByDropConfig(ConfigDataItemDropInfo dropInfo, Dictionary<string, UnityEngine.Object> resDict,
            bool showProbability = false)
        {
            if (dropInfo == null)
            {
                RewardItemGroup.SetActive(false);
                return;
            }
            
            if (!RewardItemGroup.activeSelf)
            {
                RewardItemGroup.SetActive(true);
            }

            for (int i = 0; i < dropInfo.UIShowItemList.Count; i++)
            {
                var itemCtrl = GetChildCommonItemIconUIController(i);
                var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(dropInfo.UIShowItemList[i].type, dropInfo.UIShowItemList[i].configId);
                if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath,out UnityEngine.Object resObj))
                {
                    ItemInfo itemInfo = new ItemInfo();
                    itemInfo.m_configId = dropInfo.UIShowItemList[i].configId;
                    itemInfo.m_type = dropInfo.UIShowItemList[i].type;
                    // Any nonzero itemIsBind marks the item as bound.
                    itemInfo.m_isBind = dropInfo.UIShowItemList[i].itemIsBind == 0 ? false : true;
                    // Drop previews carry no quantity, so the count is always 0.
                    itemInfo.m_count = 0;
                    itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);

                    // The probability is shown only when the caller asks for it and the entry's
                    // isBigPR is 0.
                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new  FakeLBStoreItem(itemInfo), itemCtrl, resDict, false, showProbability && dropInfo.UIShowItemList[i].isBigPR == 0);
                }
                else
                {
                    Debug.LogWarning("Quest reward item icon resource not loaded!");
                }
            }

            HideSurplusItemActive(dropInfo.UIShowItemList.Count);
        }

        /// <summary>
        /// Unlike the monster drop path, an empty reward list leaves the group active, with every
        /// slot hidden.
        /// </summary>
        public void SetPVPSignalReward(PVPSignalInfo pvpSignalInfo, Dictionary<string,UnityEngine.Object> resDict)
        {
            if (!RewardItemGroup.activeSelf)
            {
                RewardItemGroup.SetActive(true);
            }
            
            for (int i = 0; i < pvpSignalInfo.m_rewardList.Count; i++)
            {
                var itemCtrl = GetChildCommonItemIconUIController(i);
                var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(pvpSignalInfo.m_rewardList[i].m_type, pvpSignalInfo.m_rewardList[i].m_configId);
                if (!string.IsNullOrEmpty(resPath) && resDict.TryGetValue(resPath, out UnityEngine.Object resObj))
                {
                    // The sprite and bind flag are set directly before the shared helper updates
                    // the icon from the item.
                    itemCtrl.SetCommonItemIconInfo(resObj as Sprite, pvpSignalInfo.m_rewardList[i].m_isBind, false, string.Empty, null, null, null, null, false);
                    var itemInfo = pvpSignalInfo.m_rewardList[i];
                    itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(itemInfo), itemCtrl, resDict);
                }
                else
                {
                    Debug.LogWarning("PvpSignal reward item icon resource not loaded!");
                }
            }

            HideSurplusItemActive(pvpSignalInfo.m_rewardList.Count);
        }
        
        /// <summary>
        /// A missing slot is cloned from the template, and only one is added per call. Callers
        /// therefore request indices in order from 0, so that the new clone lands at position idx.
        /// </summary>
        protected CommonItemIconUIController GetChildCommonItemIconUIController(int idx)
        {
            Transform childTrans;

            if (idx >= RewardItemGroup.transform.childCount)
            {
                childTrans = GameObject.Instantiate<Transform>(ItemMode);
                childTrans.SetParent(RewardItemGroup.transform, false);
                childTrans.transform.localScale = ItemMode.localScale;
                childTrans.transform.localPosition = ItemMode.localPosition;
                // The name is built after parenting, so with 2 existing slots the new one becomes
                // the third child and is named "Item3".
                childTrans.name = "Item" + RewardItemGroup.transform.childCount;
            }
            else
            {
                childTrans = RewardItemGroup.transform.GetChild(idx);
            }
            // Needed both for fresh clones of the inactive template and for slots that an earlier
            // fill hid.
            childTrans.gameObject.SetActive(true);
            CommonItemIconUIController commonItemIconCtrl;
            GameObject iconObj;
            // A slot with no child has never held an icon, so only then is one taken from the pool
            // or instantiated and the click and long-press handlers registered; a reused slot
            // keeps its icon, and its handlers are registered again only after Clear removed them,
            // since registering twice would fire listeners twice.
            if (childTrans.childCount ==0)
            {
                if (m_easyObjectPool)
                {
                    iconObj= m_easyObjectPool.GetObjectFromPool(QuestRewardItemPrefabName);
                }
                else
                {
                    iconObj = GameObject.Instantiate(commonItemIconPrefab);
                }
                iconObj.SetActive(true);
                iconObj.transform.SetParent(childTrans ,false);
                iconObj.transform.localPosition = Vector3.zero;
                // Runs before the component lookup and Init on the new icon.
                PrefabControllerCreater.CreateAllControllers(iconObj);
                commonItemIconCtrl = iconObj.GetComponent<CommonItemIconUIController>();
                commonItemIconCtrl.Init(true);
                // The index is set only when the icon is created. A reused icon keeps its index,
                // which still matches because slots keep their positions under the group.
                commonItemIconCtrl.SetItemIndex(idx);
                commonItemIconCtrl.RegisterItemClickEvent(OnRewardItemClick);
                commonItemIconCtrl.RegisterItem3DtouchEvent(OnRewardItem3DTouch);
            }
            else
            {
                var itemObj = childTrans.GetChild(0).gameObject;
                commonItemIconCtrl = itemObj.GetComponent<CommonItemIconUIController>();
                if (!m_rewardItemCtrlList.Contains(commonItemIconCtrl))
                {
                    commonItemIconCtrl.RegisterItemClickEvent(OnRewardItemClick);
                    commonItemIconCtrl.RegisterItem3DtouchEvent(OnRewardItem3DTouch);
                }
                
            }
            
            // Keeps the list free of duplicates, so Clear unregisters and returns each icon only
            // once.
            if (!m_rewardItemCtrlList.Contains(commonItemIconCtrl))
            {
                m_rewardItemCtrlList.Add(commonItemIconCtrl);
            }

            return commonItemIconCtrl;
        }
        
        /// <summary>
        /// The argument is the number of slots to keep visible; it does not turn any slot on. With
        /// a value of 2 and 4 children, children 2 and 3 are hidden and children 0 and 1 keep their
        /// current state.
        /// </summary>
        protected void HideSurplusItemActive(int hideChildCount)
        {
            for (int i = 0; i < RewardItemGroup.transform.childCount; i++)
            {
                if (hideChildCount <= i)
                {
                    RewardItemGroup.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The sender is resolved back to its icon controller. The click is passed on only when
        /// someone has subscribed, and a sender without that component is logged and ignored.
        /// </summary>
        private void OnRewardItemClick(UIControllerBase ctrl)
        {
            var commonItemIconCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (commonItemIconCtrl == null)
            {
                Debug.LogError("OnRewardItemClick get CommonItemIconUIController fail!");
                return;
            }

            if (null != OnRewardItemClickEvent)
            {
                OnRewardItemClickEvent(commonItemIconCtrl);
            }
        }
        
        /// <summary>
        /// Mirrors the click handler for 3D touches: it resolves the icon controller, logs and
        /// stops if there is none, and otherwise forwards it to subscribers.
        /// </summary>
        private void OnRewardItem3DTouch(UIControllerBase ctrl)
        {
            var commonItemIconCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (commonItemIconCtrl == null)
            {
                Debug.LogError("OnRewardItem3DTouch get CommonItemIconUIController fail!");
                return;
            }

            if (null != OnRewardItem3DTouchEvent)
            {
                OnRewardItem3DTouchEvent(commonItemIconCtrl);
            }
        }
        
        /// <summary>
        /// Public add and remove only forward to the private event, so outside code can subscribe
        /// but not raise it. Clear drops all of these subscribers.
        /// </summary>
        public event Action<CommonItemIconUIController> EventOnRewardItemClick
        {
            add { OnRewardItemClickEvent += value; }
            remove { OnRewardItemClickEvent -= value; }
        }
        
        /// <summary>
        /// Same wrapper for 3D touches; its subscribers are also dropped by Clear.
        /// </summary>
        public event Action<CommonItemIconUIController> EventOnRewardItem3DTouch
        {
            add { OnRewardItem3DTouchEvent += value; }
            remove { OnRewardItem3DTouchEvent -= value; }
        }
        
        private event Action<CommonItemIconUIController> OnRewardItemClickEvent;
        private event Action<CommonItemIconUIController> OnRewardItem3DTouchEvent;
    }
}
