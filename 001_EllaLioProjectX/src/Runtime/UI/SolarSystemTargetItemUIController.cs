/*
 * Drives one row of a scrollable target list in the solar system view. The row shows a name,
 * distance, type icon, notice state and crime state, and for ships it adds armor and shield bars
 * and a HUD icon group. A caller passes a TargetItemUIInfo to InitTargetInfoToUI, which sets the
 * type icon sprite and sub-rank and then calls UpdateTargetInfoToUI; that method can also be
 * called on its own, and it picks either the ship path or the building and drop box path. The row
 * keeps the info object as CurrentItemUIInfo and writes the next distance update time and the last
 * notice state back into it. Taps and 3D touches come from the ScrollItemBaseUIController on the
 * same GameObject and are raised again as this row's own events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Implements IClickableScrollItem so a scroll list can register click and fill handlers and
    /// read or set the index; each of these calls goes to ScrollCtrl or is raised from it.
    /// </summary>
    public class SolarSystemTargetItemUIController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// Set from the same GameObject in OnBindFiledsCompleted. GetItemIndex, SetItemIndex and
        /// the need-fill registration all go through it, so it must be set before any of them is
        /// called.
        /// </summary>
        public ScrollItemBaseUIController ScrollCtrl;
        /// <summary>
        /// Shared with the caller: SetTargetDistance and SetTargetNoticeType write back into this
        /// object, and InitTargetInfoToUI compares against it to decide whether to hide the notice
        /// effects.
        /// </summary>
        public SolarSystemUITask.TargetItemUIInfo CurrentItemUIInfo;

        [AutoBind("./AttackedStateImageEffect")]
        public GameObject AttackedStateImageEffect;

        /// <summary>
        /// Each tween array stays null until the matching property below first reads it from its
        /// effect root; after that the array is reused.
        /// </summary>
        private UnityEngine.UI.TweenMain[] m_targetNoticeTalkTargetEffectList;
        private UnityEngine.UI.TweenMain[] m_targetNoticeInvestigateEffectList;
        private UnityEngine.UI.TweenMain[] m_targetNoticeFriendlyTargetEffectList;
        private UnityEngine.UI.TweenMain[] m_targetNoticeEnemyTargetEffectList;

        /// <summary>
        /// Bound to the same ./TargetNameText object as TargetNameText. The ship path sets it to
        /// Attack or Normal from IsFightingToSelfShip.
        /// </summary>
        [AutoBind("./TargetNameText")]
        public CommonUIStateController AttackStateCtrl;

        [AutoBind("./TargetSpecialIconRoot/TargetNoticeRoot")]
        public CommonUIStateController TargetNoticeCtrl;

        [AutoBind("./TargetSpecialIconRoot/TargetPVPRoot")]
        public CommonUIStateController TargetPVPCtrl;

        [AutoBind("./TargetTypeIconImg")]
        public Image TargetTypeIconImg;

        /// <summary>
        /// Same object as TargetTypeIconImg. Its state names are SubRankType member names, and
        /// SetShipMode hides this object while a ship is shown.
        /// </summary>
        [AutoBind("./TargetTypeIconImg")]
        public CommonUIStateController TargetTypeIconCtrl;

        [AutoBind("./ProgressBarImage")]
        public GameObject ProgressBarObj;

        [AutoBind("./ProgressBarImage/ArmorProgressBar")]
        public Image ArmorProgressBarImg;

        [AutoBind("./ProgressBarImage/ShieldProgressBar")]
        public Image ShieldProgressBarImg;

        [AutoBind("./ShipConfNameText")]
        public Text ShipConfNameText;

        [AutoBind("./DistanceText")]
        public FrequentChangeText DistanceNumberText;

        [AutoBind("./TargetNameText")]
        public Text TargetNameText;

        [AutoBind("./SelectAndUnselect")]
        public CommonUIStateController TargetItemSelectedStateCtrl;
        
        [AutoBind("./TargetSpecialIconRoot/TargetSpecialIcons/TalkTarget/EffectGroup")]
        public GameObject m_targetNoticeTalkTargetEffectRoot;

        [AutoBind("./TargetSpecialIconRoot/TargetSpecialIcons/InvestigateTarget/EffectGroup")]
        public GameObject m_targetNoticeInvestigateEffectRoot;

        [AutoBind("./TargetSpecialIconRoot/TargetSpecialIcons/FriendlyTarget/EffectGroup")]
        public GameObject m_targetNoticeFriendlyTargetEffectRoot;

        [AutoBind("./TargetSpecialIconRoot/TargetSpecialIcons/EnemyTarget/EffectGroup")]
        public GameObject m_targetNoticeEnemyTargetEffectRoot;

        [AutoBind("./TargetGroup")]
        public CommonUIStateController m_targetGroupStateCtrl;

        [AutoBind("./TargetGroup/TargetImage")]
        public CommonUIStateController m_targetImageStateCtrl;

        [AutoBind("./TargetGroup/TargetImage")]
        public Image m_targetImage;

        /// <summary>
        /// This sign image and the two below get HudColorState from SetHudIcon, but only while they
        /// are active.
        /// </summary>
        [AutoBind("./TargetGroup/TeamImage-")]
        public CommonUIStateController m_teamImageSubtractionSignCtrl;

        [AutoBind("./TargetGroup/ShipImage=")]
        public CommonUIStateController m_teamImageequalSignCtrl;

        [AutoBind("./TargetGroup/CaptainImage+")]
        public CommonUIStateController m_teamImageAddSignCtrl;

        //--------------------event-------------------------

        protected event Action<UIControllerBase> EventOnItemClick; 
        public event Action<SolarSystemTargetItemUIController> EventOnItemThreeDTouch;

        //-------------------------------------------------

        private void OnEnable()
        {
            // The component is optional; when it is present, every enable puts the row back into
            // the PanelOpen state.
            var commonUIStateController = base.gameObject.GetComponent<CommonUIStateController>();
            if (commonUIStateController != null)
            {
                commonUIStateController.SetToUIStateExtra("PanelOpen", false, false, null);
            }
        }

        private void OnDisable()
        {
            // Hides all four notice effect roots when the row is disabled, so a row that is
            // enabled again does not keep showing an old effect. PlayTargetNoticeEffect turns on
            // the one it needs.
            m_targetNoticeEnemyTargetEffectRoot.SetActive(false);
            m_targetNoticeFriendlyTargetEffectRoot.SetActive(false);
            m_targetNoticeInvestigateEffectRoot.SetActive(false);
            m_targetNoticeTalkTargetEffectRoot.SetActive(false);
        }

        protected override void OnBindFiledsCompleted()
        {
            // Hooks the scroll item's tap to this row's click event. Init below removes any
            // existing subscription before adding its own, so OnItemClick fires once per tap.
            base.OnBindFiledsCompleted();
            this.ScrollCtrl = base.gameObject.GetComponent<ScrollItemBaseUIController>();
            this.ScrollCtrl.Init(this,true);
            this.ScrollCtrl.EventOnUIItemClick += this.OnItemClick;
        }

        public override void Clear()
        {
            Debug.Log("SolarSystemTargetItemUIController Clear");
            // Drops every subscriber of both events. The handlers this row added to ScrollCtrl
            // stay attached, so taps still reach OnItemClick but go nowhere until listeners
            // register again.
            EventOnItemClick = null;
            EventOnItemThreeDTouch = null;
        }
        
        public void Init()
        {
            // 3D touch is subscribed only here, so EventOnItemThreeDTouch cannot fire until Init
            // has run. The -= before each += keeps at most one copy of each handler even when Init
            // runs more than once.
            this.ScrollCtrl.Init(this, true);
            this.ScrollCtrl.EventOnUIItemClick -= this.OnItemClick;
            this.ScrollCtrl.EventOnUIItemClick += this.OnItemClick;
            ScrollCtrl.EventOnUIItem3DTouch -= this.OnItemThreeDTouch;
            ScrollCtrl.EventOnUIItem3DTouch += this.OnItemThreeDTouch;
        }

        public void InitTargetInfoToUI(SolarSystemUITask.TargetItemUIInfo itemInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Notice effects are hidden only when a different info object arrives, so repeated
            // calls with the same object leave a playing effect alone.
            if (this.CurrentItemUIInfo != itemInfo)
            {
                m_targetNoticeEnemyTargetEffectRoot.SetActive(false);
                m_targetNoticeFriendlyTargetEffectRoot.SetActive(false);
                m_targetNoticeInvestigateEffectRoot.SetActive(false);
                m_targetNoticeTalkTargetEffectRoot.SetActive(false);
                this.CurrentItemUIInfo = itemInfo;
            }

            // The sprite changes only when the icon key is non-null and found in the cache.
            // Otherwise both images keep their current sprite, which on a reused row is the
            // previous target's icon.
            string typeIconRes = this.CurrentItemUIInfo.GetUITypeIconForItemType();
            if (typeIconRes != null
                && dynamicResCacheDict.TryGetValue(typeIconRes, out UnityEngine.Object res))
            {
                this.TargetTypeIconImg.sprite = res as UnityEngine.Sprite;
                m_targetImage.sprite = res as UnityEngine.Sprite;
            }

            var subRankType = this.CurrentItemUIInfo.GetDropBoxSubRankInfo();
            // A drop box with no sub-rank falls back to S1, so the icon controller always gets a
            // named state. For example, SubRankType_None is shown as state SubRankType_S1.
            if (subRankType != SubRankType.SubRankType_None)
            {
                this.SetTargetIconSubRank(subRankType);
            }
            else
            {
                this.SetTargetIconSubRank(SubRankType.SubRankType_S1);
            }

            // Passes the argument rather than CurrentItemUIInfo; after the block above, the two
            // refer to the same object.
            this.UpdateTargetInfoToUI(itemInfo);
        }

        public void UpdateTargetInfoToUI(SolarSystemUITask.TargetItemUIInfo targetItemInfo)
        {
            // A null info clears the stored reference without touching any widget, so the row
            // keeps its last shown values.
            if (targetItemInfo != null)
            {
                this.CurrentItemUIInfo = targetItemInfo;
                if (this.CurrentItemUIInfo.TargetTypeIsShip)
                {
                    this.UpdateTargetInfoForShip();
                }
                else
                {
                    this.UpdateTargetInfoForBuildingAndDropBox();
                }
            }
            else
            {
                this.CurrentItemUIInfo = null;
            }
        }

        private string DisplayName(SolarSystemUITask.TargetItemUIInfo info)
        {
            // Builds the shown name from the target name and its guild code name through the
            // shared player-name helper.
            return CharacterUIHelper.GetPlayerFullName(info.TargetName, info.GetTargetGuildCodeName());
        }

        private void UpdateTargetInfoForShip()
        {
            // Each activity check avoids a SetActive call when the state already matches. The
            // building path hides these same two objects, so a row that switches from a building
            // to a ship needs them turned back on.
            if (!this.ProgressBarObj.activeSelf)
            {
                this.ProgressBarObj.SetActive(true);
            }

            if (!this.ShipConfNameText.gameObject.activeSelf)
            {
                this.ShipConfNameText.gameObject.SetActive(true);
            }

            this.SetTargetName(DisplayName(this.CurrentItemUIInfo));
            this.SetShipConfigName(this.CurrentItemUIInfo.TargetShipConfigName);
            this.SetTargeArmor(this.CurrentItemUIInfo.GetCurrentArmor(), this.CurrentItemUIInfo.GetMaxArmor());
            this.SetTargetShield(this.CurrentItemUIInfo.GetCurrentShield(), this.CurrentItemUIInfo.GetMaxShield());
            this.SetTargetDistance(this.CurrentItemUIInfo.Distance);
            this.SetTargetNoticeType(SolarSystemUIHelper.GetTargetNoticeStateName(this.CurrentItemUIInfo.ShipInfo));
            this.SetTargetCrimeState(SolarSystemUIHelper.GetCrimeStateName(this.CurrentItemUIInfo.ShipInfo));
            // Selection and attack states are applied again on every update, so they follow
            // IsSelected and IsFightingToSelfShip as those change.
            this.UpdateUISelectedState(this.CurrentItemUIInfo.IsSelected ? "Select" : "Unselect");
            this.AttackStateCtrl.SetToUIStateExtra(this.CurrentItemUIInfo.IsFightingToSelfShip ? "Attack" : "Normal"
                                                 , false, false, null);
            // The locked effect mirrors IsLocked and is switched only when the two differ.
            if (AttackedStateImageEffect.gameObject.activeSelf != this.CurrentItemUIInfo.IsLocked)
            {
                AttackedStateImageEffect.gameObject.SetActive(this.CurrentItemUIInfo.IsLocked);
            }

            string HudSubscriptState;
            string HudColorState;
            // The helper turns ship info, object type, view state and the team, hired-captain and
            // guild relations into two state names: one for the subscript group and one for the
            // colour of its images.
            SolarSystemUIHelper.GetHudTargetIconUIState(this.CurrentItemUIInfo.ShipInfo,
                this.CurrentItemUIInfo.SpaceObjType, 
                this.CurrentItemUIInfo.ViewState,
                this.CurrentItemUIInfo.IsSameTeamToSelfShip,
                SolarSystemUIHelper.IsMyHiredCaptain(this.CurrentItemUIInfo.ShipInfo),
                this.CurrentItemUIInfo.IsSameGuildToSelfShip,
                out HudSubscriptState, out HudColorState);

            // SetHudIcon also switches the row into ship mode, which hides the sub-rank type icon
            // and shows the HUD group.
            this.SetHudIcon(true, HudSubscriptState, HudColorState);
        }

        private void UpdateTargetInfoForBuildingAndDropBox()
        {
            if (this.ProgressBarObj.activeSelf)
            {
                this.ProgressBarObj.SetActive(false);
            }

            if (this.ShipConfNameText.gameObject.activeSelf)
            {
                this.ShipConfNameText.gameObject.SetActive(false);
            }

            // Buildings and drop boxes always show the Normal attack state and no locked effect,
            // whatever the info flags say.
            this.AttackStateCtrl.SetToUIStateExtra("Normal", false, false, null);
            if (AttackedStateImageEffect.gameObject.activeSelf)
            {
                AttackedStateImageEffect.gameObject.SetActive(false);
            }

            this.SetTargetName(DisplayName(this.CurrentItemUIInfo));
            this.SetTargetDistance(this.CurrentItemUIInfo.Distance);
            this.SetTargetNoticeType(SolarSystemUIHelper.GetTargetNoticeStateName(this.CurrentItemUIInfo.ShipInfo));
            this.SetTargetCrimeState(SolarSystemUIHelper.GetCrimeStateName(this.CurrentItemUIInfo.ShipInfo));
            this.UpdateUISelectedState(this.CurrentItemUIInfo.IsSelected ? "Select" : "Unselect");
            // Turning ship mode off shows the type icon and hides the HUD group, the reverse of
            // what the ship path does.
            this.SetShipMode(false);
        }

        private void UpdateUISelectedState(string stateNmae)
        {
            this.TargetItemSelectedStateCtrl.SetToUIStateExtra(stateNmae, false, false, null);
        }

        private void SetTargetName(string name)
        {
            this.TargetNameText.text = name;
        }

        public void SetShipConfigName(string name)
        {
            this.ShipConfNameText.text = name;
        }

        private void SetTargetIconSubRank(SubRankType subRank)
        {
            // Enum.GetName turns the value into its member name, so the controller needs a state
            // named exactly like each SubRankType member that reaches here.
            this.TargetTypeIconCtrl.SetToUIStateExtra(
                Enum.GetName(typeof(SubRankType), subRank),
                false, false, null);
        }

        private void SetTargeArmor(float currentArmor, float maxArmor)
        {
            // The fill is the plain ratio of current to max; for example, 300 armor out of 600
            // gives a fill of 0.5.
            float armorPorgress = currentArmor / maxArmor;
            this.ArmorProgressBarImg.fillAmount = armorPorgress;
        }

        private void SetTargetShield(float currentShield, float maxShield)
        {
            // Same ratio as armor; for example, 250 shield out of 1000 gives a fill of 0.25.
            float shieldPorgress = currentShield / maxShield;
            ShieldProgressBarImg.fillAmount = shieldPorgress;
        }

        private void SetTargetDistance(double distance)
        {
            // The text is rewritten only once the timer reaches NextUpdateDistanceTime. Setting
            // that time to DateTime.MaxValue then blocks further writes until other code stores an
            // earlier time, so a change in Distance alone does not refresh the number.
            if (Timer.m_currTime >= this.CurrentItemUIInfo.NextUpdateDistanceTime)
            {
                CommonUIUtil.SetDistanceValueToFcText(DistanceNumberText, distance);
                CurrentItemUIInfo.NextUpdateDistanceTime = DateTime.MaxValue;
            }
        }

        public void SetTargetNoticeType(string targetNoticeState)
        {
            // Records the state on the info before playing. Every call restarts the matching
            // effect's tweens, even when the state has not changed.
            CurrentItemUIInfo.LastTargetNoticeSettingToUI = targetNoticeState;
            PlayTargetNoticeEffect(targetNoticeState);
            this.TargetNoticeCtrl.SetToUIStateExtra(targetNoticeState, false, false, null);
        }

        void PlayTargetNoticeEffect(string targetNoticeState)
        {
            GameObject effectRoot = null;
            UnityEngine.UI.TweenMain[] noticeEffectList = null;
            // Any state name other than these four selects no root, so no effect plays; the caller
            // still sets the controller state afterwards.
            switch (targetNoticeState)
            {
                case "EnemyNormal":
                    effectRoot = m_targetNoticeEnemyTargetEffectRoot;
                    noticeEffectList = TargetNoticeEnemyTargetEffectList;
                    break;
                case "FriendlyNormal":
                    effectRoot = m_targetNoticeFriendlyTargetEffectRoot;
                    noticeEffectList = TargetNoticeFriendlyTargetEffectList;
                    break;
                case "InvestigateTarget":
                    effectRoot = m_targetNoticeInvestigateEffectRoot;
                    noticeEffectList = TargetNoticeInvestigateEffectList;
                    break;
                case "TalkTarget":
                    effectRoot = m_targetNoticeTalkTargetEffectRoot;
                    noticeEffectList = TargetNoticeTalkTargetEffectList;
                    break;
            }

            if (effectRoot != null)
            {
                // Other roots are not hidden here, so a root turned on for an earlier state stays
                // active until OnDisable runs or a new info object arrives.
                if (!effectRoot.activeSelf)
                {
                    effectRoot.SetActive(true);
                }  

                // Each tween is enabled and reset, so the effect plays again from its start.
                for (int i = 0; i < noticeEffectList.Length; i++)
                {
                    noticeEffectList[i].enabled = true;
                    noticeEffectList[i].ResetToBeginning();
                }
            }
        }

        private UnityEngine.UI.TweenMain[] TargetNoticeTalkTargetEffectList
        {
            get
            {
                if (this.m_targetNoticeTalkTargetEffectList == null)
                {
                    // The true argument includes inactive children, so tweens are found even while
                    // the root is still hidden on first use.
                    this.m_targetNoticeTalkTargetEffectList = this.m_targetNoticeTalkTargetEffectRoot.GetComponentsInChildren<UnityEngine.UI.TweenMain>(true);
                }

                return this.m_targetNoticeTalkTargetEffectList;
            }
        }

        private UnityEngine.UI.TweenMain[] TargetNoticeInvestigateEffectList
        {
            get
            {
                if (this.m_targetNoticeInvestigateEffectList == null)
                {
                    this.m_targetNoticeInvestigateEffectList = this.m_targetNoticeInvestigateEffectRoot.GetComponentsInChildren<UnityEngine.UI.TweenMain>(true);
                }

                return this.m_targetNoticeInvestigateEffectList;
            }
        }

        private UnityEngine.UI.TweenMain[] TargetNoticeFriendlyTargetEffectList
        {
            get
            {
                if (this.m_targetNoticeFriendlyTargetEffectList == null)
                {
                    this.m_targetNoticeFriendlyTargetEffectList = this.m_targetNoticeFriendlyTargetEffectRoot.GetComponentsInChildren<UnityEngine.UI.TweenMain>(true);
                }

                return this.m_targetNoticeFriendlyTargetEffectList;
            }
        }

        private UnityEngine.UI.TweenMain[] TargetNoticeEnemyTargetEffectList
        {
            get
            {
                if (this.m_targetNoticeEnemyTargetEffectList == null)
                {
                    this.m_targetNoticeEnemyTargetEffectList = this.m_targetNoticeEnemyTargetEffectRoot.GetComponentsInChildren<UnityEngine.UI.TweenMain>(true);
                }

                return this.m_targetNoticeEnemyTargetEffectList;
            }
        }


        public void SetTargetCrimeState(string stateName)
        {
            // A null or empty name maps to Normal, so the PVP controller is never given an empty
            // state.
            if (string.IsNullOrEmpty(stateName))
            {
                this.TargetPVPCtrl.SetToUIStateExtra("Normal");
            }
            else
            {
                this.TargetPVPCtrl.SetToUIStateExtra(stateName);
            }
        }

        private void SetShipMode(bool isShipMode)
        {
            // The type icon and the HUD group are exclusive: one is shown exactly when the other
            // is hidden.
            UnityUtil.SetGameObjectActive(this.TargetTypeIconCtrl.gameObject, !isShipMode);
            UnityUtil.SetGameObjectActive(this.m_targetGroupStateCtrl.gameObject, isShipMode);

        }
        public void SetHudIcon(bool isVisible, string HudSubscriptState, string HudColorState)
        {
            this.SetShipMode(true);
            // Overrides the group visibility that SetShipMode just set. When isVisible is false,
            // the group stays hidden and no states are applied.
            UnityUtil.SetGameObjectActive(this.m_targetGroupStateCtrl.gameObject, isVisible);
            if (!isVisible)
            {
                return;
            }
            // The subscript state is applied before the activeSelf checks below, so only the
            // images still active afterwards get the colour state.
            this.m_targetGroupStateCtrl.SetToUIStateExtra(HudSubscriptState);
            if (this.m_targetImageStateCtrl.gameObject.activeSelf)
            {
                this.m_targetImageStateCtrl.SetToUIStateExtra(HudColorState);
            }
            if (this.m_teamImageSubtractionSignCtrl.gameObject.activeSelf)
            {
                this.m_teamImageSubtractionSignCtrl.SetToUIStateExtra(HudColorState);
            }
            if (this.m_teamImageequalSignCtrl.gameObject.activeSelf)
            {
                this.m_teamImageequalSignCtrl.SetToUIStateExtra(HudColorState);
            }
            if (this.m_teamImageAddSignCtrl.gameObject.activeSelf)
            {
                this.m_teamImageAddSignCtrl.SetToUIStateExtra(HudColorState);
            }
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            // Listeners receive whatever ctrl OnItemClick is given; for SetItemClick that is this
            // row.
            this.EventOnItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.EventOnItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Need-fill handlers go straight onto ScrollCtrl's event, so Clear does not remove
            // them.
            this.ScrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.ScrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return this.ScrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            this.ScrollCtrl.ItemIndex = itemIndex;
        }

        public void SetItemClick()
        {
            // Raises the click event as if the row were tapped, passing this row.
            this.OnItemClick(this);
        }  


        protected void OnItemClick(UIControllerBase ctrl)
        {
            // Nothing is raised when no listener is registered.
            if (EventOnItemClick != null)
            {
                EventOnItemClick(ctrl);
            }
        }

        protected void OnItemThreeDTouch(UIControllerBase ctrl)
        {
            Debug.Log("SolarSystemTargetItemUIController -- OnItemThreeDTouch");
            if (EventOnItemThreeDTouch != null)
            {
                // Always passes this row, whatever ctrl the scroll item supplied.
                EventOnItemThreeDTouch(this);
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The as cast gives null when the game manager's player context is not a
                // ProjectXPlayerContext.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

    }
}
