/*
 * Shows short-lived buff and debuff notices in three fixed screen slots, fed from a FIFO queue and
 * backed by a reusable pool of notice items. Callers enqueue a buff description with
 * AddBuffUIItemFromBuffInfo, and Update does the rest each frame. It first retires any shown
 * notice older than two seconds, then places at most one queued notice into the slot with the
 * earliest creation time, once that slot is at least one second old. Retiring a notice plays its
 * fly-away animation toward a hide anchor chosen by buff type and direction. When that animation
 * reports success, the item goes back to the free pool; new items are instantiated from a prefab
 * only when the pool is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Resource;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemBuffNoticeContainerUIController : UIControllerBase
    {
        [AutoBind("./UsedBuffNoticeRoot/BuffNoticeDummy1", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_buffNoticeDummy1;
        [AutoBind("./UsedBuffNoticeRoot/BuffNoticeDummy2", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_buffNoticeDummy2;
        [AutoBind("./UsedBuffNoticeRoot/BuffNoticeDummy3", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_buffNoticeDummy3;
        [AutoBind("./HidingBuffNoticeRoot/AttackBuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_attackBuffHidePosDummy;
        [AutoBind("./HidingBuffNoticeRoot/ElectricBuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_electricBuffHidePosDummy;
        [AutoBind("./HidingBuffNoticeRoot/DefenseBuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_defenseBuffHidePosDummy;
        [AutoBind("./HidingBuffNoticeRoot/MoveBuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_moveBuffHidePosDummy;
        [AutoBind("./HidingBuffNoticeRoot/AttackDebuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_attackDebuffHidePosDummy;
        [AutoBind("./HidingBuffNoticeRoot/ElectricDebuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_electricDebuffHidePosDummy;
        [AutoBind("./HidingBuffNoticeRoot/DefenseDebuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_defenseDebuffHidePosDummy;
        [AutoBind("./HidingBuffNoticeRoot/MoveDebuffHidePosDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_moveDebuffHidePosDummy;
        [AutoBind("./UnusedBuffNoticeRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_unusedBuffNoticeRoot;

        private Transform[] m_buffNoticeDummyList;
        /// <summary>
        /// Built lazily on first use so the auto-bound dummies are already assigned; array index
        /// 0..2 is the slot index used by m_currBuffNoticeList and m_buffNoticeCreatingTime.
        /// </summary>
        private Transform[] BuffNoticeDummyList
        {
            get
            {
                if(m_buffNoticeDummyList == null)
                {
                    m_buffNoticeDummyList = new Transform[]{m_buffNoticeDummy1, m_buffNoticeDummy2, m_buffNoticeDummy3};
                }
                return m_buffNoticeDummyList;
            }
        }

        /// <summary>
        /// Notice currently shown in each slot, or null when the slot is free.
        /// </summary>
        private SolarSystemBuffNoticeItemUIController[] m_currBuffNoticeList
            = new SolarSystemBuffNoticeItemUIController[3];
        /// <summary>
        /// Time.time at which each slot last got a notice; 0 means never used or already retired,
        /// so empty slots always win the oldest-slot search.
        /// </summary>
        private float[] m_buffNoticeCreatingTime = new float[3];
        /// <summary>
        /// A slot must have shown its notice at least this long before a queued notice may replace
        /// it.
        /// </summary>
        private const float m_minBuffInfoHoldTimeLength = 1.0f;
        /// <summary>
        /// A notice is retired automatically after being shown this long.
        /// </summary>
        private const float m_maxBuffInfoHoldTimeLength = 2.0f;
        /// <summary>
        /// Pending notices, consumed from the front at most one per frame.
        /// </summary>
        private LinkedList<SolarSystemBuffNoticeItemUIController.BuffTypeUIInfo> m_waitingBufUIInfoList
            = new LinkedList<SolarSystemBuffNoticeItemUIController.BuffTypeUIInfo>();
        /// <summary>
        /// Pooled items that are not on screen, parented under m_unusedBuffNoticeRoot.
        /// </summary>
        private LinkedList<SolarSystemBuffNoticeItemUIController> m_freeBuffUIItemList
            = new LinkedList<SolarSystemBuffNoticeItemUIController>();

        public void AddBuffUIItemFromBuffInfo(SolarSystemBuffNoticeItemUIController.BuffTypeUIInfo info)
        {
            m_waitingBufUIInfoList.AddLast(info);
        }

        /// <summary>
        /// Clears the slot before the animation finishes, so the slot can be reused right away
        /// while the old item is still flying out.
        /// </summary>
        private void SetBuffNoticeTimeout(int index)
        {
            SolarSystemBuffNoticeItemUIController buffInfoUIItem = m_currBuffNoticeList[index];
            m_currBuffNoticeList[index] = null;
            m_buffNoticeCreatingTime[index] = 0;
            buffInfoUIItem.HideBuffNotice(delegate(bool res)
            {
                // The item returns to the pool only if the hide animation reports success;
                // otherwise it is never added back to m_freeBuffUIItemList.
                SetBuffInfoItemToUnused(buffInfoUIItem, res);
            });
        }

        void Update()
        {
            float currSimulationTime = Time.time;
            for (int i = 0; i < m_buffNoticeCreatingTime.Length; i++)
            {
                SolarSystemBuffNoticeItemUIController uiCtrl = m_currBuffNoticeList[i];
                if (uiCtrl == null)
                {
                    continue;
                }
                // Example: a notice created at 5.0 is retired on the first frame where Time.time
                // exceeds 7.0.
                if(m_buffNoticeCreatingTime[i] + m_maxBuffInfoHoldTimeLength < currSimulationTime)
                {
                    // 隐藏提示信息
                    SetBuffNoticeTimeout(i);
                    
                }
            }
            if(m_waitingBufUIInfoList.First == null)
            {
                return;
            }
            //创建提示信息UI
            int validDummyIndex = GetValidBuffNoticeDummyIndex();
            SolarSystemBuffNoticeItemUIController.BuffTypeUIInfo info = m_waitingBufUIInfoList.First.Value;
            // 如果当前placeHoderController到时
            float lastBuffNoticeCreatingTime = m_buffNoticeCreatingTime[validDummyIndex];
            // If even the oldest slot is under a second old, the queued notice stays at the head
            // of the queue and is retried next frame. Example: slot times [5.0, 5.5, 6.2] at
            // Time.time 6.3 choose slot 0, and 5.0 + 1 < 6.3 lets it be replaced. Right after
            // start, an empty slot is only used once Time.time passes 1.0.
            if ((lastBuffNoticeCreatingTime + m_minBuffInfoHoldTimeLength) < currSimulationTime)
            {
                SolarSystemBuffNoticeItemUIController uiItem = m_currBuffNoticeList[validDummyIndex];
                // 如果该位置已有提示信息，则将其至为unused
                if (uiItem != null)
                {
                    SetBuffNoticeTimeout(validDummyIndex);
                }
                SolarSystemBuffNoticeItemUIController buffInfoUICtrl = GetFreeBuffNoticeItem();
                // Parented with worldPositionStays false so the item takes its layout from the
                // slot dummy.
                buffInfoUICtrl.transform.SetParent(BuffNoticeDummyList[validDummyIndex], false);
                m_currBuffNoticeList[validDummyIndex] = buffInfoUICtrl;
                buffInfoUICtrl.gameObject.SetActive(true);
                // Show and hide positions are read in world space and passed to the item's
                // position tweens.
                Vector3 showPos = BuffNoticeDummyList[validDummyIndex].position;
                Vector3 hidePos = GetBuffInfoHidingPosDummy(info.m_bufType, info.m_isEnhance).position;
                buffInfoUICtrl.InitBuffNoticeUIItem(info, showPos, hidePos);
                m_buffNoticeCreatingTime[validDummyIndex] = currSimulationTime;
                m_waitingBufUIInfoList.RemoveFirst();
            }
        }

        /// <summary>
        /// Grows the pool by one item when empty, so this never returns from an empty list.
        /// </summary>
        private SolarSystemBuffNoticeItemUIController GetFreeBuffNoticeItem()
        {
            if (m_freeBuffUIItemList.First == null)
            {
                CreateNewBuffNoticeItem();
            }
            SolarSystemBuffNoticeItemUIController ctrl = m_freeBuffUIItemList.First.Value;
            m_freeBuffUIItemList.RemoveFirst();
            return ctrl;
        }

        private void CreateNewBuffNoticeItem()
        {
            GameObject buffInfoPrefab =
                this.GetAssetInContainer<GameObject>("BuffNoticeUIPrefab");
            GameObject buffInfoGO = GameObject.Instantiate(buffInfoPrefab);
            buffInfoGO.transform.SetParent(m_unusedBuffNoticeRoot, false);
            // 处理新建模型上Controller的Bind
            PrefabControllerCreater.CreateAllControllers(buffInfoGO);
            // New items start inactive; Update activates an item when it is placed in a slot.
            buffInfoGO.gameObject.SetActive(false);

            SolarSystemBuffNoticeItemUIController infoController = buffInfoGO.GetComponentInChildren<SolarSystemBuffNoticeItemUIController>();
            m_freeBuffUIItemList.AddLast(infoController);
        }

        /// <summary>
        /// Maps the buff type and enhance flag to the anchor the notice flies toward when hidden;
        /// types outside the four handled cases return null.
        /// </summary>
        private Transform GetBuffInfoHidingPosDummy(ShipFightBufType bufType, bool isEnhance)
        {
            switch(bufType)
            {
                case ShipFightBufType.ShipFightBufType_Attack:
                    return isEnhance ? m_attackBuffHidePosDummy : m_attackDebuffHidePosDummy;
                case ShipFightBufType.ShipFightBufType_Defense:
                    return isEnhance ? m_defenseBuffHidePosDummy : m_defenseDebuffHidePosDummy;
                case ShipFightBufType.ShipFightBufType_Electric:
                    return isEnhance ? m_electricBuffHidePosDummy : m_electricDebuffHidePosDummy;
                case ShipFightBufType.ShipFightBufType_Move:
                    return isEnhance ? m_moveBuffHidePosDummy : m_moveDebuffHidePosDummy;
            }
            return null;
        }

        private void SetBuffInfoItemToUnused(SolarSystemBuffNoticeItemUIController uiCtrl, bool isSucceed)
        {
            if (isSucceed)
            {
                uiCtrl.transform.SetParent(m_unusedBuffNoticeRoot, false);
                m_freeBuffUIItemList.AddLast(uiCtrl);
            }
        }

        /// <summary>
        /// Linear search for the minimum creation time; the strict comparison keeps the lowest
        /// index on ties, so empty slots fill in order 0, 1, 2.
        /// </summary>
        private int GetValidBuffNoticeDummyIndex()
        {
            float maxSimulationTimeInterval = float.MaxValue;
            int res = 0;
            for (int i = 0; i < m_buffNoticeCreatingTime.Length; i++)
            {
                if(m_buffNoticeCreatingTime[i] < maxSimulationTimeInterval)
                {
                    maxSimulationTimeInterval = m_buffNoticeCreatingTime[i];
                    res = i;
                }
            }
            return res;
        }
    }

    /// <summary>
    /// One pooled notice; a root state controller drives the Stand and Fly animations, and the
    /// Detail state controller selects the buff-type visuals.
    /// </summary>
    public class SolarSystemBuffNoticeItemUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buffNoticeStateCtrl;
        [AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buffNoticeTypeCtrl;

        /// <summary>
        /// Queue payload: which stat is affected and whether it is a buff (true) or a debuff
        /// (false).
        /// </summary>
        public struct BuffTypeUIInfo
        {
            public ShipFightBufType m_bufType;
            public bool m_isEnhance;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so it is already enabled when the base implementation
            // runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Must run each time the item is placed, because slot and hide positions differ per use.
        /// Only the first TweenPos in each state is rewritten.
        /// </summary>
        public void InitBuffNoticeUIItem(BuffTypeUIInfo buffInfo, Vector3 showPos, Vector3 hidePos)
        {
            SetBuffTypeInfo(buffInfo.m_bufType, buffInfo.m_isEnhance);
            List<TweenMain> standTweenList = m_buffNoticeStateCtrl.GetUIStateDescByName("Stand").TweenAnimationList;
            foreach(TweenMain main in standTweenList)
            {
                if(main is TweenPos)
                {
                    TweenPos tweenPos = (TweenPos)main;
                    // Stand uses identical from and to values, so the notice holds still at the
                    // slot position.
                    tweenPos.from = showPos;
                    tweenPos.to = showPos;
                    break;
                }
            }
            List<TweenMain> flyTweenList = m_buffNoticeStateCtrl.GetUIStateDescByName("Fly").TweenAnimationList;
            foreach (TweenMain main in flyTweenList)
            {
                if (main is TweenPos)
                {
                    TweenPos tweenPos = (TweenPos)main;
                    // Fly moves the notice from the slot position to the type-specific hide
                    // anchor.
                    tweenPos.from = showPos;
                    tweenPos.to = hidePos;
                    break;
                }
            }
            // Stand is entered last, after both tweens have their positions.
            m_buffNoticeStateCtrl.SetToUIStateExtra("Stand", false, false);
        }

        /// <summary>
        /// Plays Fly and forwards the state controller's completion flag to the callback, which the
        /// container uses to decide whether to re-pool the item.
        /// </summary>
        public void HideBuffNotice(System.Action<bool> onHideFinished)
        {
            m_buffNoticeStateCtrl.SetToUIStateExtra("Fly", false, false, onHideFinished);
        }

        /// <summary>
        /// The state names on the Detail controller differ from the enum: Electric uses the
        /// Electronic states and Move uses the Speed states.
        /// </summary>
        private void SetBuffTypeInfo(ShipFightBufType bufType, bool isEnhance)
        {
            string stateName = null;
            switch(bufType)
            {
                case ShipFightBufType.ShipFightBufType_Attack:
                    stateName = isEnhance ? "AttackBuff" : "AttackDebuff";
                    break;
                case ShipFightBufType.ShipFightBufType_Defense:
                    stateName = isEnhance ? "DefenseBuff" : "DefenseDebuff";
                    break;
                case ShipFightBufType.ShipFightBufType_Electric:
                    stateName = isEnhance ? "ElectronicBuff" : "ElectronicDebuff";
                    break;
                case ShipFightBufType.ShipFightBufType_Move:
                    stateName = isEnhance ? "SpeedBuff" : "SpeedDebuff";
                    break;
            }
            
            if(stateName != null)
            {
                m_buffNoticeTypeCtrl.SetToUIStateExtra(stateName, false, false);
            }
            else
            {
                Debug.LogError("SolarSystemBuffNoticeItemUIController.SetBuffTypeInfo failed!");
            }
        }
    }
}
