/*
 * Drives a panel for choosing how many units of a trade item to load from the mother ship onto the
 * current ship. OnBindFiledsCompleted must run first: it creates the item icon and hooks the
 * slider and Yes button. UpdateTradeItemInfo caches stock and ship capacity, computes the largest
 * loadable count, and places the slider. Slider positions stand for the fraction of total ship
 * space that would be used; each move is turned back into a unit count, clamped to zero through
 * that maximum, and shown in the texts. Yes raises EventOnLoadingTradeItemOkButtonClick with the
 * item id, the chosen count and the count already on the ship.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using static EllaLio.ProjectX.Common.ConfigDataHelper;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class TradeLoadingPanelUIController : UIControllerBase
    {
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            GameObject assetInContainer = base.GetAssetInContainer<GameObject>("CommonItem");
            // The CommonItem prefab is copied and given its controllers before it is parented
            // under ItemRoot; passing false to SetParent keeps its local layout.
            GameObject commonItemObj = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
            PrefabControllerCreater.CreateAllControllers(commonItemObj);
            commonItemObj.transform.SetParent(this.ItemRoot.transform, false);
            this.m_commonItemIconUIController = commonItemObj.GetComponent<CommonItemIconUIController>();
            this.Slider.onValueChanged.AddListener(new UnityAction<float>(this.OnSlideValueChanged));
            this.YesButton.onClick.AddListener(new UnityAction(this.OnYesButtonClick));
        }

        public UIProcess CreateUIProcess(bool isShow)
        {
            // isShow true plays the "Show" state and false plays "Close", both in parallel mode.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.UIStateCtrl, !isShow ? "Close" : "Show", false, false) });
        }

        public void UpdateTradeItemInfo(int tradeItemId, int matherShipOwnNum, int curShipOwnNum, ulong shipSpaceMax, ulong shipSpaceUsed, Dictionary<string, UnityEngine.Object> assetDic)
        {
            this.m_tradeItemId = tradeItemId;
            this.m_tradeItemConfig = ConfigDataLoader.GetConfigDataNormalItemInfo(tradeItemId);
            this.m_ownNum = matherShipOwnNum;
            this.m_shipPreLoadeNum = curShipOwnNum;
            this.m_shipSpaceMax = shipSpaceMax;
            this.m_shipSpaceUsed = shipSpaceUsed;
            // shipSpaceUsed must not exceed shipSpaceMax, because this unsigned difference cannot
            // go negative.
            this.m_shipSpaceFree = shipSpaceMax - shipSpaceUsed;
            this.m_assetDic = assetDic;
            // Units that fit in free space, capped by mother-ship stock. For example, free 100
            // with PackedSize 3 gives floor(33.3) = 33, and stock 20 lowers it to 20.
            this.m_maxLoadNum = Mathf.FloorToInt(((float) this.m_shipSpaceFree) / this.m_tradeItemConfig.PackedSize);
            this.m_maxLoadNum = Mathf.Min(this.m_maxLoadNum, matherShipOwnNum);
            this.InitSliderAndLoadNum(this.m_shipPreLoadeNum);
            this.UpdateItemInfo();
            this.UpdateNumsInUI();
        }

        private void OnSlideValueChanged(float value)
        {
            int minAmount;
            int maxAmount;
            // Inverts the slider mapping. With max 1000, used 400, PackedSize 3 and slider 0.7,
            // (700 − 400) / 3 gives 100; any position below the used share gives a negative count,
            // which is clamped to 0.
            int loadNum = Mathf.FloorToInt(((this.Slider.value * m_shipSpaceMax) - m_shipSpaceUsed) / this.m_tradeItemConfig.PackedSize);
            if (this.NeedLimitValue(loadNum, out minAmount, out maxAmount))
            {
                this.LimitValue(loadNum, minAmount, maxAmount);
            }
            else
            {
                this.m_curLoadNum = loadNum;
            }
            this.UpdateNumsInUI();
        }

        private void OnYesButtonClick()
        {
            Debug.Log("TradeLoadingPanelUIController:OnYesButtonClick");
            if (this.EventOnLoadingTradeItemOkButtonClick != null)
            {
                this.EventOnLoadingTradeItemOkButtonClick(this.m_tradeItemId, this.m_curLoadNum, this.m_shipPreLoadeNum);
            }
        }

        private void InitSliderAndLoadNum(int preLoadNum)
        {
            // Nothing preloaded starts at the maximum load; otherwise the panel starts at zero.
            if (preLoadNum == 0)
            {
                this.m_curLoadNum = this.m_maxLoadNum;
            }
            else
            {
                this.m_curLoadNum = 0;
            }
            // Position equals (load × PackedSize + used) / max. For example, 20 units of size 3
            // with 400 of 1000 used gives 0.46. When this changes the value, the slider raises
            // onValueChanged and OnSlideValueChanged recomputes the count from it.
            this.Slider.value = ((this.m_curLoadNum * this.m_tradeItemConfig.PackedSize) + ((float) this.m_shipSpaceUsed)) / m_shipSpaceMax;
        }

        private bool NeedLimitValue(int curAmount, out int minAmount, out int maxAmount)
        {
            minAmount = 0;
            maxAmount = this.m_maxLoadNum;
            // The allowed range is inclusive, from 0 to m_maxLoadNum.
            return ((curAmount < minAmount) || (curAmount > maxAmount));
        }

        /// <summary>
        /// Snaps the count to the violated bound and moves the slider to match; setting
        /// Slider.value re-enters OnSlideValueChanged with the in-range position.
        /// </summary>
        private void LimitValue(int curAmount, int minAmount, int maxAmount)
        {
            if (curAmount < minAmount)
            {
                this.m_curLoadNum = minAmount;
                this.Slider.value = ((this.m_curLoadNum * this.m_tradeItemConfig.PackedSize) + ((float) this.m_shipSpaceUsed)) / m_shipSpaceMax;
            }
            else if (curAmount > maxAmount)
            {
                this.m_curLoadNum = maxAmount;
                this.Slider.value = ((this.m_curLoadNum * this.m_tradeItemConfig.PackedSize) + ((float) this.m_shipSpaceUsed)) / m_shipSpaceMax;
            }
        }

        private void UpdateItemInfo()
        {
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, this.m_tradeItemConfig, false, false, this.m_commonItemIconUIController, this.m_assetDic, null, false);
            string nameStrKey = this.m_tradeItemConfig.NameStrKey;
            string stringInDefaultStringTable = StringTableProvider.GetStringInDefaultStringTable(nameStrKey);
            this.ItemNameText.text = stringInDefaultStringTable;
        }

        private void UpdateNumsInUI()
        {
            // The stock text shows what would remain on the mother ship, and the loading text adds
            // the chosen count to what the ship already holds.
            this.ItemNumberText.text = StringFormatUtil.ConvertCountToUnitString(this.m_ownNum - this.m_curLoadNum, DigitFormatUtil.DigitFormatType.None);
            this.LoadingNumberText.text = StringFormatUtil.ConvertCountToUnitString(this.m_curLoadNum + this.m_shipPreLoadeNum, DigitFormatUtil.DigitFormatType.None);
            // The int cast truncates, so 0.466 shows as 46%.
            int occupationPercent = (int) (((((this.m_curLoadNum * this.m_tradeItemConfig.PackedSize) + ((float) this.m_shipSpaceUsed)) / m_shipSpaceMax) * 100f));
            this.OccupationText.text = $"{occupationPercent}{"%"}";
        }

        /// <summary>
        /// Arguments are item id, chosen load count and the count already on the ship, in that
        /// order.
        /// </summary>
        public event Action<int, int, int> EventOnLoadingTradeItemOkButtonClick;

        [AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemNameText;
        [AutoBind("./ItemNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemNumberText;
        [AutoBind("./NumberTitleText/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LoadingNumberText;
        [AutoBind("./OccupationTitleText/OccupationText", AutoBindAttribute.InitState.NotInit, false)]
        public Text OccupationText;
        [AutoBind("./Slider", AutoBindAttribute.InitState.NotInit, false)]
        public Slider Slider;
        [AutoBind("./Buttons/YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button YesButton;
        [AutoBind("./Buttons/NoButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button NoButton;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;
        [AutoBind("./CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot;
        private int m_tradeItemId;
        private ConfigDataNormalItemInfo m_tradeItemConfig;
        private ulong m_shipSpaceMax;
        private ulong m_shipSpaceFree;
        private ulong m_shipSpaceUsed;
        private int m_ownNum;
        /// <summary>
        /// Units of this item already on the ship; nonzero makes the panel start at a load of zero.
        /// </summary>
        private int m_shipPreLoadeNum;
        /// <summary>
        /// Smaller of the units fitting in free space and the mother ship's stock; the upper clamp
        /// for the slider.
        /// </summary>
        private int m_maxLoadNum;
        private int m_curLoadNum;
        private CommonItemIconUIController m_commonItemIconUIController;
        private Dictionary<string, UnityEngine.Object> m_assetDic;
    }
}
