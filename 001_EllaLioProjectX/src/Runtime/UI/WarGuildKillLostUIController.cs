/*
 * Shows a guild-war report panel: both sides' kill-loss totals, a ratio slider and a recycled
 * scroll list of loss items. OnBindFiledsCompleted builds the item pool from a container asset and
 * fetches the title-group controller. It must therefore run before UpdateWarGuildKillLossUI, which
 * fills the header, sizes and refills the list, and switches the empty state. Events from each
 * pooled item and from the two guild buttons are re-raised through this controller's public
 * events, so listeners subscribe here rather than on individual items.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarGuildKillLostUIController : UIControllerBase
    {
        /// <summary>
        /// Assigned in OnBindFiledsCompleted from the title group and null until then, so an update
        /// before binding has nothing to call.
        /// </summary>
        private WarBothSidesInfoUIController m_warBothSidesInfoUICtrl = null;
        public event Action<UIControllerBase, bool> EvenOnGuildIconClick;
        public event Action<UIControllerBase> EvenOnItemFilled;
        public event Action<bool> EventOnGuildNameClick;


        /// <summary>
        /// Serves both as the container asset key for the item prefab and as the pool name looked
        /// up in the object pool, so the two must match.
        /// </summary>
        const string KillLostAssetPath = "LostItemUIPrefab";

        /// <summary>
        /// State names applied to EmptyGroupStateCtrl, chosen by whether the list has any items.
        /// </summary>
        const string StateNormal = "Normal";
        const string StateEmpty = "Empty";

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/LeftSovereigntyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DefendGuildButton;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/RightSovereigntyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AttackGuildButton;

        [AutoBind("./ProgressOfABattleGroup/InDetailGroup/EmptyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController EmptyGroupStateCtrl;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TitleGroupGameObject;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildWarLossUIPrefabCommonUIStateController;

        [AutoBind("./ProgressOfABattleGroup/InDetailGroup/LossItemGrop/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemRoot;

        [AutoBind("./ProgressOfABattleGroup/InDetailGroup/LossItemGrop", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool LossItemGropEasyObjectPool;

        [AutoBind("./ProgressOfABattleGroup/InDetailGroup/LossItemGrop", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect LossItemGropLoopVerticalScrollRect;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/KillGroup/KillRightNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillRightNumberText;//进攻方得分

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/KillGroup/KillLeftNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillLeftNumberText;//防守方得分

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/KillGroup/Slider", AutoBindAttribute.InitState.NotInit, false)]
        public Slider Slider;

        public void UpdateWarGuildKillLossUI(GuildBattleReportInfo reportInfo, int scollItemTotalCount, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_warBothSidesInfoUICtrl.UpdateWarBothSidesInfo(reportInfo, resDict);
            // Both totals arrive as doubles; the attacker's goes to the right-hand text and the
            // defender's to the left.
            double attackerKillingLostBindMoney = reportInfo.m_attackerKillingLostBindMoney;
            double defenderKillingLostBindMoney = reportInfo.m_defenderKillingLostBindMoney;
            // The cast to ulong drops the fraction, so 1234.9 is formatted from 1234 before
            // abbreviation.
            KillRightNumberText.text = StringFormatUtil.ConvertCountToUnitString((ulong)attackerKillingLostBindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            KillLeftNumberText.text = StringFormatUtil.ConvertCountToUnitString((ulong)defenderKillingLostBindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            // Near-equal totals, including both zero, pin the slider to the middle, which also
            // keeps the division below from dividing by zero. Otherwise the slider shows the
            // defender's share: defender 300 and attacker 100 give 300 / 400 = 0.75.
            if (Math.Abs(attackerKillingLostBindMoney - defenderKillingLostBindMoney) < 0.00001)
                Slider.value = 0.5f;
            else
                Slider.value = (float)(defenderKillingLostBindMoney / (defenderKillingLostBindMoney + attackerKillingLostBindMoney));
            // The scroll rect only receives the item count; each cell's content is supplied when
            // its pooled item raises its fill event, which is forwarded as EvenOnItemFilled.
            LossItemGropLoopVerticalScrollRect.totalCount = scollItemTotalCount;
            LossItemGropLoopVerticalScrollRect.RefillCells();
            // A count of zero shows the Empty state, and any positive count shows Normal.
            EmptyGroupStateCtrl.SetToUIStateExtra(scollItemTotalCount > 0 ? StateNormal : StateEmpty, false, false);
        }

        /// <summary>
        /// Returns a process that plays the Show or Close state on the root state controller; the
        /// caller decides when to run it.
        /// </summary>
        public UIProcess GetGuildInfoPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(
                    GuildWarLossUIPrefabCommonUIStateController,
                    isShow ? "Show" : "Close",
                    isImmediateComplete,
                    allowToRefreshSameState
                )
            );
        }
        /// <summary>
        /// 设置面板位置
        /// </summary>
        /// <param name="position"></param>
        public void SetPanelPosition(Vector3 position)
        {
            this.gameObject.transform.position = position;
        }

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // 对象池创建
            GameObject prefab = this.GetAssetInContainer<GameObject>(KillLostAssetPath);
            GameObject poolObject = GameObject.Instantiate(prefab);
            PrefabControllerCreater.CreateAllControllers(poolObject);
            poolObject.transform.SetParent(this.ItemRoot, false);
            PoolInfo poolInfo = this.LossItemGropEasyObjectPool.GetPoolInfoByName(KillLostAssetPath);
            poolInfo.prefab = poolObject;
            // Subscribed before CreatePools so that objects created by that call get their events
            // wired.
            this.LossItemGropEasyObjectPool.EventOnPoolObjectCreated += this.OnPoolObjectCreat;
            this.LossItemGropEasyObjectPool.CreatePools();
            PrefabControllerCreater.CreateAllControllers(TitleGroupGameObject);
            // Expects the title group to carry a WarBothSidesInfoUIController once its controllers
            // have been created on the line above.
            m_warBothSidesInfoUICtrl = TitleGroupGameObject.GetComponent<WarBothSidesInfoUIController>();
            this.SetButtonClickListener(nameof(this.DefendGuildButton), this.OnDefendGuildNameClick);
            this.SetButtonClickListener(nameof(this.AttackGuildButton), this.OnAttackGuildNameClick);
            this.SetButtonClickListener(nameof(this.DefendGuildButton), this.OnDefendGuildNameClick);
            this.SetButtonClickListener(nameof(this.AttackGuildButton), this.OnAttackGuildNameClick);
        }

        private void OnPoolObjectCreat(string poolName, GameObject poolObject)
        {
            // Each pooled item is initialized once when created, and its icon-click and fill
            // events are routed back through this controller.
            WarGuildKillLostItemGroupUIController killLost = poolObject.GetComponent<WarGuildKillLostItemGroupUIController>();
            killLost.Init();
            killLost.EvenOnGuildIconClick += OnGuildIconClick;
            killLost.RegisterItemNeedFillEvent(OnItemFileed);
        }

        private void OnGuildIconClick(UIControllerBase ctrl, bool isLeft)
        {
            if (EvenOnGuildIconClick != null) EvenOnGuildIconClick(ctrl, isLeft);
        }

        private void OnItemFileed(UIControllerBase ctrl)
        {
            if (EvenOnItemFilled != null) EvenOnItemFilled(ctrl);
        }

        /// <summary>
        /// A defender name click is reported as true, while the attacker handler below reports
        /// false.
        /// </summary>
        private void OnDefendGuildNameClick(UIControllerBase ctrl)
        {
            if (EventOnGuildNameClick != null) EventOnGuildNameClick(true);
        }

        private void OnAttackGuildNameClick(UIControllerBase ctrl)
        {
            if (EventOnGuildNameClick != null) EventOnGuildNameClick(false);
        }
    }
}
