/*
 * Drives the battle-pass main screen's title bar. Once the AutoBind fields are filled,
 * OnBindFiledsCompleted sets up the three currency groups, caches their
 * TitleMoneyGroupUIController components and routes each group's add-currency click out through
 * EventOnAddMoneyClick. UpdateView then refreshes all three groups from one shared resource
 * dictionary, each with a fixed currency type. The tab and level-purchase controller fields are
 * public and are not assigned in this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BattlePassMainUIController : UIControllerBase
    {
        public event Action<CurrencyType> EventOnAddMoneyClick;
        public BattlePassMainTabRewardUIController m_TabRewardUIController;
        public BattlePassMainTabChallangeUIController m_TabChallangeUIController;
        public BattlePassMainLevelPurchaseUIController m_LevelPurchaseUIController;
        /// <summary>
        /// Null until OnBindFiledsCompleted runs, so UpdateView must not be called before binding
        /// completes.
        /// </summary>
        public TitleMoneyGroupUIController m_IRMoneyCtrl = null;
        public TitleMoneyGroupUIController m_SMoneyCtrl = null;
        public TitleMoneyGroupUIController m_CMoneyCtrl = null;

        // 菜单相关
        [AutoBind("./TitleBGImage/BackButton")]
        public ButtonEx BackButton;

        [AutoBind("./TitleBGImage/MoneyGroup/IRMoneyGroup")]
        public GameObject IRMoneyGameObj;

        [AutoBind("./TitleBGImage/MoneyGroup/SMoneyGroup")]
        public GameObject SMoneyGameObj;

        [AutoBind("./TitleBGImage/MoneyGroup/CMoneyGroup")]
        public GameObject CMoneyGameObj;
        
        [AutoBind("./Main/ButtonGroup/RewardButton")]
        public ButtonEx RewardButton;
        /// <summary>
        /// Bound to the same path as RewardButton, so the button and its tab state component come
        /// from one object. ChallengeButton pairs with its state component the same way.
        /// </summary>
        [AutoBind("./Main/ButtonGroup/RewardButton")]
        public CommonUIStateController RewardButtonTabUIState;
        
        [AutoBind("./Main/ButtonGroup/ChallengeButton")]
        public ButtonEx ChallengeButton;
        [AutoBind("./Main/ButtonGroup/ChallengeButton")]
        public CommonUIStateController ChallengeButtonTabUIState;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // MoneyGroup
            PrefabControllerCreater.CreateAllControllers(IRMoneyGameObj);
            m_IRMoneyCtrl = IRMoneyGameObj.GetComponent<TitleMoneyGroupUIController>();
            m_IRMoneyCtrl.EventOnAddCurrencyBtnClick += OnAddMoneyBtnClick;

            PrefabControllerCreater.CreateAllControllers(SMoneyGameObj);
            m_SMoneyCtrl = SMoneyGameObj.GetComponent<TitleMoneyGroupUIController>();
            m_SMoneyCtrl.EventOnAddCurrencyBtnClick += OnAddMoneyBtnClick;

            PrefabControllerCreater.CreateAllControllers(CMoneyGameObj);
            m_CMoneyCtrl = CMoneyGameObj.GetComponent<TitleMoneyGroupUIController>();
            m_CMoneyCtrl.EventOnAddCurrencyBtnClick += OnAddMoneyBtnClick;
        }
        
        /// <summary>
        /// All three groups share this handler, so the CurrencyType argument is what tells the
        /// listener which group was clicked.
        /// </summary>
        private void OnAddMoneyBtnClick(CurrencyType type)
        {
            // With no subscriber the click is dropped without error.
            EventOnAddMoneyClick?.Invoke(type);
        }
        
        /// <summary>
        /// Maps C to BindMoney, S to TradeMoney and IR to RealMoney, passing the same resData to
        /// each group.
        /// </summary>
        public void UpdateView(Dictionary<string, Object> resData)
        {
            m_CMoneyCtrl.UpdateView(CurrencyType.CurrencyType_BindMoney, resData);
            m_SMoneyCtrl.UpdateView(CurrencyType.CurrencyType_TradeMoney, resData);
            m_IRMoneyCtrl.UpdateView(CurrencyType.CurrencyType_RealMoney, resData);
        }
    }
}
