/*
 * Drives the player's own ship info panel: shield, extra shield, armor and energy bars, a speed
 * bar and text, buff icons, tactical equipment effects and the PVP flag states. Some widgets are
 * bound from child paths, while the bars, speed controls and the volatile info object are bound
 * through a parent path under a CanvasVolatile canvas. After binding, OnBindFiledsCompleted
 * creates the controllers inside each bar group and caches their progress controllers, which every
 * bar setter needs. The setters turn a current and maximum pair into a fraction for a progress
 * controller, and buff and tactical calls are passed straight on to child controllers.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemSelfShipUIController : UIControllerBase
    {
        /// <summary>
        /// These four public fields carry no bind attribute. They stay null until
        /// OnBindFiledsCompleted fills them from the bar group objects bound below.
        /// </summary>
        public SolarSystemShipProgressUIController ShieldProgressCtrl;
        public SolarSystemShipProgressUIController ExtraShieldProgressCtrl;
        public SolarSystemShipProgressUIController ArmorProgressCtrl;
        public SolarSystemShipProgressUIController EnergyProgressCtrl;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController SelfShipInfoPanelStateCtrl;
        #region 自身信息栏

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel", AutoBindAttribute.InitState.NotInit)]
        public GameObject PlayerSelfInfoVolatileObj;

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/ShieldProgressBarGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_shieldProgressCtrl;

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/ExtraShieldBarGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_extraShieldProgressCtrl;

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/ArmorProgressBarGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_armorProgressCtrl;

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/EnergyProgressBarGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_nergyProgressCtrl;

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/SpeedProgressBar", AutoBindAttribute.InitState.NotInit)]
        public Image SpeedProgressBar;
        [AutoBind("./BuffAndDebuff", AutoBindAttribute.InitState.NotInit)]
        public SolarSystemSelfShipBuffInfoUIController BuffInfoCtrl;

        [AutoBind("./TacticalEquipEffect", AutoBindAttribute.InitState.NotInit)]
        public SolarSystemTacticalEquipEffectUIController TacticalEffectCtrl;

        /// <summary>
        /// The armor bar's top layer doubles as the low-armor warning. SetArmorValue switches it
        /// between the LowArmor and Normal states.
        /// </summary>
        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/ArmorProgressBarGroup/TopProgressBar", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController LowArmorWarningCtrl;
        #endregion

        #region 速度操作按钮
        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/SpeedButton", AutoBindAttribute.InitState.NotInit)]
        public Button DecelerateButton;

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/SpeedButton/SpeedText", AutoBindAttribute.InitState.NotInit)]
        public FrequentChangeText SpeedText;

        [AutoBindWithParent("../CanvasVolatile/PlayerSelfInfoPanel/SpeedButton/JumpText", AutoBindAttribute.InitState.NotInit)]
        public Text JumpText;
        #endregion

        #region 自身Buff信息面板
        [AutoBind("./SolarSystemSelfShipBuffDetailInfoUIPrefabDummy", AutoBindAttribute.InitState.NotInit)]
        public Transform m_shipBuffDetailInfoTrans;
        #endregion

        #region 自身PVP状态的UI对象

        /// <summary>
        /// The SelfPVPFlag node is bound twice: once as a state controller for the whole flag group
        /// and once as a button.
        /// </summary>
        [AutoBind("./SelfPVPFlag", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_selfPVPFlagsStateCtrl;

        [AutoBind("./SelfPVPFlag", AutoBindAttribute.InitState.NotInit)]
        public Button m_selfPVPFlagButton;

        [AutoBind("./SelfPVPFlag/PVP", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_selfCrimeStateCtrl;

        [AutoBind("./SelfPVPFlag/Limitation", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_selfLimitationStateCtrl;

        [AutoBind("./SelfPVPFlag/Smuggle", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_selfSmuggleStateCtrl;

        [AutoBind("./SelfPVPFlagInfoDummy", AutoBindAttribute.InitState.NotInit)]
        public Transform SelfPVPFlagInfoPanelDummy;

        #endregion

        #region 绑定子节点完成,回调获取GameObject和添加事件监听
        /// <summary>
        /// Runs after attribute binding. The base call comes first. Controllers are then created
        /// inside each bar group before GetComponent reads them, so the lookups find a controller
        /// on each group.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            PrefabControllerCreater.CreateAllControllers(m_shieldProgressCtrl);
            PrefabControllerCreater.CreateAllControllers(m_extraShieldProgressCtrl);
            PrefabControllerCreater.CreateAllControllers(m_armorProgressCtrl);
            PrefabControllerCreater.CreateAllControllers(m_nergyProgressCtrl);

            ShieldProgressCtrl = m_shieldProgressCtrl.GetComponent<SolarSystemShipProgressUIController>();
            ExtraShieldProgressCtrl = m_extraShieldProgressCtrl.GetComponent<SolarSystemShipProgressUIController>();
            ArmorProgressCtrl = m_armorProgressCtrl.GetComponent<SolarSystemShipProgressUIController>();
            EnergyProgressCtrl = m_nergyProgressCtrl.GetComponent<SolarSystemShipProgressUIController>();
        }
        #endregion

        #region UI操作

        /// <summary>
        /// 显示隐藏自身舰船信息属性栏
        /// </summary>
        public void EnableSelfShipInfoUIPanel(bool isEnable)
        {
            gameObject.SetActive(isEnable);
            // Both objects are switched because the volatile info panel is bound through the
            // parent path rather than as a child of this node.
            PlayerSelfInfoVolatileObj.SetActive(isEnable);
        }

        public void ShowSelfShipInfoPanelUnlockEffect()
        {
            // Plays the Show state on the panel at once.
            // CreateSelfShipInfoPanelUnlockEffectProcess wraps the same Show state into a serial
            // UI process for the caller to run instead.
            SelfShipInfoPanelStateCtrl.SetToUIStateExtra("Show", false, true, null);
        }
        public UIProcess CreateSelfShipInfoPanelUnlockEffectProcess()
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(SelfShipInfoPanelStateCtrl, "Show", false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, effectInfo);
        }
        #region 属性栏

        /// <summary>
        /// 设置护盾数值信息
        /// </summary>
        public void SetShieldValue(float currentValue, float maxValue)
        {
            // The bar takes a fraction; for example, a shield of 300 out of 1200 becomes 0.25.
            ShieldProgressCtrl.SetProgressValue(currentValue / maxValue);
        }

        public void SetExtraShieldValue(float currentValue, float maxValue)
        {
            ExtraShieldProgressCtrl.SetProgressValue(currentValue / maxValue);
        }

        public void SetArmorValue(float currentValue, float maxValue, float lowArmorWarningRatio)
        {
            // The ratio is computed twice, once for the bar and once for the warning check. The
            // check uses less-or-equal, so a ratio exactly at lowArmorWarningRatio already counts
            // as low.
            ArmorProgressCtrl.SetProgressValue(currentValue / maxValue);
            float ratio = currentValue / maxValue;
            if (ratio <= lowArmorWarningRatio)
            {
                UIStateDesc currUIState = LowArmorWarningCtrl.GetCurrentUIState();
                // The low-health speech plays only on entry to LowArmor, when there is no current
                // state or it has another name. Example: with a limit of 0.3, armor 250 of 1000
                // gives 0.25, so the first call plays the speech. Later calls at 0.2 do not, until
                // a ratio above 0.3 sets the state back to Normal.
                if (null == LowArmorWarningCtrl.GetCurrentUIState() || currUIState.StateName != "LowArmor")
                {
                    PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_SelfShipLowHP);
                }
                LowArmorWarningCtrl.SetToUIStateExtra("LowArmor");
            }
            else
            {
                LowArmorWarningCtrl.SetToUIStateExtra("Normal");
            }
        }

        /// <summary>
        /// SetEngryValue and SetFuelValue both write the same energy bar, so whichever is called
        /// last decides what it shows.
        /// </summary>
        public void SetEngryValue(float currentValue, float maxValue)
        {
            EnergyProgressCtrl.SetProgressValue(currentValue / maxValue);
        }

        public void SetFuelValue(float currentValue, float maxValue)
        {
            EnergyProgressCtrl.SetProgressValue(currentValue / maxValue);
        }

        public void SetSpeedValue(float currentValue, float maxValue, bool isJumping)
        {
            // The speed bar's Image fill is set directly, without the layered transition of the
            // progress controllers. The text shows the raw current speed, and the jump label is
            // shown only while isJumping.
            SpeedProgressBar.fillAmount = currentValue / maxValue;
            CommonUIUtil.SetSpeedValueToFcText(SpeedText, currentValue);
            UnityUtil.SetGameObjectActive(JumpText.gameObject, isJumping);
        }

        public void SetCrimeState(string stateName)
        {
            m_selfCrimeStateCtrl.SetToUIStateExtra(stateName);
        }

        public void SetPVPFlag(string stateName)
        {
            m_selfLimitationStateCtrl.SetToUIStateExtra(stateName);
        }

        public void SetSmuggleState(string stateName)
        {
            m_selfSmuggleStateCtrl.SetToUIStateExtra(stateName);
        }

        public void SetPVPFlagsState(string stateName)
        {
            m_selfPVPFlagsStateCtrl.SetToUIStateExtra(stateName, true);
        }
        #endregion

        /// <summary>
        /// Passes the ship and target unchanged to the buff icon controller.
        /// </summary>
        public void UpdateCurrentSelectedShipBuffUIInfo(ClientSolarSystemNs.ClientSpaceShip selfShip, ILBSpaceTarget target)
        {
            BuffInfoCtrl.UpdateCurrentSelectedShipBuffUIInfo(selfShip, target);
        }


        /// <summary>
        /// These tactical methods forward to the TacticalEquipEffect child controller without
        /// changing their arguments.
        /// </summary>
        public void UpdateTacticalEffectState(byte[] states, bool resetState)
        {
            TacticalEffectCtrl.SetState(states, resetState);
        }

        public void UpdateTacticalEffectNumber(float cur ,float total)
        {
            TacticalEffectCtrl.SetNumber(cur, total);
        }
        public void UpdateTacticalEffectNumber(float showValue)
        {
            TacticalEffectCtrl.SetNumber(showValue);
        }
        public void UpdateTacticalEffectProgress(float percent)
        {
            TacticalEffectCtrl.SetProgress(percent);
        }

        public void UpdateTacticalEquipIcon(string assetName, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The icon path is built from a fixed battle image folder plus the asset name, then
            // looked up in the caller's resource dictionary.
            var iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/", assetName);
            Sprite _sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath);
            TacticalEffectCtrl.SetTaticalEquipIcon(_sprite);
        }

        public void InitTacticalEquipUIInfo(LBTacticalEquipGroupBase tacticalEquip, Dictionary<string, UnityEngine.Object> resDict)
        {
            // A null tacticalEquip leaves the current icon untouched.
            if (tacticalEquip != null)
            {
                var iconPathList = tacticalEquip.GetConfInfo().IconResPathListInSpace;
                string iconPath = string.Empty;
                // Only the first entry of the configured space icon list is used. A null or empty
                // list leaves iconPath empty, and the cache lookup is made with that empty path.
                if (iconPathList != null && iconPathList.Count > 0)
                {
                    iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/", tacticalEquip.GetConfInfo().IconResPathListInSpace[0]);
                }

                Sprite iconSprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath);
                TacticalEffectCtrl.SetTaticalEquipIcon(iconSprite);
            }
        }

        public void SetTacticalEquipButtonClickEvent(Action<UIControllerBase> action)
        {
            // The listener is registered by the button's field name on the tactical controller,
            // and the action is passed through.
            TacticalEffectCtrl.SetButtonClickListener("m_tacticalEquipInfoButton", action);
        }
        public void SetTacticalEquipState(bool enable)
        {
            TacticalEffectCtrl.SetTacticalEqiupFunctionOpenState(enable);
        }
        #endregion UI操作
    }
}
