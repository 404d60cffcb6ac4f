/*
 * Shows obtained-item icons as a timed run of pop-ups, one per slot, then clears them all
 * together. Callers queue pooled icon objects through AddItemObtainEffectData, and Update runs
 * CloseItem before ShowItem on every frame. ShowItem moves the head of the queue into the next
 * free slot, no sooner than m_showItemIntervalTime after the previous one. CloseItem closes every
 * slot and returns its icons to the pool once no item has been shown for the clear time of the
 * current location. m_curIndex, m_curCount and the two timestamps are the state these two methods
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine.UI;
using MarchingBytes;
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemObtainEffectUIController : UIControllerBase
    {
        /// <summary>
        /// Chooses which clear time CloseItem uses; ItemObtainEffectUITask overwrites it on every
        /// tick with the player's current location.
        /// </summary>
        public bool m_isInSpace;

        /// <summary>
        /// Slot state controllers taken from the children of inStationNode in child order, so a
        /// slot's index is its sibling index.
        /// </summary>
        private List<CommonUIStateController> m_inStationItemList = new List<CommonUIStateController>();
        private List<CommonUIStateController> m_inSpaceItemList = new List<CommonUIStateController>();
        /// <summary>
        /// First-in, first-out queue of icons that are already filled and active but not yet
        /// parented into a slot.
        /// </summary>
        private List<ItemData> m_waitingForDisplayList = new List<ItemData>();

        public float m_fullClearTime_InSpace = .9f;
        public float m_fullClearTime_InStation = .9f;
        public float m_showItemIntervalTime = .1f;

        private float m_lastShowItemTime = 0;
        /// <summary>
        /// Index of the next slot to fill; both slot lists use it, and only a clear in CloseItem
        /// sets it back to 0.
        /// </summary>
        private int m_curIndex = 0;
        /// <summary>
        /// Items shown since the last clear; CloseItem acts only when this is above zero.
        /// </summary>
        private int m_curCount = 0;
        /// <summary>
        /// Time of the last show or clear, from which the clear countdown runs.
        /// </summary>
        private float m_lastFullTime = 0;

        private const string SHOW_STATE = "Show";
        private const string CLOSE_STATE = "Close";
        private const string m_poolName = "ItemObtainEffectUIPool";

        /// <summary>
        /// Invoked at most once, on the next clear, and then set to null.
        /// </summary>
        public Action m_filledEvent;

        [AutoBind("./inStation", AutoBindAttribute.InitState.NotInit, false)]
        public Transform inStationNode;

        [AutoBind("./Margin/inSpace", AutoBindAttribute.InitState.NotInit, false)]
        public Transform inSpaceNode;

        [AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform m_marginTransform;


        [AutoBind("./easyObjectPool", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool objectPool;

        /// <summary>
        /// Pairs a pooled icon with the location flag it was queued under, which picks its slot
        /// list in ShowItem.
        /// </summary>
        private struct ItemData
        {
            public GameObject m_item;
            public bool m_isInSpace;

            public ItemData(GameObject m_item, bool m_isInSpace)
            {
                this.m_item = m_item;
                this.m_isInSpace = m_isInSpace;
            }
        }

        //  外部Add显示物品信息
        public void AddItemObtainEffectData(bool m_isInSpace, StoreItemType itemType, int itemID,
            Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict)
        {
            // The icon is taken from the pool and filled here, but it stays unparented until
            // ShowItem places it.
            var poolObj = objectPool.GetObjectFromPool(m_poolName);
            // A missing pooled object or icon component throws instead of queuing an empty entry.
            if (poolObj == null)
            {
                throw new Exception("ItemObtainEffectUICtrl objectPool.GetObjectFromPool(m_poolName) == null");
            }

            var itemIcon = poolObj.GetComponent<CommonItemIconUIController>();
            if (itemIcon == null)
            {
                throw new Exception("ItemObtainEffectUICtrl obj.GetComponent<CommonItemIconUIController>() == null");
            }

            var itemConfigdata = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemID);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, itemConfigdata, false, false, itemIcon,
                m_dynamicResCacheDict);
            poolObj.SetActive(true);
            m_waitingForDisplayList.Add(new ItemData(poolObj, m_isInSpace));
        }

        public void InitCtrollerData(ItemObtainEffectUIData itemData)
        {
            m_fullClearTime_InSpace = itemData.m_fullClearTime_InSpace;
            m_fullClearTime_InStation = itemData.m_fullClearTime_InStation;
            m_showItemIntervalTime = itemData.m_showItemIntervalTime;
        }


        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            objectPool.CreatePools();
            for (int i = 0; i < inStationNode.childCount; i++)
            {
                m_inStationItemList.Add(inStationNode.GetChild(i).GetComponent<CommonUIStateController>());
            }

            for (int i = 0; i < inSpaceNode.childCount; i++)
            {
                m_inSpaceItemList.Add(inSpaceNode.GetChild(i).GetComponent<CommonUIStateController>());
            }

            GraphicSettingHelper.MarginAdjustHorizontal(m_marginTransform);
        }


        private void CloseShow()
        {
            // Both slot lists are closed whatever the current location, and each slot's icons go
            // back to the pool only in the callback after its Close state completes.
            foreach (var one in m_inSpaceItemList)
            {
                one.SetToUIStateExtra(CLOSE_STATE, false, true, (bo) =>
                {
                    for (int i = 0; i < one.transform.childCount; i++)
                    {
                        objectPool.ReturnObjectToPool(one.transform.GetChild(i).gameObject);
                    }
                });
            }

            foreach (var one in m_inStationItemList)
            {
                one.SetToUIStateExtra(CLOSE_STATE, false, true, (bo) =>
                {
                    for (int i = 0; i < one.transform.childCount; i++)
                    {
                        objectPool.ReturnObjectToPool(one.transform.GetChild(i).gameObject);
                    }
                });
            }
        }

        private void CloseItem()
        {
            float closeFullTime = m_isInSpace ? m_fullClearTime_InSpace : m_fullClearTime_InStation;

            // Example: with a clear time of 0.9 and the last item shown at 10.0 s, the slots clear
            // on the first frame after 10.9 s, unless another item is shown first and moves the
            // deadline.
            if (Time.realtimeSinceStartup - m_lastFullTime > closeFullTime)
            {
                if (m_curCount > 0)
                {
                    if (m_filledEvent != null)
                    {
                        m_filledEvent();
                        m_filledEvent = null;
                    }

                    CloseShow();
                    m_curIndex = 0;
                    m_curCount = 0;

                    // Resetting m_lastShowItemTime here makes the next queued item wait a full
                    // show interval after a clear.
                    m_lastFullTime = m_lastShowItemTime = Time.realtimeSinceStartup;
                }
            }
        }

        private void ShowItem()
        {
            if (m_waitingForDisplayList.Count == 0)
            {
                return;
            }

            // At most one item is placed per call, so with an interval of 0.1 s a queue of five
            // fills its slots over about half a second.
            if (Time.realtimeSinceStartup - m_lastShowItemTime > m_showItemIntervalTime)
            {
                var firstDataToShow = m_waitingForDisplayList[0];
                // An item is placed only while m_curIndex is below the station slot count, and an
                // in-space item also needs it below the space slot count; otherwise the item stays
                // queued until a clear resets the index.
                if (firstDataToShow.m_isInSpace)
                {
                    if (m_curIndex >= m_inSpaceItemList.Count)
                    {
                        return;
                    }
                }

                if (m_curIndex >= m_inStationItemList.Count)
                {
                    return;
                }

                var currData = m_waitingForDisplayList[0];
                m_waitingForDisplayList.RemoveAt(0);
                if (currData.m_isInSpace)
                {
                    // Parenting into the slot and resetting local position and scale centres the
                    // icon in it before the slot plays its Show state.
                    currData.m_item.transform.SetParent(m_inSpaceItemList[m_curIndex].transform);
                    currData.m_item.transform.localPosition = Vector3.zero;
                    currData.m_item.transform.localScale = Vector3.one;
                    m_inSpaceItemList[m_curIndex].SetToUIStateExtra(SHOW_STATE, false, true, null);
                }
                else
                {
                    currData.m_item.transform.SetParent(m_inStationItemList[m_curIndex].transform);
                    currData.m_item.transform.localPosition = Vector3.zero;
                    currData.m_item.transform.localScale = Vector3.one;
                    m_inStationItemList[m_curIndex].SetToUIStateExtra(SHOW_STATE, false, true, null);
                }


                m_curIndex++;
                m_curCount++;
                m_lastFullTime = m_lastShowItemTime = Time.realtimeSinceStartup;
            }
        }

        private void Start()
        {
            // Loads the pool prefab from the asset container under the pool name, assigns it to
            // the pool's info and builds the pools again so their objects come from that prefab.
            var temp = GetAssetInContainer(m_poolName);

            var poolInfo = objectPool.GetPoolInfoByName(m_poolName);
            poolInfo.prefab = temp as GameObject;
            objectPool.CreatePools();

            // Pre-created objects are hidden and given their controllers here; objects the pool
            // creates later get the same treatment in OnPoolObjectCreated.
            foreach (var poolObj in objectPool.GetObjectPoolByName(m_poolName))
            {
                poolObj.gameObject.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(poolObj.gameObject);
            }

            objectPool.EventOnPoolObjectCreated += OnPoolObjectCreated;
        }

        private void OnPoolObjectCreated(string namee, UnityEngine.GameObject obj)
        {
            obj.SetActive(false);
            PrefabControllerCreater.CreateAllControllers(obj);
        }

        /// <summary>
        /// Closing runs before showing, so a frame that clears never also shows an item.
        /// </summary>
        private void Update()
        {
            CloseItem();
            ShowItem();
        }
    }
}
