/*
 * Shows a guild battle's ship losses: each side's lost ship count, a slider for the loss ratio,
 * and a recycled scroll list of loss items. OnBindFiledsCompleted does the setup: it builds the
 * loss item template for the object pool, loads the ship unit string, finds the both-sides info
 * controller and hooks the two guild buttons. UpdateWarShipLossUI relies on that setup having run.
 * Pooled items' ship icon clicks and fill requests, and the guild name clicks, are passed on
 * through this controller's public events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarShipLossUIController : UIControllerBase
    {
        private const string ShipLostAssetPath = "LostItemUIPrefab";
        /// <summary>
        /// {0} takes the ship count and {1} the unit string, drawn at size 18 by rich text; count 3
        /// with unit text U gives "3&lt;size=18&gt;U&lt;/size&gt;".
        /// </summary>
        private const string ShipLostString = @"{0}<size=18>{1}</size>";
        /// <summary>
        /// Loaded from the string table in OnBindFiledsCompleted; null before that.
        /// </summary>
        private string m_shipUnitString;

        private const string StateNormal = "Normal";
        private const string StateEmpty = "Empty";

        /// <summary>
        /// Taken from TitleGroupGameObject after its controllers are created; UpdateWarShipLossUI
        /// forwards the report to it.
        /// </summary>
        private WarBothSidesInfoUIController m_warBothSidesInfoUICtrl;

        /// <summary>
        /// Passes the clicked item controller, whether it is the left side, and the world position
        /// of the matching side dummy.
        /// </summary>
        public event Action<UIControllerBase, bool, Vector3> EvenOnShipIconClick;

        public event Action<UIControllerBase> EvenOnItemFilled;

        public event Action<bool> EventOnGuildNameClick;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/LeftSovereigntyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DefendGuildButton;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/RightSovereigntyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AttackGuildButton;

        [AutoBind("./ProgressOfABattleGroup/EmptyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController EmptyGroupStateCtrl;
        [AutoBind("./ProgressOfABattleGroup/TitleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TitleGroupGameObject;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildShipLossUIPrefabCommonUIStateController;

        [AutoBind("./ProgressOfABattleGroup/RightSimpleDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform RightSimpleDummy;

        [AutoBind("./ProgressOfABattleGroup/LeftSimpleDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform LeftSimpleDummy;

        [AutoBind("./ProgressOfABattleGroup/LossGroup/LossItemGroup/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemRoot;

        [AutoBind("./ProgressOfABattleGroup/LossGroup/LossItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool LossItemGroupEasyObjectPool;

        [AutoBind("./ProgressOfABattleGroup/LossGroup/LossItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect LossItemGroupLoopVerticalScrollRect;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/KillGroup/KillRightNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillRightNumberText;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/KillGroup/KillLeftNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillLeftNumberText;

        [AutoBind("./ProgressOfABattleGroup/TitleGroup/KillGroup/Slider", AutoBindAttribute.InitState.NotInit, false)]
        public Slider Slider;

        public void UpdateWarShipLossUI(GuildBattleReportInfo reportInfo, int scollItemTotalCount, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_warBothSidesInfoUICtrl.UpdateWarBothSidesInfo(reportInfo, resDict);

            // The right text shows attacker losses and the left text defender losses, matching the
            // right attack and left defend buttons.
            KillRightNumberText.text = string.Format(ShipLostString, reportInfo.m_attackerSelfLostShipCount, m_shipUnitString);
            KillLeftNumberText.text = string.Format(ShipLostString, reportInfo.m_defenderSelfLostShipCount, m_shipUnitString);

            // Equal counts, including both zero, give 0.5, which also keeps the division below
            // from dividing by zero.
            if (reportInfo.m_defenderSelfLostShipCount == reportInfo.m_attackerSelfLostShipCount)
            {
                Slider.value = 0.5f;
            }
            else
            {
                // The slider holds the defender's share of all losses, e.g. defender 3 and
                // attacker 1 give 3 / 4 = 0.75; the float cast stops integer division from giving
                // 0.
                Slider.value = (float)reportInfo.m_defenderSelfLostShipCount / (reportInfo.m_defenderSelfLostShipCount + reportInfo.m_attackerSelfLostShipCount);
            }
            // The new count must be set before RefillCells rebuilds the visible cells.
            LossItemGroupLoopVerticalScrollRect.totalCount = scollItemTotalCount;
            LossItemGroupLoopVerticalScrollRect.RefillCells();
            // A count of zero switches to the Empty state; any positive count switches to Normal.
            EmptyGroupStateCtrl.SetToUIStateExtra(scollItemTotalCount > 0 ? StateNormal : StateEmpty);
        }
         
        public UIProcess GetGuildInfoPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            // Builds the process without running it; it plays the root's "Show" or "Close" state.
            UIProcess uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(GuildShipLossUIPrefabCommonUIStateController, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState));
            
            return uiProcess;
        } 

        public void SetPanelPosition(Vector3 position)
        {
            gameObject.transform.position = position;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            var assetPrefab = GetAssetInContainer<GameObject>(ShipLostAssetPath);
            // The prefab instance is given its controllers and parented under ItemRoot, then used
            // as the pool's template, so pooled items are copies of this prepared instance.
            GameObject assetInstance = UnityEngine.Object.Instantiate(assetPrefab);
            PrefabControllerCreater.CreateAllControllers(assetInstance);
            assetInstance.transform.SetParent(ItemRoot, false);

            var poolInfo = LossItemGroupEasyObjectPool.GetPoolInfoByName(ShipLostAssetPath);
            poolInfo.prefab = assetInstance;
            // Subscribed before CreatePools, so objects made while the pools are created are also
            // set up.
            LossItemGroupEasyObjectPool.EventOnPoolObjectCreated += OnPoolObjectCreat;
            LossItemGroupEasyObjectPool.CreatePools();

            m_shipUnitString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnitShipString);

            // Controllers on the title group must exist before GetComponent can find
            // WarBothSidesInfoUIController.
            PrefabControllerCreater.CreateAllControllers(TitleGroupGameObject);
            m_warBothSidesInfoUICtrl = TitleGroupGameObject.GetComponent<WarBothSidesInfoUIController>();

            SetButtonClickListener("DefendGuildButton", OnDefendGuildNameClick);
            SetButtonClickListener("AttackGuildButton", OnAttackGuildNameClick);
        }

        /// <summary>
        /// Runs once for each object the pool creates. Pooled objects are reused, so each item is
        /// initialized and subscribed only once.
        /// </summary>
        private void OnPoolObjectCreat(string poolName, GameObject poolObject)
        {
            var itemCtrl = poolObject.GetComponent<WarShipLostItemGroupUIController>();
            itemCtrl.Init();
            itemCtrl.EvenOnShipIconClick += OnShipIconClick;
            itemCtrl.RegisterItemNeedFillEvent(OnItemFileed);
        }

        private void OnShipIconClick(UIControllerBase ctrl, bool isLeft)
        {
            if(EvenOnShipIconClick!=null)
            {
                // isLeft picks the left dummy's position; otherwise the right dummy's position is
                // used.
                EvenOnShipIconClick(ctrl, isLeft, isLeft ? LeftSimpleDummy.position:RightSimpleDummy.position);
            }
        }

        private void OnItemFileed(UIControllerBase ctrl)
        {
            if(EvenOnItemFilled != null)
            {
                EvenOnItemFilled(ctrl);
            }
        }

        private void OnDefendGuildNameClick(UIControllerBase ctrl)
        {
            if(EventOnGuildNameClick != null)
            {
                // true marks the defending guild; the attack handler below passes false.
                EventOnGuildNameClick(true);
            }
        }

        private void OnAttackGuildNameClick(UIControllerBase ctrl)
        {
            if (EventOnGuildNameClick != null)
            {
                EventOnGuildNameClick(false);
            }
        }
    }
}
