/*
 * Drives one wormhole entry in a menu. It fills a name label, six ship-type allow icons and a
 * recommended-level text from either a scene's wormhole gate or a wormhole star-group config
 * record. Clicks on its loss-warning button are forwarded to listeners together with the item
 * itself. The loss-warning child controller is fetched when bound fields complete, and
 * RegistAllEvent and Clear use it, so that step must run first. Both setters store their input,
 * redraw the detail panel through one shared helper and reset the warning button state.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WormholeMenuItemUIController : MenuItemUIControllerBase
    {
        /// <summary>
        /// Scene data last passed to SetWormholeMenuItemByGlobalSceneInfo; the config-based setter
        /// leaves it as it was, and Clear resets it to default.
        /// </summary>
        GlobalSceneInfo m_wormholeGateInfo;

        /// <summary>
        /// Star-group config shown now; null when the scene had no wormhole gate, or after Clear.
        /// </summary>
        ConfigDataWormholeStarGroupInfo m_wormholeConfInfo;

        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_wormholeNameText;

        [AutoBind("./Detail/JumpButton")]
        public Button m_jumpButton;

        [AutoBind("./Detail/JumpButton/BGImage")]
        public RectTransform m_jumpButtonShowArea;

        [AutoBind("./Detail/AllowIn/AllowInShipType/Frigate")]
        public CommonUIStateController m_allowInShipTypeFrigate;

        [AutoBind("./Detail/AllowIn/AllowInShipType/Destroyer")]
        public CommonUIStateController m_allowInShipTypeDestroyer;

        [AutoBind("./Detail/AllowIn/AllowInShipType/Cruiser")]
        public CommonUIStateController m_allowInShipTypeCruiser;

        [AutoBind("./Detail/AllowIn/AllowInShipType/BattleCruiser")]
        public CommonUIStateController m_allowInShipTypeBattleCruiser;

        [AutoBind("./Detail/AllowIn/AllowInShipType/BattleShip")]
        public CommonUIStateController m_allowInShipTypeBattleShip;

        [AutoBind("./Detail/AllowIn/AllowInShipType/IndustryShip")]
        public CommonUIStateController m_allowInShipTypeIndustryShip;

        [AutoBind("./Detail/AllowIn/LimitLevelValue")]
        public Text m_limitLv;

        [AutoBind("./Detail/AllowIn/RecommendLevelValue")]
        public Text m_recommendLv;

        [AutoBind("./Detail/AllowIn/AllowInShipType")]
        public ButtonEx m_allowInShipTypeButton;

        [AutoBind("./Detail/LossWarningButton")]
        public GameObject LossWarningButton;

        [AutoBind("./Detail/LossWarningButton/SafetyButton")]
        public RectTransform LossWarningPos;

        /// <summary>
        /// Built lazily by AllowInShipIconList; the order matters because index i is matched to
        /// ship type id i + 1.
        /// </summary>
        CommonUIStateController[] m_allowInShipIconList;

        LossWarningButtonUIController m_lossWarningButtonUICtrl;

        public event Action<bool, MenuItemUIControllerBase> EventOnLossWarningButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            // Looked up only while still null, so repeated binding keeps the controller found
            // first.
            if (m_lossWarningButtonUICtrl == null)
            {
                m_lossWarningButtonUICtrl = LossWarningButton.GetComponent<LossWarningButtonUIController>();
            }

            base.OnBindFiledsCompleted();
        }

        public override void RegistAllEvent()
        {
            m_lossWarningButtonUICtrl.RegistAllEvent();
            // Clicks from the child reach OnLossWarningButtonClick, which re-raises them with this
            // item attached.
            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += new Action<bool>(OnLossWarningButtonClick);
        }

        public override void Clear()
        {
            m_wormholeGateInfo = default(GlobalSceneInfo);

            m_wormholeConfInfo = null;

            m_lossWarningButtonUICtrl.Clear();

            base.Clear();
        }

        public void SetWormholeMenuItemByGlobalSceneInfo(GlobalSceneInfo wormholeSceneInfo)
        {
            m_wormholeGateInfo = wormholeSceneInfo;

            // The gate info is nullable and read through Value; without a gate, the name is
            // blanked and the config is cleared.
            if (wormholeSceneInfo.m_wormholeGateInfo != null)
            {
                m_wormholeNameText.text = SolarSystemUIHelper.GetGlobalSceneName(wormholeSceneInfo);
                m_wormholeConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWormholeStarGroupInfo(wormholeSceneInfo.m_wormholeGateInfo.Value.m_wormholeStarGroupId);
                SetCaptainShipInfoUIItemList(m_wormholeConfInfo);
            }
            else
            {
                m_wormholeConfInfo = null;
                m_wormholeNameText.text = string.Empty;
                // Passing null sets every ship icon to AllowIn and skips the level labels.
                SetCaptainShipInfoUIItemList(null);
            }

            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(true);
        }

        public void SetWormholeMenuItemByConfInfo(ConfigDataWormholeStarGroupInfo wormholeInfo)
        {
            m_wormholeConfInfo = wormholeInfo;
            // m_wormholeGateInfo is not touched here, so GetWormholeStargateSceneInfo can still
            // return scene data from an earlier call.
            m_wormholeNameText.text = SolarSystemUIHelper.GetWormholeStargroupName(m_wormholeConfInfo);
            SetCaptainShipInfoUIItemList(m_wormholeConfInfo);
    
            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(true);
        }

        public GlobalSceneInfo GetWormholeStargateSceneInfo()
        {
            return m_wormholeGateInfo;
        }

        public ConfigDataWormholeStarGroupInfo GetWormholeConfigStarGroupInfo()
        {
            return m_wormholeConfInfo;
        }


        private void SetCaptainShipInfoUIItemList(ConfigDataWormholeStarGroupInfo wormholeStargroupInfo)
        {
            // With no config, all six icons go to AllowIn and the method returns before the level
            // labels, so they keep their previous text.
            if (wormholeStargroupInfo == null)
            {
                for (int i = 0; i < AllowInShipIconList.Length; i++)
                {
                    AllowInShipIconList[i].SetToUIStateExtra("AllowIn", false, false, null);
                }
                return;
            }

            for (int i = 0; i < AllowInShipIconList.Length; i++)
            {
                // Ship type ids start at 1: Frigate at index 0 checks id 1, IndustryShip at index
                // 5 checks id 6. If ShipTypeLimit holds ids 1 and 3, Frigate and Cruiser show
                // AllowIn and the other four NotAllowIn.
                int shipTypeId = i + 1;
                bool findResult = wormholeStargroupInfo.ShipTypeLimit.Exists(e => (int)e == shipTypeId);
                AllowInShipIconList[i].SetToUIStateExtra((findResult) ? "AllowIn" : "NotAllowIn", false, false, null);
            }

            // The limit level label is blanked on this path; only the recommended level gets a
            // value.
            m_limitLv.text = string.Empty;

            // A string-table key is looked up by id and then resolved to format text whose
            // placeholder RecommendLevel fills; a format such as "Lv {0}" with 25 gives "Lv 25".
            var playerRecommendEnterLevelFormatStr = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_WormholeRecommendEnterLevel);
            var playerRecommendEnterLevelStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(playerRecommendEnterLevelFormatStr);
            m_recommendLv.text = string.Format(playerRecommendEnterLevelStr, wormholeStargroupInfo.RecommendLevel);
        }
        protected void OnLossWarningButtonClick(bool isDanger)
        {
            // With no listener the click is dropped.
            if (EventOnLossWarningButtonClick != null)
            {
                EventOnLossWarningButtonClick(isDanger, this);
            }
        }

        public override string GetMenuItemName()
        {
            // Returns the label text, so it is empty when set from a scene without a gate.
            return m_wormholeNameText.text;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.Wormhole;
        }

        public override Vector3 GetLossWarningButtonPos()
        {
            // Position and size both come from the SafetyButton child rect, not the
            // LossWarningButton root.
            return LossWarningPos.position;
        }

        public override Vector2 GetLossWarningButtonSize()
        {
            return CommonUIUtil.GetRectTransformWorldSize(LossWarningPos);
        }

        CommonUIStateController[] AllowInShipIconList
        {
            get
            {
                // Built on first use, after AutoBind has filled the six fields, and then reused.
                if (m_allowInShipIconList == null)
                {
                    m_allowInShipIconList = new CommonUIStateController[]
                    {
                        m_allowInShipTypeFrigate,
                        m_allowInShipTypeDestroyer,
                        m_allowInShipTypeCruiser,
                        m_allowInShipTypeBattleCruiser,
                        m_allowInShipTypeBattleShip,
                        m_allowInShipTypeIndustryShip,
                    };
                }

                return m_allowInShipIconList;
            }
        }
    }
}
