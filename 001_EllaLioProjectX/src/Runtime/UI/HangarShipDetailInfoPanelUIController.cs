/*
 * Drives the hangar's ship detail panel, which shows one ship either as a radar chart with CPU and
 * power bars or as a text table of stats. OnBindFiledsCompleted wires the title button, fetches
 * the root state controller, starts in graph mode and creates the radar chart controller; the
 * title button then flips between the two modes. UpdateShipDetailInfo is the main entry: it picks
 * the chart's normal or destroyed look, fills the text table and sets the ship use description.
 * UpdateGraphPanelInfoWithCPUAndPowerEffect instead shows how much of the CPU and power usage an
 * item accounts for, using a tinted comparison bar. The title button toggle, the chart visibility
 * and ShowLowPowerUtilizationState all read currMode, which is only set once OnBindFiledsCompleted
 * gets past its state controller check.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 机库中的使用的飞船详细信息界面
    /// </summary>
    public class HangarShipDetailInfoPanelUIController : UIControllerBase
    {
        #region 属性显示控件

        [AutoBind("./ShipDetail/ValueTexts/AttackValueText")]
        protected Text AttackValueText;
        [AutoBind("./ShipDetail/ValueTexts/MaxRangeValueText")]
        protected Text MaxRangeValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldValueText")]
        protected Text ShieldValueText;
        [AutoBind("./ShipDetail/ValueTexts/ArmorValueText")]
        protected Text ArmorValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldElectricValueText")]
        protected Text ShieldElectricValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldKineticValueText")]
        protected Text ShieldKineticValueText;
        [AutoBind("./ShipDetail/ValueTexts/ShieldHeatValueText")]
        protected Text ShieldHeatValueText;
        [AutoBind("./ShipDetail/ValueTexts/VolumnValueText")]
        public Text VolumnValueText;
        [AutoBind("./ShipDetail/ValueTexts/JumpSteadyValueText")]
        protected Text JumpSteadyValueText;
        [AutoBind("./ShipDetail/ValueTexts/SpeedValueText")]
        protected Text SpeedValueText;
        [AutoBind("./ShipDetail/ValueTexts/DepotValueText")]
        protected Text DepotValueText;
        [AutoBind("./ShipDetail/ValueTexts/ElectricValueText")]
        protected Text ElectricValueText;
        [AutoBind("./ShipDetail/ShieldDefense/ElectricDF/ProgressBar")]
        protected Image ShieldElectricProgBar;
        [AutoBind("./ShipDetail/ShieldDefense/KineticDF/ProgressBar")]
        protected Image ShieldKineticProgBar;
        [AutoBind("./ShipDetail/ShieldDefense/HeatDF/ProgressBar")]
        protected Image ShieldHeatProgBar;
        [AutoBind("./ShipDetail/ArmorDefense/ElectricDF/ProgressBar")]
        protected Image ArmorElectricProgBar;
        [AutoBind("./ShipDetail/ArmorDefense/KineticDF/ProgressBar")]
        protected Image ArmorKineticProgBar;
        [AutoBind("./ShipDetail/ArmorDefense/HeatDF/ProgressBar")]
        protected Image ArmorHeatProgBar;

        /// <summary>
        /// The same chart node is bound twice: as a GameObject, used to build and look up the radar
        /// chart controller, and as a state controller that switches between the "Bar" and "Button"
        /// looks.
        /// </summary>
        [AutoBind("./ShipRadarChart")]
        protected GameObject ShipRadarChart;
        [AutoBind("./ShipRadarChart")]
        protected CommonUIStateController ShipRadarChartStateCtrl;
        #endregion

        #region CPU和Power部分

        [AutoBind("./ShipRadarChart/CPUandPower/CPU/ProgressBar")]
        public Image CPUProgressBar;
        [AutoBind("./ShipRadarChart/CPUandPower/CPU/CPUCompareProgressBar")]
        public TweenColor CPUCompareProgressBar;
        [AutoBind("./ShipRadarChart/CPUandPower/CPU/CPUFullCompareProgressBar")]
        public TweenColor CPUFullCompareProgressBar;
        [AutoBind("./ShipRadarChart/CPUandPower/CPU/NumberText")]
        public Text CPUNumber;
        [AutoBind("./ShipRadarChart/CPUandPower/Power/ProgressBar")]
        public Image PowerProgressBar;
        [AutoBind("./ShipRadarChart/CPUandPower/Power/PowCompareProgressBar")]
        public TweenColor PowerCompareProgressBar;
        [AutoBind("./ShipRadarChart/CPUandPower/Power/PowFullCompareProgressBar")]
        public TweenColor PowerFullCompareProgressBar;
        [AutoBind("./ShipRadarChart/CPUandPower/Power/NumberText")]
        public Text PowerNumber;

        #endregion

        #region ShipInfoUseDesc
        [AutoBind("./ShipRadarChart/ShipUseTypeNameText/ShipUseTypeValueText")]
        public Text ShipUseTypeValueText;

        #endregion

        #region ShipOptimizationPrecent

        /// <summary>
        /// Bound on the Power node; ShowLowPowerUtilizationState switches it between the "Red" and
        /// "Close" states.
        /// </summary>
        [AutoBind("./ShipRadarChart/CPUandPower/Power")]
        public CommonUIStateController AssemblyOptimizationStateCtrl;

        #endregion

        #region TitleButton

        [AutoBind("./ShipRadarChart/DisposeShipButton")]
        public Button DisposeShipButton;
        protected CommonUIStateController UIStateController;
        [AutoBind("./TitleIconButton")]
        protected ButtonEx TitleIconButton;
        protected ILBStaticPlayerShip m_OwnerShip;

        protected bool IsCollectShip;
        #endregion

        #region 动态节点

        /// <summary>
        /// 当前界面模式 Text DetaiPanel 图表模式：SpiderDiagramPanel。 机库中的详细信息出界面的表现内容分两种 图表模式 和 TextDetailInfoPanel
        /// </summary>
        protected string currMode;
        /// <summary>
        /// 表内模式
        /// </summary>
        protected const string TextMode = "DetailPanel";
        /// <summary>
        /// 图表模式
        /// </summary>
        protected const string GraphMode = "SpiderDiagramPanel";

        /// <summary>
        /// Normal状态的图形表现
        /// </summary>
        protected const string GraphModeNormal = "Bar";

        /// <summary>
        /// 已摧毁的飞船的图表表现
        /// </summary>
        protected const string GraphModeDestoryed = "Button";


        #endregion

        /// <summary>
        /// 蜘蛛网图
        /// </summary>
        protected CommonShipRadarChartUIController m_shipRadarChartCtrl;

        protected const float minNormalValue = 0.1f;

        protected override void OnBindFiledsCompleted()
        {
            // The base call runs first, before the title button and the state controller on this
            // object are used.
            base.OnBindFiledsCompleted();
            TitleIconButton.onClick.AddListener(OnTitleButtonClick);
            UIStateController = GetComponent<CommonUIStateController>();
            // Without a state controller the method stops here, so currMode stays null and the
            // radar chart controller is never created.
            if (UIStateController == null)
            {
                Debug.LogError("HangarShipDetailInfoPanelUIController Get UIStateController Fail");
                return;
            }
            currMode = GraphMode;
            UIStateController.SetToUIStateExtra(GraphMode);
            // The check means the chart controllers are only created on the first call.
            if (m_shipRadarChartCtrl == null)
            {
                // Controllers are created across the chart hierarchy first, and only then is the
                // radar chart controller read from that node.
                PrefabControllerCreater.CreateAllControllers(ShipRadarChart);
                m_shipRadarChartCtrl = ShipRadarChart.GetComponent<CommonShipRadarChartUIController>();
            }

        }

        private void OnTitleButtonClick()
        {
            // Toggles between the two modes; any other value, including a null currMode left by a
            // failed setup, falls to default and does nothing.
            switch (currMode)
            {
                case GraphMode:
                    {
                        currMode = TextMode;
                        UIStateController.SetToUIStateExtra(TextMode);
                        break;
                    }
                case TextMode:
                    {
                        currMode = GraphMode;
                        UIStateController.SetToUIStateExtra(GraphMode);
                        break;
                    }
                default:
                    break;
            }
        }

        public void UpdateShipDetailInfo(ILBStaticPlayerShip shipInfo)
        {
            // Only ShipDestroyState.None counts as intact; any other state shows the "Button" look
            // and skips the chart and CPU/power refresh, so those bars keep their earlier values.
            if (shipInfo.GetLBStaticBasicCtx().GetShipDestroyState() == ShipDestroyState.None)
            {
                ShipRadarChartStateCtrl.SetToUIStateExtra(GraphModeNormal);
                UpdateGraphPanelInfoWithoutCPUAndPowerEffect(shipInfo);
            }
            else
            {
                ShipRadarChartStateCtrl.SetToUIStateExtra(GraphModeDestoryed);
            }
            // The chart node is active only while the panel is in graph mode at the time of this
            // call.
            UnityUtil.SetGameObjectActive(ShipRadarChartStateCtrl.gameObject, currMode == GraphMode);
            // The text table is refreshed for every ship, whatever the mode or destroy state.
            UpdateTextPanelInfo(shipInfo);
            ConfigDataSpaceShipInfo shipInfoAsset = shipInfo.GetShipConfInfo();
            // An empty key clears the label so the previous ship's description does not stay on
            // screen.
            if (!string.IsNullOrEmpty(shipInfoAsset.ShipUseDescStrKey))
            {
                ShipUseTypeValueText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(shipInfoAsset.ShipUseDescStrKey);
            }
            else
            {
                ShipUseTypeValueText.text = string.Empty;
            }

        }
        public void UpdateGraphPanelInfoWithoutCPUAndPowerEffect(ILBStaticPlayerShip shipInfo)
        {
            m_shipRadarChartCtrl.UpdateShipRadarChartInfo(shipInfo);
            // The cast requires a LBStaticPlayerShipClient instance to get the client basic
            // context; any other ILBStaticPlayerShip throws InvalidCastException here.
            LogicBlockShipCompStaticBasicCtxClient shipBasicInfo = ((LBStaticPlayerShipClient)shipInfo).GetLBStaticBasicCtx();
            LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip weaponSetupEnv = shipInfo.GetLBWeaponEquipSetupEnv();

            //CPU
            int maxCPU = shipBasicInfo.GetShipCPUMaxVaule();
            uint currCPU = weaponSetupEnv.GetAllItemCostCPU();
            // Fill is used over max as a float, e.g. 30 used of 120 gives 0.25 and the text
            // "30/120".
            CPUProgressBar.fillAmount = (float)currCPU / maxCPU;
            CPUNumber.text = string.Format("{0}/{1}", currCPU, maxCPU);
            //电力
            int maxPower = shipBasicInfo.GetShipPowerMaxValue();
            uint currPower = weaponSetupEnv.GetAllItemCostPower();
            PowerProgressBar.fillAmount = (float)currPower / maxPower;
            PowerNumber.text = string.Format("{0}/{1}", currPower, maxPower);
            // Hides the comparison bars the effect variant may have left visible.
            HideCPUAndPowerItemEffect();
        }
        void HideCPUAndPowerItemEffect()
        {
            CPUCompareProgressBar.gameObject.SetActive(false);
            CPUFullCompareProgressBar.gameObject.SetActive(false);
            PowerCompareProgressBar.gameObject.SetActive(false);
            PowerFullCompareProgressBar.gameObject.SetActive(false);
        }
        /// <summary>
        /// Treats the item costs as already included in the ship's current CPU and power usage.
        /// </summary>
        public void UpdateGraphPanelInfoWithCPUAndPowerEffect(ILBStaticPlayerShip shipInfo, float itemCPUCost, float itemPowerCost)
        {
            // 装备表现上不考虑+ - 数值的问题

            m_shipRadarChartCtrl.UpdateShipRadarChartInfo(shipInfo);
            LogicBlockShipCompStaticBasicCtxClient shipBasicInfo = ((LBStaticPlayerShipClient)shipInfo).GetLBStaticBasicCtx();
            LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip weaponSetupEnv = shipInfo.GetLBWeaponEquipSetupEnv();

            //CPU
            int maxCPU = shipBasicInfo.GetShipCPUMaxVaule();
            uint currCPU = weaponSetupEnv.GetAllItemCostCPU();
            // The int maximum and uint usage are widened to float, so the number text is built
            // from float values.
            UpdateProgressBarInfo(maxCPU, currCPU, (float)itemCPUCost, CPUNumber, CPUProgressBar.gameObject, CPUCompareProgressBar.gameObject, CPUFullCompareProgressBar.gameObject);
            //电力
            int maxPower = shipBasicInfo.GetShipPowerMaxValue();
            uint currPower = weaponSetupEnv.GetAllItemCostPower();
            UpdateProgressBarInfo(maxPower, currPower, (float)itemPowerCost, PowerNumber, PowerProgressBar.gameObject, PowerCompareProgressBar.gameObject, PowerFullCompareProgressBar.gameObject);
        }
        void UpdateProgressBarInfo(float srcTotalValue, float srcCurrentValue, float itemDeltaValue, Text text, GameObject progressBarGo,
            GameObject comparProgreesBarGo, GameObject fullComparProgressBarGo)
        {
            // fillAmount数值逻辑变了，变成如果大于1显示最大　
            text.text = string.Format("{0}/{1}", srcCurrentValue, srcTotalValue);
            // The full comparison bar is always hidden here; only the normal comparison bar is
            // shown.
            fullComparProgressBarGo.SetActive(false);
            comparProgreesBarGo.SetActive(true);
            // Starts the comparison bar's colour tween each time the effect is shown.
            comparProgreesBarGo.GetComponent<TweenColor>().PlayForward();
            // Worked example: total 100, current 60, item delta 20 gives a comparison fill of 0.6
            // and a main fill of 0.4, so the 0.4 to 0.6 band shows the item's share.
            comparProgreesBarGo.GetComponent<Image>().fillAmount = srcCurrentValue / srcTotalValue;
            // A delta larger than the current value makes this fill negative.
            progressBarGo.GetComponent<Image>().fillAmount = (srcCurrentValue - itemDeltaValue) / srcTotalValue;
        }
        public void UpdateTextPanelInfo(ILBStaticPlayerShip shipInfo)
        {
          
            // Uses the context straight from the interface with no cast, unlike the graph methods.
            LogicBlockShipCompStaticBasicCtx shipBasicInfo = shipInfo.GetLBStaticBasicCtx();

 

            AttackValueText.text = shipBasicInfo.GetShipTotalDPSValue().ToString();
            float attackRange = shipBasicInfo.GetShipMaxAttackRangeValue();
            // The range is formatted with its distance unit by StringFormatUtil rather than
            // ToString.
            MaxRangeValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(attackRange);

            ShieldValueText.text = shipBasicInfo.GetShipSheildValue().ToString();
            ArmorValueText.text = shipBasicInfo.GetShipArmorValue().ToString();

            float electricSheild = shipBasicInfo.GetShipShieldElectricDamageResistValue() ;
            // Each resist value is used directly as the bar fill and also formatted as a
            // percentage, so values are expected on a 0 to 1 scale.
            ShieldElectricProgBar.fillAmount = electricSheild;
            ShieldElectricValueText.text =  StringFormatUtil.ConvertFloatToPercentageString(electricSheild);
            
            float kineticSheild = shipBasicInfo.GetShipShieldKineticDamageResistValue() ;
            ShieldKineticProgBar.fillAmount =kineticSheild;
            ShieldKineticValueText.text = StringFormatUtil.ConvertFloatToPercentageString(kineticSheild);
           
            float heatSheild =  shipBasicInfo.GetShipShieldHeatDamageResistValue() ;
            ShieldHeatProgBar.fillAmount = heatSheild;
            ShieldHeatValueText.text = StringFormatUtil.ConvertFloatToPercentageString(heatSheild);

            VolumnValueText.text = shipBasicInfo.GetShipVolumnRatioValue().ToString();
            JumpSteadyValueText.text = shipBasicInfo.GetShipJumpStableValue().ToString();

            float maxSpeed = shipBasicInfo.GetShipMaxSpeed();
            // Speed and item storage below are formatted with their units; the other stats use
            // plain ToString.
            SpeedValueText.text = StringFormatUtil.ConvertSpeedFloatWithUnitToString(maxSpeed);

            int itemStoreSize = shipBasicInfo.GetShipItemStoreSizeValue();
            DepotValueText.text = StringFormatUtil.ConvertVolumeWithUnitToString(itemStoreSize);
            
            ElectricValueText.text = shipBasicInfo.GetShipEnergyValue().ToString();
        }

        /// <summary>
        /// 蜘蛛网图表中替换成红色状态的接口，表现现在电不足时，该能量值
        /// </summary>
        public void ShowLowPowerUtilizationState(bool isShown,bool isImmediateComplete, bool allowToRefreshSameState)
        {
            // Only acts in graph mode; in text mode the request is dropped and not remembered for
            // later.
            if (GraphMode == currMode)
            {
                // The two flags are passed straight to the state controller, and the last argument
                // is null.
                AssemblyOptimizationStateCtrl.SetToUIStateExtra(isShown ? "Red" : "Close", isImmediateComplete, allowToRefreshSameState, null);
            }
        }
    }

}
