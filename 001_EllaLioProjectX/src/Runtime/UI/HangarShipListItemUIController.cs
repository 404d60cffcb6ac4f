/*
 * Drives one scroll-list entry that shows either a player's hangar ship slot or a hired captain's
 * ship, by setting named states on CommonUIStateController components and assigning sprites taken
 * from a caller-supplied cache keyed by resource path. Click, need-fill and index calls are
 * forwarded to a ScrollItemBaseUIController fetched from the same GameObject in
 * OnBindFiledsCompleted, so binding must finish before Init or any of those calls.
 * SetModeByShipHangarInfo picks a Locked, Empty or ShipInfo mode, records it in m_currItemState
 * and fills the ship widgets. SetCaptainShipListItemInfo fills the same widgets from config looked
 * up by the NPC captain ship id and maps an integer ship state to a sub-state.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipListItemUIController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// The three hangar display modes; GetShipHangarState picks one, and a locked slot wins
        /// over a present ship.
        /// </summary>
        public enum HangarShipListItemState {
            ShipInfo,
            Empty,
            Locked
        }
        /// <summary>
        /// Written only by SetModeByShipHangarInfo; the captain-ship and team paths leave it
        /// unchanged, so IsShipHangarSpaceEmpty reflects the last hangar fill.
        /// </summary>
        public HangarShipListItemState m_currItemState;

        /// <summary>
        /// State names passed to m_stateCtrl; they must match the states defined on that
        /// controller, so the Empty mode uses the state "Add".
        /// </summary>
        string UIState_Normal = "Normal";
        string UIState_Selected = "Select";
        string UIState_Empty = "Add";
        string UIState_Locked = "Locked";
        string UIState_Team = "Team";

        /// <summary>
        /// State names for CaptainShipItemStateCtrl, chosen in SetCaptainShipState or set by
        /// SetCaptainShipTypeNotFix and SetTeamMemberShipInfo.
        /// </summary>
        string CaptainShipUIState_Normal = "Normal";
        string CaptainShipUIState_Malfunction = "Malfunction";
        string CaptainShipUIState_Driving = "Driving";
        string CaptainShipUIState_UnActivate = "UnActivate";
        string CaptainShipUIState_MalfunctionAndDriving = "MalfunctionAndDriving";
        string CaptainShipUIState_CanActivate = "CanActivate";
        string CaptainShipUIState_CaptainLvNotEnough = "CaptainLvNotEnough";
        string CaptainShipUIState_ShipTypeNotFix = "ShipTypeNotFix";

        /// <summary>
        /// Not auto-bound: OnBindFiledsCompleted fetches it, and every scroll event and index
        /// method dereferences it.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./UnlockCondition/UnLock/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text NextUnLockLevel;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipName;

        [AutoBind("./ShipIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipIcon;

        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipBGImage;

        [AutoBind("./SlotTypeBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SlotTypeBGImage;

        [AutoBind("./SlotTypeBGImage/SlotTypeImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image SlotTypeImage;

        [AutoBind("./RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipRankImage;

        /// <summary>
        /// Its state names are the SubRankType enum member names, set through ToString in both
        /// SetShipIcon overloads.
        /// </summary>
        [AutoBind("./SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipSubRankStateCtrl;

        /// <summary>
        /// Hidden on the hangar path and shown on the captain-ship path.
        /// </summary>
        [AutoBind("./ShipManageGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CaptainShipItemStateCtrl;
        [AutoBind("./ShipManageGroup/Condition/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text UnlockNeededLvText;

        [AutoBind("./CantStrikeInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CantStrikeInfoRoot;

        [AutoBind("./DamageShipGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipDestoryedGroup;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ButtonItem;

        [AutoBind("./BetterGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RecommendUIStateCtr;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            // AutoInitLocalizedString is set before the base call, so it is already true whenever
            // the base handler runs.
            base.OnBindFiledsCompleted();
            // GetComponent returns null when the GameObject has no ScrollItemBaseUIController, in
            // which case every scroll method below throws.
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
        }

        public void Init(bool careButtonClick = true)
        {
            // Passing this makes the scroll controller hold this controller as its item;
            // careButtonClick is forwarded unchanged.
            m_scrollCtrl.Init(this, careButtonClick);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            // Subscribes to the scroll controller's event; UnregisterItemClickEvent removes it
            // only when given the same delegate instance.
            m_scrollCtrl.EventOnUIItemClick += action;
        }
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Same subscription rule as the click event: unsubscribing needs the same delegate
            // instance.
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // The index lives on the scroll controller, so GetItemIndex and SetItemIndex read and
            // write that one value.
            return m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            m_scrollCtrl.ItemIndex = itemIndex;
        }


        public void SetModeByShipHangarInfo(ILBStaticPlayerShip shipHangarInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int nextUnLockLevel, bool isLoced = false,bool showDestoryState=true)
        {
            // The captain-ship path hides SlotTypeBGImage and shows CaptainShipItemStateCtrl, so
            // both are reset here whenever the item is refilled as a hangar slot.
            SlotTypeBGImage.SetActive(true);
            CaptainShipItemStateCtrl.gameObject.SetActive(false);
            // isLoced overrides a present ship: a locked slot holding a ship shows the Locked
            // state with nextUnLockLevel, and no ship info is drawn.
            m_currItemState = GetShipHangarState(shipHangarInfo, isLoced);

            switch (m_currItemState)
            {
                case HangarShipListItemState.ShipInfo:
                    ShowShipInfoMode();
                    SetShipListItemInfo(shipHangarInfo, dynamicResCacheDict);
                    break;
                case HangarShipListItemState.Empty:
                    // Only the Empty mode clears the recommend flag; ShipInfo and Locked keep
                    // whatever flag was last set.
                    SetRecommendFlag(false);
                    ShowShipEmptyMode();
                    break;
                case HangarShipListItemState.Locked:
                    ShowShipLocedMode(nextUnLockLevel);
                    break;
                default:
                    break;
            }

            #region 设置子船状态 
			// The null check comes before GetLBStaticBasicCtx, so short-circuiting keeps an empty
			// slot from dereferencing null; a Locked slot holding a destroyed ship still shows the
			// group.
			EnableShipDestoryedGroup(showDestoryState&&shipHangarInfo != null &&  shipHangarInfo.GetLBStaticBasicCtx().GetShipDestroyState() !=  ShipDestroyState.None );
            #endregion
        }

        /// <summary>
        /// Changes only the visual state and leaves m_currItemState alone; a null ship falls back
        /// to the "Add" state.
        /// </summary>
        public void SetShipToNormalMode(ILBStaticPlayerShip shipHangarInfo)
        {
            if (shipHangarInfo != null)
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Normal, false, true);

            }
            else
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Empty, false, true);
            }
        }

        /// <summary>
        /// Same rule as SetShipToNormalMode: a null ship shows "Add" instead of "Select".
        /// </summary>
        public void SetShipToSelectMode(ILBStaticPlayerShip shipHangarInfo)
        {
            if (shipHangarInfo != null)
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Selected, false, true);
            }
            else
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Empty, false, true);
            }
        }

        public bool IsShipHangarSpaceEmpty()
        {
            return m_currItemState == HangarShipListItemState.Empty;
        }

        public void EnableCantStrikeInfo(bool enable) {

            CantStrikeInfoRoot.SetActive(enable);
        }

        public void EnableShipDestoryedGroup(bool enable){

            ShipDestoryedGroup.SetActive(enable);
        }


        /// <summary>
        /// Checks run in the order Locked, then ShipInfo; the initial Empty is the result only when
        /// the slot is unlocked and the ship is null.
        /// </summary>
        private HangarShipListItemState GetShipHangarState(ILBStaticPlayerShip shipHangarInfo, bool isLoced)
        {
            var ret = HangarShipListItemState.Empty;
            if (isLoced)
            {
                ret = HangarShipListItemState.Locked;
            }
            else if (shipHangarInfo != null)
            {
                ret = HangarShipListItemState.ShipInfo;
            }
            else
            {
                ret = HangarShipListItemState.Empty;
            }
            return ret;
        }

        private void ShowShipLocedMode(int nextUnLockLevel)
        {
            m_stateCtrl.SetToUIStateExtra(UIState_Locked, false, true);
            // The string-table text is a format string whose {0} receives nextUnLockLevel, for
            // example 20.
            var strKey = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipHangarNextUnLockLevel);
            strKey = string.Format(strKey, nextUnLockLevel);
            NextUnLockLevel.text = strKey;
        }

        private void SetShipListItemInfo(ILBStaticPlayerShip shipHangarInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Each setter writes different widgets, so their order does not affect the result.
            SetShipName(shipHangarInfo);
            SetShipIcon(dynamicResCacheDict, shipHangarInfo);
            SetShipBGImage(shipHangarInfo, dynamicResCacheDict);

        }

        private void SetShipName(ILBStaticPlayerShip shipHangarInfo)
        {
            // This hard cast throws InvalidCastException for any ILBStaticPlayerShip that is not
            // an LBStaticPlayerShipClient, while the as-cast in SetShipIcon yields null and fails
            // on the next call instead.
            LogicBlockShipCompStaticBasicCtxClient basicCtx =  
                ((LBStaticPlayerShipClient)shipHangarInfo)
                .GetLBStaticBasicCtx();
            ShipName.text = ShipUIHelper.GetShipName(basicCtx);
        }

        private void SetShipIcon(Dictionary<string, UnityEngine.Object> dynamicResCacheDict, ILBStaticPlayerShip shipHangarInfo)
        {
            LogicBlockShipCompStaticResource shipRes = (shipHangarInfo as LBStaticPlayerShipClient).GetLBResouce();
            string largeShipIconName = shipRes.GetShipLargeIconArtResourcePath();
            // Every sprite is looked up by resource path in dynamicResCacheDict, so the caller
            // must have loaded these paths into it beforehand.
            ShipIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, largeShipIconName);

            // 设置ShipType和SubRank相关
            ShipType shipType = shipHangarInfo.GetShipConfInfo().Type;
            string shipTypeIcon = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(shipType);
            SlotTypeImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, shipTypeIcon);

            ConfigDataSpaceShipInfo spaceShipConf = shipHangarInfo.GetShipConfInfo();
            string shipRankIcon = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(spaceShipConf.Rank);
            ShipRankImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, shipRankIcon);
            // SubRankType_None hides the sub-rank widget; any other value selects the state with
            // the same name as the enum member.
            if (spaceShipConf.SubRank != SubRankType.SubRankType_None)
            {
                ShipSubRankStateCtrl.gameObject.SetActive(true);
                ShipSubRankStateCtrl.SetToUIStateExtra(spaceShipConf.SubRank.ToString());
            }
            else
            {
                ShipSubRankStateCtrl.gameObject.SetActive(false);
            }

        }

        private void SetShipBGImage(ILBStaticPlayerShip shipHangarInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // The background sprite is chosen by the ship config's grand faction.
            ConfigData.GrandFaction grandFaction = shipHangarInfo.GetShipConfInfo().GrandFaction;
            string grandFactionIcon = StoreItemUIHelper.GetShipBGIconPathByFaction(grandFaction);
            ShipBGImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, grandFactionIcon);
        }

        #region Captain ShipMng
        /// <summary>
        /// Fills the same widgets as the hangar path but from captain data, then sets Select or
        /// Normal; it does not touch m_currItemState, the destroyed group or the recommend flag.
        /// </summary>
        public void SetCaptainShipListItemInfo(
              LBStaticHiredCaptain.ShipInfo captainShipInfo
            , Dictionary<string, UnityEngine.Object> dynamicResCacheDict
            , int shipState
            , bool isSelected = false
            )
        {
            // The slot type image is still assigned in SetShipIcon, but its parent is hidden here,
            // so it is not visible.
            SlotTypeBGImage.SetActive(false);
            CaptainShipItemStateCtrl.gameObject.SetActive(true);
            SetShipName(captainShipInfo);
            SetShipIcon(captainShipInfo, dynamicResCacheDict);
            SetShipBGImage(captainShipInfo, dynamicResCacheDict);
            SetCaptainShipState(captainShipInfo, shipState);
            if (isSelected)
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Selected, false, true);
            }
            else
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Normal, false, true);
            }
        }

        private void SetShipName(LBStaticHiredCaptain.ShipInfo captainShipInfo)
        {
            // The as-cast yields null when m_ship is not the client type, and that null is passed
            // to ShipUIHelper.GetShipName.
            LogicBlockShipCompStaticBasicCtxClient basicCtx = captainShipInfo.m_ship.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;
            ShipName.text = ShipUIHelper.GetShipName(basicCtx);
        }

        private void SetShipIcon(LBStaticHiredCaptain.ShipInfo captainShipInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            var ship = captainShipInfo.m_ship as LBStaticHiredCaptainShipClient;
            LogicBlockShipCompStaticResource shipRes = ship.GetLBResouce();
            string largeShipIconName = shipRes.GetShipLargeIconArtResourcePath();
            ShipIcon.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, largeShipIconName);

            // 设置ShipType和SubRank相关
            ConfigDataSpaceShipInfo spaceShipInfoConf = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(captainShipInfo.m_npcCaptainShipId); ;
            ShipType shipType = spaceShipInfoConf.Type;
            string shipTypeIcon = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(shipType);
            SlotTypeImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, shipTypeIcon);

            string shipRankIcon = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(spaceShipInfoConf.Rank);
            ShipRankImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, shipRankIcon);
            if (spaceShipInfoConf.SubRank != SubRankType.SubRankType_None)
            {
                ShipSubRankStateCtrl.gameObject.SetActive(true);
                ShipSubRankStateCtrl.SetToUIStateExtra(spaceShipInfoConf.SubRank.ToString());
            }
            else
            {
                ShipSubRankStateCtrl.gameObject.SetActive(false);
            }
        }

        private void SetShipBGImage(LBStaticHiredCaptain.ShipInfo captainShipInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            var spaceShipInfoConf = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(captainShipInfo.m_npcCaptainShipId);
            string grandFactionIcon = StoreItemUIHelper.GetShipBGIconPathByFaction(spaceShipInfoConf.GrandFaction);
            ShipBGImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, grandFactionIcon);
        }

        /// <summary>
        /// Zero means Normal; otherwise Driving is checked first, so a driving ship shows Driving
        /// or MalfunctionAndDriving and any Locked state is ignored. Example: Locked together with
        /// ReadyForActivate and CaptainLvNotEnough gives CanActivate, because ReadyForActivate is
        /// tested before the level check; Locked alone gives UnActivate.
        /// </summary>
        private void SetCaptainShipState(LBStaticHiredCaptain.ShipInfo captainShipInfo,int shipState)
        {
            // 设置State
            if (shipState == 0)
            {
                CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_Normal);
            }
            else
            {
                if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Driving))
                {
                    if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Malfunction))
                    {
                        CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_MalfunctionAndDriving);
                    }
                    else
                    {
                        CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_Driving);
                    }
                }
                else
                {
                    if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Locked))
                    {
                        if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.ReadyForActivate))
                        {
                            CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_CanActivate);
                        }
                        else if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.CaptainLvNotEnough))
                        {
                            CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_CaptainLvNotEnough);
                            var strKey = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainShipManage_CaptainLvNotEnoughToActivate);
                            // The required level comes from the NPC captain ship config's
                            // AvailableLevel, and this text is written only in this branch.
                            UnlockNeededLvText.text = string.Format(strKey, captainShipInfo.m_npcCaptainShipConf.AvailableLevel);

                        }
                        else
                        {
                            CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_UnActivate);
                        }
                    }
                    else
                    {
                        if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Malfunction))
                        {
                            CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_Malfunction);
                        }
                        else
                        {
                            CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_Normal);
                        }
                    }
                }
            }
        }

        public void SetCaptainShipTypeNotFix()
        {
            // This overrides the state set by SetCaptainShipListItemInfo, so it has to be called
            // after that method, which would otherwise reset it.
            CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_ShipTypeNotFix);
        }

        public void SetShipToSelectMode(LBStaticHiredCaptain.ShipInfo shipHangarInfo,bool selected)
        {
            // Chooses Select or Normal from selected alone.
            m_stateCtrl.SetToUIStateExtra(selected?UIState_Selected:UIState_Normal, false, true);
        }

        /// <summary>
        /// Team mode: the caller supplies the icon, type and background sprites directly, and only
        /// the rank sprite is looked up in resDict. The active state of SlotTypeBGImage and of the
        /// captain state controller's GameObject is not changed, so both stay as last set.
        /// </summary>
        public void SetTeamMemberShipInfo(Sprite shipIcon,
            Sprite shipTypeIcon,
            Sprite shipBGImage,
            RankType rank,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_stateCtrl.SetToUIStateExtra(this.UIState_Team, false, false);
            CaptainShipItemStateCtrl.SetToUIStateExtra(CaptainShipUIState_Normal, false, false);
            this.ShipIcon.sprite = shipIcon;
            this.SlotTypeImage.sprite = shipTypeIcon;
            this.ShipBGImage.sprite = shipBGImage;
            var shipRankIcon = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(rank);
            ShipRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, shipRankIcon);
        }
        #endregion

        public void SetRecommendFlag(bool val) 
        {
            // The recommend controller has only the states "Show" and "Close".
            RecommendUIStateCtr.SetToUIStateExtra(val ? "Show" : "Close", false, true);
        }

        #region UI State Handler
        /// <summary>
        /// ShowShipEmptyMode and ShowShipInfoMode give the same states as SetShipToNormalMode with
        /// a null or non-null ship.
        /// </summary>
        private void ShowShipEmptyMode()
        {
            m_stateCtrl.SetToUIStateExtra(UIState_Empty, false, true);
        }

        private void ShowShipInfoMode()
        {
            m_stateCtrl.SetToUIStateExtra(UIState_Normal, false, true);
        }

        #endregion
    }
}
