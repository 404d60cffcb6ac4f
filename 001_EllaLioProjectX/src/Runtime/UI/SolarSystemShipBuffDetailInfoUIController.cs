/*
 * Shows a scrolling list of the buffs on a targeted ship, mixing real fight buffs with
 * equipment-derived virtual ones, each drawn by a pooled
 * SolarSystemShipBuffDetailInfoItemUIController row. On bind, a row template is built from the
 * asset container and registered as the prefab of an object pool, and each pooled object is wired
 * to OnBuffUIItemFill. UpdateShipBufList stores the ship, list and target and refills the
 * LoopVerticalScrollRect, whose rows then fill themselves from m_bufList by index. Update revisits
 * the visible rows each frame to refresh countdowns and, on a throttle, virtual buff descriptions
 * and visibility. A background button relays clicks to EventOnBgButtonClick subscribers.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using IL;
using MarchingBytes;
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{

    public class SolarSystemShipBuffDetailInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Holds the EventOnBgButtonClick subscribers. The accessors below combine and remove
        /// handlers, and Clear drops all of them.
        /// </summary>
        private Action m_eventOnBgButtonClick;
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_scrollRect;
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_itemObjPool;
        [AutoBind("./Image", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bgButton;
        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemRoot;
        [AutoBind("./CanvasMask/DetailScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_scrollViewObj;

        /// <summary>
        /// Shared throttle for all equipment-derived rows, so all such rows are refreshed together
        /// in the pass that reaches the deadline.
        /// </summary>
        private uint m_nextUpdateTimeForVirtualBuf;
        /// <summary>
        /// Passed on to description formatting, GetFactor and IsTargetValied; it is set only by
        /// UpdateShipBufList.
        /// </summary>
        private ILBSpaceTarget m_target;
        private GameObject m_itemTemplateGo;
        /// <summary>
        /// Its space context supplies the current time for countdowns and the throttle, and its
        /// weapon equip supplies the tactical equip group used for virtual descriptions.
        /// </summary>
        private ClientSpaceShip m_targetShip;
        /// <summary>
        /// Kept by reference, not copied. Row ItemIndex values index into it, so its count must
        /// match the totalCount given to the scroll rect; Update logs an error for rows outside it.
        /// </summary>
        private List<SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo> m_bufList;

        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_UpdateShipBufList;
        private static DelegateBridge __Hotfix_CreateItemListPool;
        private static DelegateBridge __Hotfix_GetValue;
        private static DelegateBridge __Hotfix_SetBuffDetailInfoUIPos;
        private static DelegateBridge __Hotfix_CreateMainWindownEffectInfo;
        private static DelegateBridge __Hotfix_Update;
        private static DelegateBridge __Hotfix_Clear;
        private static DelegateBridge __Hotfix_OnBuffUIItemFill;
        private static DelegateBridge __Hotfix_OnRealBufInfoFill;
        private static DelegateBridge __Hotfix_OnVirtualBufInfoFill;
        private static DelegateBridge __Hotfix_OnBgButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnBgButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnBgButtonClick;

        /// <summary>
        /// The template must exist before CreateItemListPool, which assigns it as the pool prefab.
        /// CreateAllControllers runs on it before any copies are made, and SetParent with false
        /// keeps its local layout under m_itemRoot.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge hotfix_OnBindFiledsCompleted = SolarSystemShipBuffDetailInfoUIController.__Hotfix_OnBindFiledsCompleted;
            if (hotfix_OnBindFiledsCompleted != null)
            {
                hotfix_OnBindFiledsCompleted.__Gen_Delegate_Imp1(this);
            }
            else
            {
                GameObject asset = GetAssetInContainer<UnityEngine.GameObject>("SolarSystemShipBuffDetailInfoItemUIPrefab");
                this.m_itemTemplateGo = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(asset);
                PrefabControllerCreater.CreateAllControllers(this.m_itemTemplateGo);
                this.m_itemTemplateGo.transform.SetParent(this.m_itemRoot.transform, false);
                this.CreateItemListPool();
                // The button is identified by the string "m_bgButton", which matches the field
                // name above.
                base.SetButtonClickListener("m_bgButton", new Action<UIControllerBase>(this.OnBgButtonClick));
                base.OnBindFiledsCompleted();
            }
        }

        /// <summary>
        /// All three fields are stored before the scroll rect is touched, so any fill raised during
        /// RefillCells already sees the new ship, list and target.
        /// </summary>
        public void UpdateShipBufList(ClientSpaceShip targetShip, List<SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo> bufList, ILBSpaceTarget target)
        {
            DelegateBridge hotfix_UpdateShipBufList = SolarSystemShipBuffDetailInfoUIController.__Hotfix_UpdateShipBufList;
            if (hotfix_UpdateShipBufList != null)
            {
                hotfix_UpdateShipBufList.__Gen_Delegate_Imp37(this, targetShip, bufList, target);
            }
            else
            {
                this.m_targetShip = targetShip;
                this.m_bufList = bufList;
                this.m_target = target;
                this.m_scrollRect.totalCount = bufList.Count;
                // Refills from the current StartItemIndex instead of the top. An empty list gives
                // totalCount 0.
                this.m_scrollRect.RefillCells(this.m_scrollRect.StartItemIndex);
            }
        }

        /// <summary>
        /// Needs m_itemTemplateGo to be built already. GetValue is subscribed before CreatePools,
        /// so any EventOnPoolObjectCreated raised during that call reaches it.
        /// </summary>
        private void CreateItemListPool()
        {
            DelegateBridge hotfix_CreateItemListPool = SolarSystemShipBuffDetailInfoUIController.__Hotfix_CreateItemListPool;
            if (hotfix_CreateItemListPool != null)
            {
                hotfix_CreateItemListPool.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // The pool is looked up by the same name that was used to load the template asset.
                PoolInfo poolInfoByName = this.m_itemObjPool.GetPoolInfoByName("SolarSystemShipBuffDetailInfoItemUIPrefab");
                poolInfoByName.prefab = this.m_itemTemplateGo;
                this.m_itemObjPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.GetValue);
                this.m_itemObjPool.CreatePools();
            }
        }

        /// <summary>
        /// Runs for each created pool object. It initialises the row's scroll item controller and
        /// subscribes OnBuffUIItemFill, so later fills of that row route back here. It relies on
        /// the row's m_scrollItemCtrl having been set in the row's own OnBindFiledsCompleted.
        /// </summary>
        private void GetValue(string poolName, GameObject storeItem)
        {
            DelegateBridge hotfix_GetValue = SolarSystemShipBuffDetailInfoUIController.__Hotfix_GetValue;
            if (hotfix_GetValue != null)
            {
                hotfix_GetValue.__Gen_Delegate_Imp26(this, poolName, storeItem);
            }
            else
            {
                SolarSystemShipBuffDetailInfoItemUIController buffItemCtrl = storeItem.gameObject.GetComponent<SolarSystemShipBuffDetailInfoItemUIController>();
                buffItemCtrl.m_scrollItemCtrl.Init(buffItemCtrl, false);
                buffItemCtrl.m_scrollItemCtrl.EventOnUIItemNeedFill += new Action<UIControllerBase>(this.OnBuffUIItemFill);
            }
        }

        /// <summary>
        /// Moves only the scroll view, in world space; the background image and item root are not
        /// moved.
        /// </summary>
        public void SetBuffDetailInfoUIPos(Vector3 position)
        {
            DelegateBridge hotfix_SetBuffDetailInfoUIPos = SolarSystemShipBuffDetailInfoUIController.__Hotfix_SetBuffDetailInfoUIPos;
            if (hotfix_SetBuffDetailInfoUIPos != null)
            {
                hotfix_SetBuffDetailInfoUIPos.__Gen_Delegate_Imp3616(this, position);
            }
            else
            {
                this.m_scrollViewObj.transform.position = position;
            }
        }

        /// <summary>
        /// Targets m_windowStateCtrl with state Show, or Close when isShow is false.
        /// </summary>
        public UIPlayingEffectInfo CreateMainWindownEffectInfo(bool isShow = true)
        {
            DelegateBridge hotfix_CreateMainWindownEffectInfo = SolarSystemShipBuffDetailInfoUIController.__Hotfix_CreateMainWindownEffectInfo;
            return ((hotfix_CreateMainWindownEffectInfo == null) ? new UIPlayingEffectInfo(this.m_windowStateCtrl, isShow ? "Show" : "Close", false, false) : hotfix_CreateMainWindownEffectInfo.__Gen_Delegate_Imp4220(this, isShow));
        }

        /// <summary>
        /// Walks only the rows the scroll rect currently has active, so the work grows with visible
        /// rows rather than list length.
        /// </summary>
        private void Update()
        {
            DelegateBridge hotfix_Update = SolarSystemShipBuffDetailInfoUIController.__Hotfix_Update;
            if (hotfix_Update != null)
            {
                hotfix_Update.__Gen_Delegate_Imp1(this);
            }
            else
            {
                List<GameObject> activeGameObjectListInContext = this.m_scrollRect.GetActiveGameObjectListInContext(null);
                // Once one easy-change virtual row passes the throttle in a frame, this flag lets
                // every later such row in that frame refresh too. Example: with a deadline of 1000
                // and currTime 1001, the first row passes, sets the deadline to 1501 and sets the
                // flag, and the rest follow. At currTime 1400, none of them refresh.
                bool virtualBufUpdatePass = false;
                using (List<GameObject>.Enumerator enumerator = activeGameObjectListInContext.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        SolarSystemShipBuffDetailInfoItemUIController buffItemCtrl = enumerator.Current.GetComponent<SolarSystemShipBuffDetailInfoItemUIController>();
                        int itemIndex = buffItemCtrl.m_scrollItemCtrl.ItemIndex;
                        if (itemIndex >= 0 && itemIndex < this.m_bufList.Count)
                        {
                            SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo info = this.m_bufList[itemIndex];
                            if (info.IsRealBuf)
                            {
                                LBShipFightBuf realBufInfo = info.RealBufInfo;
                                // LifeTime 0 marks a permanent buff, which is shown as Forever
                                // without reading the clock.
                                if (realBufInfo.GetConfInfo().LifeTime == 0)
                                {
                                    buffItemCtrl.SetBuffTimeInfo(true, null);
                                }
                                else
                                {
                                    uint currTime = this.m_targetShip.GetSpaceCtx().GetCurrTime();
                                    uint lifeEndTimeAbs = realBufInfo.GetLifeEndTimeAbs();
                                    // This check comes first because both times are uint, and
                                    // subtracting a passed end time would wrap to a huge value.
                                    // Example: end 5000 and now 3200 give 1800; at now 5200 the
                                    // zero string is shown. Unlike OnRealBufInfoFill, an expired
                                    // row is not hidden here.
                                    if (currTime >= lifeEndTimeAbs)
                                    {
                                        buffItemCtrl.SetBuffTimeInfo(false, StringFormatUtil.GetTimeStringFromTimeMs(0));
                                    }
                                    else
                                    {
                                        buffItemCtrl.SetBuffTimeInfo(false, StringFormatUtil.GetTimeStringFromTimeMs(lifeEndTimeAbs - currTime));
                                    }
                                }
                            }
                            else
                            {
                                EquipEffectVirtualBufInfo virtualBufInfo = info.VirtualBufInfo;
                                // Rows that are not IsEasyChange keep the description from their
                                // last fill and are not revisited here.
                                if (virtualBufInfo.IsEasyChange)
                                {
                                    uint currTime = this.m_targetShip.GetSpaceCtx().GetCurrTime();
                                    if (virtualBufUpdatePass || this.m_nextUpdateTimeForVirtualBuf < currTime)
                                    {
                                        // Rebuilds the description with the same formatting as
                                        // OnVirtualBufInfoFill, so values that depend on the
                                        // target or equipment stay current.
                                        LBTacticalEquipGroupBase tacticalEquipGroup = this.m_targetShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
                                        string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(info.VirtualBufInfo.GetDescStrKey());
                                        buffItemCtrl.SetBuffDescInfo(CommonPropertyUtil.GetTacticalEquipDescDynamicPropertyStrForExtraParam(tacticalEquipGroup, stringInDefaultStringTable, virtualBufInfo.GetDescParams(), this.m_target));
                                        // For LifeType 0, the row stays visible only if the player
                                        // context's SelfShip virtual buf container reports the
                                        // target valid and the factor against the target is
                                        // non-zero. The fill path checks only the factor.
                                        if (virtualBufInfo.LifeType == 0)
                                        {
                                            bool isTargetValid = ((ProjectXPlayerContext) GameManager.Instance.PlayerContext).SelfShip.GetLBEquipVirtualBufContainer().IsTargetValied(virtualBufInfo, this.m_target);
                                            UnityUtil.SetGameObjectActive(buffItemCtrl.gameObject, isTargetValid && (virtualBufInfo.GetFactor(this.m_target, false) != 0f));
                                        }
                                        this.m_nextUpdateTimeForVirtualBuf = currTime + 500;
                                        virtualBufUpdatePass = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A row that stays out of range is logged on every frame and skipped.
                            Debug.LogError("SolarSystemShipBuffDetailInfoUIController:Update BuffDetailInfo out of range");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops every background-click subscriber before the base clear, so handlers registered
        /// earlier are no longer called.
        /// </summary>
        public override void Clear()
        {
            DelegateBridge hotfix_Clear = SolarSystemShipBuffDetailInfoUIController.__Hotfix_Clear;
            if (hotfix_Clear != null)
            {
                hotfix_Clear.__Gen_Delegate_Imp1(this);
            }
            else
            {
                this.m_eventOnBgButtonClick = null;
                base.Clear();
            }
        }

        /// <summary>
        /// Reached through each row's EventOnUIItemNeedFill and dispatches on IsRealBuf. A null
        /// list, or an index at or past Count, only logs an error and leaves the row's previous
        /// contents.
        /// </summary>
        private void OnBuffUIItemFill(UIControllerBase ctrl)
        {
            DelegateBridge hotfix_OnBuffUIItemFill = SolarSystemShipBuffDetailInfoUIController.__Hotfix_OnBuffUIItemFill;
            if (hotfix_OnBuffUIItemFill != null)
            {
                hotfix_OnBuffUIItemFill.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                SolarSystemShipBuffDetailInfoItemUIController buffItemCtrl = ctrl.GetComponent<SolarSystemShipBuffDetailInfoItemUIController>();
                int itemIndex = buffItemCtrl.m_scrollItemCtrl.ItemIndex;
                if (this.m_bufList != null)
                {
                    if (itemIndex < this.m_bufList.Count)
                    {
                        SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo info = this.m_bufList[itemIndex];
                        if (info.IsRealBuf)
                        {
                            this.OnRealBufInfoFill(info.RealBufInfo, buffItemCtrl);
                        }
                        else
                        {
                            this.OnVirtualBufInfoFill(info.VirtualBufInfo, buffItemCtrl);
                        }
                    }
                    else
                    {
                        Debug.LogError("SolarSystemShipBuffDetailInfoUIController bufList Item index out of range!!!");
                    }
                }
                else
                {
                    Debug.LogError("SolarSystemShipBuffDetailInfoUIController bufList is null!!");
                }
            }
        }

        /// <summary>
        /// Sets name, description and icon, then time and visibility. LifeTime 0 shows Forever and
        /// the row; an expired buff shows the zero string and hides the row; otherwise the
        /// remaining time, end minus now, is shown. Hidden rows still count in totalCount until
        /// UpdateShipBufList gets a new list.
        /// </summary>
        private void OnRealBufInfoFill(LBShipFightBuf bufInfo, SolarSystemShipBuffDetailInfoItemUIController buffInfoUICtrl)
        {
            DelegateBridge hotfix_OnRealBufInfoFill = SolarSystemShipBuffDetailInfoUIController.__Hotfix_OnRealBufInfoFill;
            if (hotfix_OnRealBufInfoFill != null)
            {
                hotfix_OnRealBufInfoFill.__Gen_Delegate_Imp26(this, bufInfo, buffInfoUICtrl);
            }
            else
            {
                string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(bufInfo.GetConfInfo().NameStrKey);
                buffInfoUICtrl.SetBuffNameInfo(stringInDefaultStringTable);
                string buffPropertyDescByBuffInfo = CommonPropertyUtil.GetBuffPropertyDescByBuffInfo(bufInfo);
                buffInfoUICtrl.SetBuffDescInfo(buffPropertyDescByBuffInfo);
                buffInfoUICtrl.SetBuffIcon(bufInfo.GetConfInfo().FightBufType, bufInfo.IsEnhance());
                if (bufInfo.GetConfInfo().LifeTime == 0)
                {
                    buffInfoUICtrl.SetBuffTimeInfo(true, null);
                    UnityUtil.SetGameObjectActive(buffInfoUICtrl.gameObject, true);
                }
                else
                {
                    uint currTime = this.m_targetShip.GetSpaceCtx().GetCurrTime();
                    uint lifeEndTimeAbs = bufInfo.GetLifeEndTimeAbs();
                    if (currTime >= lifeEndTimeAbs)
                    {
                        buffInfoUICtrl.SetBuffTimeInfo(false, StringFormatUtil.GetTimeStringFromTimeMs(0));
                        UnityUtil.SetGameObjectActive(buffInfoUICtrl.gameObject, false);
                    }
                    else
                    {
                        buffInfoUICtrl.SetBuffTimeInfo(false, StringFormatUtil.GetTimeStringFromTimeMs(lifeEndTimeAbs - currTime));
                        UnityUtil.SetGameObjectActive(buffInfoUICtrl.gameObject, true);
                    }
                }
            }
        }

        /// <summary>
        /// Virtual buffs have no countdown, so the time area is hidden. The description combines
        /// the string table text with GetDescParams against the target ship's tactical equip group.
        /// LifeType 0 rows are shown only when GetFactor for the target is non-zero; other life
        /// types are always shown.
        /// </summary>
        private void OnVirtualBufInfoFill(EquipEffectVirtualBufInfo bufInfo, SolarSystemShipBuffDetailInfoItemUIController buffInfoUICtrl)
        {
            DelegateBridge hotfix_OnVirtualBufInfoFill = SolarSystemShipBuffDetailInfoUIController.__Hotfix_OnVirtualBufInfoFill;
            if (hotfix_OnVirtualBufInfoFill != null)
            {
                hotfix_OnVirtualBufInfoFill.__Gen_Delegate_Imp26(this, bufInfo, buffInfoUICtrl);
            }
            else
            {
                string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(bufInfo.GetNameStrKey());
                buffInfoUICtrl.SetBuffNameInfo(stringInDefaultStringTable);
                LBTacticalEquipGroupBase tacticalEquipGroup = this.m_targetShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
                string descStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(bufInfo.GetDescStrKey());
                buffInfoUICtrl.SetBuffDescInfo(CommonPropertyUtil.GetTacticalEquipDescDynamicPropertyStrForExtraParam(tacticalEquipGroup, descStr, bufInfo.GetDescParams(), this.m_target));
                buffInfoUICtrl.SetBuffIcon(bufInfo.GetBufType(), bufInfo.IsEnhance());
                buffInfoUICtrl.HideBuffTimeInfo();
                if (bufInfo.LifeType == 0)
                {
                    UnityUtil.SetGameObjectActive(buffInfoUICtrl.gameObject, bufInfo.GetFactor(this.m_target, false) != 0f);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(buffInfoUICtrl.gameObject, true);
                }
            }
        }

        /// <summary>
        /// Invokes subscribers with no arguments; with none attached, a click does nothing.
        /// </summary>
        private void OnBgButtonClick(UIControllerBase ctrl)
        {
            DelegateBridge hotfix_OnBgButtonClick = SolarSystemShipBuffDetailInfoUIController.__Hotfix_OnBgButtonClick;
            if (hotfix_OnBgButtonClick != null)
            {
                hotfix_OnBgButtonClick.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                if (this.m_eventOnBgButtonClick != null)
                {
                    this.m_eventOnBgButtonClick();
                }
            }
        }

        public event Action EventOnBgButtonClick
        {
            // Combines the handler with a snapshot of the field and retries CompareExchange until
            // no other thread changed the field between the read and the swap.
            add
            {
                DelegateBridge hotfix_add_EventOnBgButtonClick = SolarSystemShipBuffDetailInfoUIController.__Hotfix_add_EventOnBgButtonClick;
                if (hotfix_add_EventOnBgButtonClick != null)
                {
                    hotfix_add_EventOnBgButtonClick.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action eventOnBgButtonClick;
                    Action a = this.m_eventOnBgButtonClick;
                    do
                    {
                        eventOnBgButtonClick = a;
                        a = Interlocked.CompareExchange<Action>(ref this.m_eventOnBgButtonClick, (Action) Delegate.Combine(eventOnBgButtonClick, value), a);
                    }
                    while (a != eventOnBgButtonClick);
                }
            }
            // Uses the same retry loop with Delegate.Remove; removing a handler that was never
            // added leaves the invocation list unchanged.
            remove
            {
                DelegateBridge hotfix_remove_EventOnBgButtonClick = SolarSystemShipBuffDetailInfoUIController.__Hotfix_remove_EventOnBgButtonClick;
                if (hotfix_remove_EventOnBgButtonClick != null)
                {
                    hotfix_remove_EventOnBgButtonClick.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action eventOnBgButtonClick;
                    Action a = this.m_eventOnBgButtonClick;
                    do
                    {
                        eventOnBgButtonClick = a;
                        a = Interlocked.CompareExchange<Action>(ref this.m_eventOnBgButtonClick, (Action) Delegate.Remove(eventOnBgButtonClick, value), a);
                    }
                    while (a != eventOnBgButtonClick);
                }
            }
        }
    }
}
