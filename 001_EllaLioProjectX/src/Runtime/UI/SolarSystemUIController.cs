/*
 * Drives the solar-system HUD and its parts. SolarSystemUIController creates the controllers on
 * its child panels once fields are bound, caches them, and switches them between play and view
 * modes using the player's function-open state. SolarSystemUIDamageCountController queues hit and
 * miss entries for one target and shows them one at a time every 0.1 seconds. Hits that come
 * within 2 seconds of the previous hit are added into one total, and an event fires once after 10
 * seconds without a pop. SolarSystemUIManipulationGuideUIController places a circle or rect
 * highlight over a given RectTransform.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    [RequireComponent(typeof(CanvasGroup))]
    public class SolarSystemUIController : UIControllerBase
    {
        [AutoBind("./UIManipulationGuidePanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UIManipulationGuidePanel;
        [AutoBind("./TargetListPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TargetListUIPanel;
        [AutoBind("./PlayerSelfInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SelfShipInfoUIPanel;
        [AutoBind("./CanvasVolatile/WeaponEquipUIPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject WeaponEquipUIPanelVolatile;
        [AutoBind("./WeaponEquipUIPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject WeaponEquipUIPanel;
        [AutoBind("./CurrentSelectedTargetPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CurrentSelectedTargetPanel;
        [AutoBind("./CanvasVolatile/InteractCountDownPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject InteractCountDownPanel;
        [AutoBind("./FunButtonsPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FunButtonsPanel;
        [AutoBind("./CanvasMask/ShipButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipButtonGroup;
        /// <summary>
        /// Bound to the same path as ShipButtonGroup: the GameObject and its
        /// CommonUIStateController are both taken from that one node.
        /// </summary>
        [AutoBind("./CanvasMask/ShipButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipButtonGroupStateCtrl;
        [AutoBind("./CanvasVolatile/PlayerSelfInfoPanel/ShieldProgressBarGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Button ShieldProgressBarGroup;
        [AutoBind("./CanvasVolatile/PlayerSelfInfoPanel/ArmorProgressBarGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Button ArmorProgressBarGroup;
        [AutoBind("./CanvasVolatile/PlayerSelfInfoPanel/EnergyProgressBarGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Button EnergyProgressBarGroup;
        [AutoBind("./CanvasVolatile/PlayerSelfInfoPanel/SpeedProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Button SpeedProgressBar;
        [AutoBind("./CanvasMask/BuffExplainGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TacticalEquipInfoPanel;
        /// <summary>
        /// Holds the last string passed to SetUIToPlayMode or SetUIToViewMode, and is empty until
        /// either is called.
        /// </summary>
        public string CurrentMode = string.Empty;
        public SolarSystemUIManipulationGuideUIController CurrentUIManipulationGuideUICtrl;
        public SolarSystemTargetListUIController CurrentSolarSystemTargetListUICtrl;
        public SolarSystemSelectedTargetUIController CurrentSolarSystemSelectedTargetUICtrl;
        public SolarSystemTargetInteractionUIController CurrentSolarSystemTargetInteractionUICtrl;
        public SolarSystemSelfShipUIController CurrentSolarSystemSelfShipUICtrl;
        public SolarSystemWeaponEquipUIController CurrentSolarSystemWeaponEquipUICtrl;
        public SolarSystemFunButtonsUIController CurrentSolarSystemFunButtonsUICtrl;
        public RescueSignalButtonUIControllerBase CurrentRescueSignalButtonUICtrl;
        public SolarSystemTacticalEquipInfoUIController CurrentSolarSystemTacticalEquipInfoUIController;
        public SolarSystemShipInfoUIController ShipButtonGroupCtrl;

        /// <summary>
        /// The controllers are created on every panel before any GetComponent lookup below, so the
        /// lookups run on panels that have already been set up. WeaponEquipUIPanelVolatile gets
        /// controllers created but no cached reference; the weapon controller is read from
        /// WeaponEquipUIPanel. AutoInitLocalizedString is set before the base call runs.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            PrefabControllerCreater.CreateAllControllers(UIManipulationGuidePanel);
            PrefabControllerCreater.CreateAllControllers(TargetListUIPanel);
            PrefabControllerCreater.CreateAllControllers(SelfShipInfoUIPanel);
            PrefabControllerCreater.CreateAllControllers(WeaponEquipUIPanelVolatile);
            PrefabControllerCreater.CreateAllControllers(WeaponEquipUIPanel);
            PrefabControllerCreater.CreateAllControllers(CurrentSelectedTargetPanel);
            PrefabControllerCreater.CreateAllControllers(FunButtonsPanel);
            PrefabControllerCreater.CreateAllControllers(InteractCountDownPanel);
            PrefabControllerCreater.CreateAllControllers(ShipButtonGroup);
            PrefabControllerCreater.CreateAllControllers(TacticalEquipInfoPanel);
            this.CurrentUIManipulationGuideUICtrl = UIManipulationGuidePanel.GetComponent<SolarSystemUIManipulationGuideUIController>();
            this.CurrentSolarSystemTargetListUICtrl = TargetListUIPanel.GetComponent<SolarSystemTargetListUIController>();
            this.CurrentSolarSystemSelfShipUICtrl = SelfShipInfoUIPanel.GetComponent<SolarSystemSelfShipUIController>();
            this.CurrentSolarSystemWeaponEquipUICtrl = WeaponEquipUIPanel.GetComponent<SolarSystemWeaponEquipUIController>();
            this.CurrentSolarSystemSelectedTargetUICtrl = CurrentSelectedTargetPanel.GetComponent<SolarSystemSelectedTargetUIController>();
            this.CurrentSolarSystemFunButtonsUICtrl = FunButtonsPanel.GetComponent<SolarSystemFunButtonsUIController>();
            // Passing true makes the search include inactive children, so the rescue button is
            // found even while it is hidden.
            this.CurrentRescueSignalButtonUICtrl = FunButtonsPanel.GetComponentInChildren<RescueSignalButtonUIControllerBase>(true);
            this.CurrentSolarSystemTargetInteractionUICtrl = InteractCountDownPanel.GetComponent<SolarSystemTargetInteractionUIController>();
            this.ShipButtonGroupCtrl = ShipButtonGroup.GetComponent<SolarSystemShipInfoUIController>();
            this.CurrentSolarSystemTacticalEquipInfoUIController = TacticalEquipInfoPanel.GetComponent<SolarSystemTacticalEquipInfoUIController>();
            GraphicSettingHelper.MarginAdjustHorizontal(base.transform as RectTransform);
        }

        /// <summary>
        /// Requires GameManager's PlayerContext to be a ProjectXPlayerContext, because the `as`
        /// cast gives null otherwise. Each panel is only switched on when its function is open. A
        /// closed function is not switched off here, so it keeps whatever state it had before, for
        /// example the hidden state left by SetUIToViewMode.
        /// </summary>
        public void SetUIToPlayMode(string mode)
        {
            this.CurrentMode = mode;
            var projectxplayerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var functionopenState = projectxplayerContext.GetLBFunctionOpenState();
            if (functionopenState.IsFunctionOpen(SystemFuncType.SystemFuncType_SolarSystemUITargetList))
            {
                this.CurrentUIManipulationGuideUICtrl.ShowOrHideTargetListUI(true);
                this.CurrentSolarSystemTargetListUICtrl.EnableTargetListUIPanel(true);
            }
            if (functionopenState.IsFunctionOpen(SystemFuncType.SystemFuncType_SolarSystemUISelfInfoPanel))
            {
                this.CurrentSolarSystemSelfShipUICtrl.EnableSelfShipInfoUIPanel(true);
            }
            if (functionopenState.IsFunctionOpen(SystemFuncType.SystemFuncType_SolarSystemUIFuncMenuPanel))
            {
                this.CurrentSolarSystemFunButtonsUICtrl.ShowOrHideFunButtonUI(true);
            }
            if (functionopenState.IsFunctionOpen(SystemFuncType.SystemFuncType_SolarSystemUIWeaponPanel))
            {
                this.CurrentSolarSystemWeaponEquipUICtrl.EnableWeaponEquipUIPanel(true);
            }
            // Unlike the other panels, the wing-ship button is set directly from the open state,
            // so it is hidden again when the function is closed.
            this.CurrentSolarSystemFunButtonsUICtrl.ShowOrHideWingShipButton(functionopenState.IsFunctionOpen(SystemFuncType.SystemFuncType_WingShip));
            if (functionopenState.IsFunctionOpen(SystemFuncType.SystemFuncType_SolarSystemUIChatPanel))
            {
                this.CurrentSolarSystemFunButtonsUICtrl.ChangeViewModeButtonState(true);
            }
            // The selected-target UI is shown whatever the function-open state is.
            this.CurrentSolarSystemSelectedTargetUICtrl.ShowOrHideSelectedUI(true);
        }

        /// <summary>
        /// Hides everything with no function-open check. The target-interaction, ship-button-group
        /// and tactical-equip controllers are not touched by either mode method.
        /// </summary>
        public void SetUIToViewMode(string mode)
        {
            this.CurrentMode = mode;
            this.CurrentUIManipulationGuideUICtrl.ShowOrHideTargetListUI(false);
            this.CurrentSolarSystemTargetListUICtrl.EnableTargetListUIPanel(false);
            this.CurrentSolarSystemSelectedTargetUICtrl.ShowOrHideSelectedUI(false);
            this.CurrentSolarSystemSelfShipUICtrl.EnableSelfShipInfoUIPanel(false);
            this.CurrentSolarSystemWeaponEquipUICtrl.EnableWeaponEquipUIPanel(false);
            this.CurrentSolarSystemFunButtonsUICtrl.ChangeViewModeButtonState(false);
            this.CurrentSolarSystemFunButtonsUICtrl.ShowOrHideFunButtonUI(false);
            this.CurrentSolarSystemFunButtonsUICtrl.ShowOrHideWingShipButton(false);
        }
    }

    /// <summary>
    /// Serializable lets Unity store it in inspector fields. The constructor does not check that
    /// minval is no greater than maxval.
    /// </summary>
    [Serializable]
    public class RangeParam
    {
        public float minVal;
        public float maxVal;

        public RangeParam(float minval, float maxval)
        {
            this.minVal = minval;
            this.maxVal = maxval;
        }
    }

    /// <summary>
    /// Shows the damage numbers for one target. Entries added through AddDamageCount are queued and
    /// shown from Update, and EventOnAvailableTimeEnd reports the target id once the counter has
    /// been idle long enough.
    /// </summary>
    public class SolarSystemUIDamageCountController : PrefabControllerBase
    {
        [AutoBind("./DamageMissingCountRoot", AutoBindAttribute.InitState.NotInit, false)]
        protected CommonUIStateController m_damageMissCountStateCtrl;

        [AutoBind("./DamageCountRoot", AutoBindAttribute.InitState.NotInit, false)]
        protected CommonUIStateController m_damageCountStateCtrl;

        [AutoBind("./DamageCountRoot/Text", AutoBindAttribute.InitState.NotInit, false)]
        protected Text m_damageCountText;

        public enum DamagetCountType
        {
            Normal,
            Crit,
            Miss,
        }

        public class DamageCountInfo
        {
            public string m_text;
            public DamagetCountType m_type;
        }

        /// <summary>
        /// FIFO queue: AddDamageCount appends at the tail and PopOneDamageInfo removes from the
        /// head.
        /// </summary>
        protected LinkedList<DamageCountInfo> m_damageCountInfoList = new LinkedList<DamageCountInfo>();
        /// <summary>
        /// Idle countdown in seconds. It starts at 10 and is set back to 10 on every pop.
        /// </summary>
        protected float m_currAvailableTimeout = m_availableTimeout;
        /// <summary>
        /// MinValue means no hit has been shown yet, so the first hit is added to the current text
        /// and does not replace it.
        /// </summary>
        protected DateTime m_lastDamageInfoClearTime = DateTime.MinValue;

        protected bool m_isPopDamageCount;
        /// <summary>
        /// Timer.m_currTime after which the next queued entry may be popped.
        /// </summary>
        protected DateTime m_popDamageCountOutTime;

        public uint m_targetObjId;
        /// <summary>
        /// When false, queued entries are still removed at the normal rate but nothing is shown.
        /// </summary>
        protected bool m_isVisible = true;
        protected const float m_popDamageTime = 0.1f;
        private const float m_availableTimeout = 10; // 如果伤害文本在10秒中没有变化的话，通知外界
        private const float m_damageInfoClearTimeout = 2;

        protected override void OnBindFiledsCompleted()
        {
            this.m_damageCountStateCtrl.gameObject.SetActive(false);
            this.m_damageMissCountStateCtrl.gameObject.SetActive(false);
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Example: three entries are added while idle. The first Update where Timer.m_currTime is
        /// past m_popDamageCountOutTime pops one and schedules the next 0.1 s later. The third pop
        /// empties the queue and ends popping. The countdown then runs down from 10 using
        /// Time.deltaTime. Pop timing uses Timer.m_currTime while the countdown uses Unity frame
        /// time.
        /// </summary>
        private void Update()
        {
            if (m_isPopDamageCount)
            {
                if (Timer.m_currTime > m_popDamageCountOutTime)
                {
                    m_popDamageCountOutTime = Timer.m_currTime.AddSeconds(m_popDamageTime);
                    m_currAvailableTimeout = m_availableTimeout;
                    PopOneDamageInfo();
                    if (m_damageCountInfoList.Count == 0)
                    {
                        m_isPopDamageCount = false;
                    }
                }
            }
            else
            {
                m_currAvailableTimeout -= Time.deltaTime;
                // The handler is cleared after it fires, so it fires once per subscription. With
                // no subscriber the countdown keeps going below zero and nothing happens.
                if (m_currAvailableTimeout <= 0 && this.EventOnAvailableTimeEnd != null)
                {
                    this.EventOnAvailableTimeEnd(this.m_targetObjId);
                    this.EventOnAvailableTimeEnd = null;
                }
            }
        }

        /// <summary>
        /// Empties the queue and resets the text and target id. The idle countdown,
        /// m_lastDamageInfoClearTime and m_isVisible are left as they are. Setting the pop time to
        /// now lets the next added entry pop on the first Update after the timer moves past it.
        /// </summary>
        public void Reset()
        {
            m_isPopDamageCount = false;
            m_popDamageCountOutTime = Timer.m_currTime;
            m_damageCountInfoList.Clear();
            m_damageCountText.text = "0";
            this.m_targetObjId = 0;
        }

        public void SetAvailable(bool isVisible)
        {
            this.m_isVisible = isVisible;
        }

        public void SetTargetObjId(uint objId)
        {
            this.m_targetObjId = objId;
        }

        public void AddDamageCount(DamageCountInfo damageCountInfo)
        {
            m_damageCountInfoList.AddLast(damageCountInfo);
            m_isPopDamageCount = true;
        }

        /// <summary>
        /// Takes at most one entry per call, so a burst drains at one entry per 0.1 s whether or
        /// not it is shown.
        /// </summary>
        protected void PopOneDamageInfo()
        {
            if (!m_isVisible)
            {
                if (m_damageCountInfoList.Count > 0)
                {
                    m_damageCountInfoList.RemoveFirst();
                }
                return;
            }
            if (m_damageCountInfoList.Count > 0)
            {
                var info = m_damageCountInfoList.First.Value;
                m_damageCountInfoList.RemoveFirst();
                switch (info.m_type)
                {
                    case DamagetCountType.Miss:
                        PopDamageMissInfo(info);
                        break;
                    case DamagetCountType.Normal:
                    case DamagetCountType.Crit:
                        PopDamageHitInfo(info);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each m_text must parse as an unsigned integer. Example: text "0", first hit "120" gives
        /// 120. A hit "30" 1.5 s later gives 150, since 1.5 &lt; 0 + 2. A hit "40" at 4.0 s
        /// replaces the total with "40", since 1.5 + 2 = 3.5 is not later than 4.0. The window
        /// slides because the time is updated on every hit.
        /// </summary>
        private void PopDamageHitInfo(DamageCountInfo hitInfo)
        {
            if (!m_damageCountStateCtrl.gameObject.activeSelf)
            {
                m_damageCountStateCtrl.gameObject.SetActive(true);
            }
            if (m_lastDamageInfoClearTime == DateTime.MinValue || m_lastDamageInfoClearTime.AddSeconds(m_damageInfoClearTimeout) > Timer.m_currTime)
            {
                uint sum = uint.Parse(m_damageCountText.text);
                sum += uint.Parse(hitInfo.m_text);
                m_damageCountText.text = sum.ToString();
            }
            else
            {
                m_damageCountText.text = hitInfo.m_text;
            }
            m_lastDamageInfoClearTime = Timer.m_currTime;
            // Crit plays the "Critical" state; Normal plays "Normal".
            string effectType = hitInfo.m_type == DamagetCountType.Normal ? "Normal" : "Critical";
            m_damageCountStateCtrl.SetToUIStateExtra(effectType, false, true);
        }

        /// <summary>
        /// A miss leaves the damage total alone and only replays the "Normal" state on the separate
        /// miss root.
        /// </summary>
        private void PopDamageMissInfo(DamageCountInfo missInfo)
        {
            if (!m_damageMissCountStateCtrl.gameObject.activeSelf)
            {
                m_damageMissCountStateCtrl.gameObject.SetActive(true);
            }
            m_damageMissCountStateCtrl.SetToUIStateExtra("Normal", false, true);
        }

        /// <summary>
        /// Writes the same "0" that Reset writes, without touching the queue or timers.
        /// </summary>
        private void ClearDamageValueInfo()
        {
            m_damageCountText.text = "0";
        }

        /// <summary>
        /// Raised with m_targetObjId when the idle countdown reaches zero, then cleared by Update.
        /// </summary>
        public event Action<uint> EventOnAvailableTimeEnd;
    }

    public class SolarSystemUIManipulationGuideUIController : UIControllerBase
    {
        [AutoBind("")]
        public CommonUIStateController m_UIManipulationCtrl;
        [AutoBind("./CircleEffectUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_circleEffectUIObj;
        [AutoBind("./RectEffectUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_rectEffectUIObj;

        private Camera m_canvasCamera;

        /// <summary>
        /// Both highlight roots start hidden. The state controller decides which one is visible
        /// when SetUIManipulationGuideUIEffect or UnsetUIManipulationGuideUIEffect switches state.
        /// </summary>
        private void Start()
        {
            m_circleEffectUIObj.SetActive(false);
            m_rectEffectUIObj.SetActive(false);
        }

        /// <summary>
        /// Toggles this whole guide object, which also hides any highlight it is showing.
        /// </summary>
        public void ShowOrHideTargetListUI(bool isShow)
        {
            this.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Positions the matching effect object first and then switches state. Any type other than
        /// Circle selects the "Rect" state, but only Circle and Rect have effect objects.
        /// </summary>
        public void SetUIManipulationGuideUIEffect(RectTransform targetTrans, SolarSystemUIManipulationSharp guideType)
        {
            var effectUIObj = this.GetSourceEffectUIObjByType(guideType);
            SetUIManipulationEffectTransform(effectUIObj, targetTrans);
            this.m_UIManipulationCtrl.SetToUIStateExtra((guideType == SolarSystemUIManipulationSharp.Circle) ? "Circle" : "Rect", false, false);
        }

        /// <summary>
        /// Switches to the "None" state; the effect objects keep their last position and size.
        /// </summary>
        public void UnsetUIManipulationGuideUIEffect()
        {
            m_UIManipulationCtrl.SetToUIStateExtra("None", false, true);
        }

        private GameObject GetSourceEffectUIObjByType(SolarSystemUIManipulationSharp effectType)
        {
            switch (effectType)
            {
                case SolarSystemUIManipulationSharp.Circle:
                    return m_circleEffectUIObj;
                case SolarSystemUIManipulationSharp.Rect:
                    return m_rectEffectUIObj;
            }
            return null;
        }

        /// <summary>
        /// Maps the source's world position to screen space through the canvas camera. It then maps
        /// that screen point into the local space of the first Canvas found under that camera,
        /// inactive ones included. The effect copies the source's pivot and rect size so its
        /// outline lines up. For example, a 200x80 source gives a sizeDelta of 200x80.
        /// </summary>
        private void SetUIManipulationEffectTransform(GameObject effectObj, RectTransform sourceRectTrans)
        {
            var screenPos = RectTransformUtility.WorldToScreenPoint(CanvasCamera, sourceRectTrans.position);
            var parentRectCanvas = this.CanvasCamera.GetComponentInChildren<UnityEngine.Canvas>(true);
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectCanvas.gameObject.transform as RectTransform, screenPos, CanvasCamera, out localPos);
            var effectRectTrans = effectObj.transform as RectTransform;
            var layoutSize = sourceRectTrans.rect.size;
            effectRectTrans.pivot = sourceRectTrans.pivot;
            effectRectTrans.sizeDelta = layoutSize;
            effectRectTrans.transform.localPosition = localPos;
            effectRectTrans.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Looked up from the parents on first use and cached. If the cached camera is destroyed,
        /// Unity's null comparison is true again, so the lookup runs again.
        /// </summary>
        private Camera CanvasCamera
        {
            get { return m_canvasCamera == null ? this.m_canvasCamera = transform.GetComponentInParent<Camera>() : m_canvasCamera; }
        }
    }
}
