/*
 * Builds and refreshes a team panel that shows one row for the local player and a pooled set of
 * rows for the other members. Once binding completes, it loads a member-row prefab a single time
 * and keeps it as a hidden template; every row is a clone of that template. Each row is filled
 * from a TeamMemberUIItemInfo plus a resource dictionary. Clicks on the panel buttons and on the
 * row buttons are passed on unchanged through public events. OnBindFiledsCompleted must run before
 * either update method, because both clone the template.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamMainUIController : UIControllerBase
    {
        /// <summary>
        /// Per-member data built by the caller. This class reads the ship fields only when
        /// m_isInSpace is true, and it also hands the whole object to the row's SetCaptainIcon.
        /// </summary>
        public class TeamMemberUIItemInfo
        {
            /// <summary>
            /// 玩家Id
            /// </summary>
            public string m_gameUserId;

            /// <summary>
            /// 玩家角色头像路径
            /// </summary>
            public string m_characterIconPath;

            /// <summary>
            /// 玩家昵称
            /// </summary>
            public string m_characterName;

            /// <summary>
            /// 玩家角色等级
            /// </summary>
            public int m_characterLevel;

            /// <summary>
            /// 飞船头像路径
            /// </summary>
            public string m_shipIconPath;

            /// <summary>
            /// 飞船类型头像
            /// </summary>
            public string m_shipTypeIconPath;
            
            /// <summary>
            /// 飞船图标背景图
            /// </summary>
            public string m_shipBgIconPath;

            /// <summary>
            /// 飞船昵称
            /// </summary>
            public string m_shipName;
            
            /// <summary>
            /// 飞船类型的名称
            /// </summary>
            public string m_shipTypeName;

            /// <summary>
            /// 飞船的品阶
            /// </summary>
            public RankType m_shipRank;
            
            /// <summary>
            /// 当前飞船所处的位置恒星系名称
            /// </summary>
            public string m_solarSystemName;

            /// <summary>
            /// 是否在太空中（角色舱外状态）
            /// </summary>
            public bool m_isInSpace;

            /// <summary>
            /// 职业的图片路径
            /// </summary>
            public string m_professionIconPath;

            /// <summary>
            /// 行会的Id
            /// </summary>
            public uint m_guildId;

            /// <summary>
            /// 行会的编码
            /// </summary>
            public string m_guildCodeName;
        }
        /// <summary>
        /// The empty path binds this to the panel's own root object; CreatMainWondonEffectInfo uses
        /// its state controller for the open and close effect.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;

        [AutoBind("./TeamStarfieldInfo", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_teamStarfieldInfoButton;

        [AutoBind("./TeamStarfieldNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_teamStarfieldNameText;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./InviteButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_inviteButton;

        [AutoBind("./LeaveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_leaveTeamButton;

        [AutoBind("./SelfPlayerInfoRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_selfPlayerInfoTrans;

        [AutoBind("./OtherTeamPlayersInfoRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_otherTeamPlayersTrans;

        /// <summary>
        /// Parent of the hidden template clone only; real rows are placed under the self and
        /// other-member roots.
        /// </summary>
        [AutoBind("./TeamPlayerInfoItemTempRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_teamPlayerInfoItemTempTrans;

        /// <summary>
        /// Inactive clone of the row prefab, so that the asset is fetched from the container once
        /// and every later row is copied from this object.
        /// </summary>
        private GameObject m_teamPlayerInfoItemTempObj;
        /// <summary>
        /// Row for the local player, created on the first UpdateSelfTeamMemberUIInfo call and
        /// reused afterwards.
        /// </summary>
        private TeamMemberInfoItemUIController m_selfInfoUICtrl;
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            var itemPrefab = GetAssetInContainer<GameObject>("TeamMemberInfoItemUIPrefab");
            // Passing false to SetParent keeps the clone's local layout values relative to the new
            // UI parent instead of preserving its world position.
            var itemObj = UnityEngine.Object.Instantiate(itemPrefab);
            itemObj.transform.SetParent(m_teamPlayerInfoItemTempTrans, false);
            // Hidden so the template never shows; every row cloned from it is made active
            // explicitly.
            itemObj.SetActive(false);
            m_teamPlayerInfoItemTempObj = itemObj;

            SetButtonClickListener(nameof(m_closeButton), OnCloseButtonClick);
            SetButtonClickListener(nameof(m_inviteButton), OnInviteButtonClick);
            SetButtonClickListener(nameof(m_leaveTeamButton), OnLeaveTeamButtonClick);
            SetButtonClickListener(nameof(m_teamStarfieldInfoButton), OnTeamStarfieldInfoButtonClick);
        }

        /// <summary>
        /// Creates the self row lazily, then refreshes it on every call.
        /// </summary>
        public void UpdateSelfTeamMemberUIInfo(TeamMemberUIItemInfo info, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (m_selfInfoUICtrl == null)
            {
                var itemObj = UnityEngine.Object.Instantiate(m_teamPlayerInfoItemTempObj);
                itemObj.transform.SetParent(m_selfPlayerInfoTrans, false);
                itemObj.SetActive(true);
                // Controllers are created on the fresh clone first, because the lookup on the next
                // line reads the TeamMemberInfoItemUIController from it.
                PrefabControllerCreater.CreateAllControllers(itemObj);
                m_selfInfoUICtrl = itemObj.GetComponent<TeamMemberInfoItemUIController>();
                // Row events are wired only when the row is created, so calling this method
                // repeatedly never adds duplicate handlers.
                RegEventForTeamMemberUIItem(m_selfInfoUICtrl);
            }

            UpdateTeamMemberUIItemInfo(m_selfInfoUICtrl, info, resDict);
        }

        /// <summary>
        /// Pool of other-member rows; it only grows, and rows beyond the current team size stay in
        /// the list but are inactive.
        /// </summary>
        private List<TeamMemberInfoItemUIController> m_otherInfoUICtrlList = new List<TeamMemberInfoItemUIController>();
        /// <summary>
        /// Reuses pooled rows by index, creates new ones when the list is longer than the pool, and
        /// hides the rest. For example, with 4 pooled rows and 2 infos, rows 0 and 1 are refreshed
        /// and rows 2 and 3 are hidden; with 5 infos, rows 0 to 3 are reused and one row is
        /// created. An empty list hides every row.
        /// </summary>
        public void UpdateOtherTeamMemberUIInfoList(List<TeamMemberUIItemInfo> infoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < infoList.Count; i++)
            {
                TeamMemberInfoItemUIController itemCtrl = null;
                if (i < m_otherInfoUICtrlList.Count)
                {
                    itemCtrl = m_otherInfoUICtrlList[i];
                    // A reused row may have been hidden by an earlier, shorter list, so it is
                    // activated again here.
                    itemCtrl.gameObject.SetActive(true);
                }
                else
                {
                    var itemObj = UnityEngine.Object.Instantiate(m_teamPlayerInfoItemTempObj);
                    itemObj.transform.SetParent(m_otherTeamPlayersTrans, false);
                    itemObj.SetActive(true);
                    PrefabControllerCreater.CreateAllControllers(itemObj);
                    itemCtrl = itemObj.GetComponent<TeamMemberInfoItemUIController>();
                    RegEventForTeamMemberUIItem(itemCtrl);
                    m_otherInfoUICtrlList.Add(itemCtrl);
                }

                UpdateTeamMemberUIItemInfo(itemCtrl, infoList[i], resDict);
            }

            // Starts where the filled rows end, so only surplus rows are hidden.
            for (int i = infoList.Count; i < m_otherInfoUICtrlList.Count; i++)
            {
                m_otherInfoUICtrlList[i].gameObject.SetActive(false);
            }
        }

        public void SetStarfieldName(string name)
        {
            m_teamStarfieldNameText.text = name;
        }

        /// <summary>
        /// Picks the "Show" or "Close" state on the root state controller; the two false flags are
        /// passed to UIPlayingEffectInfo as they are.
        /// </summary>
        public UIPlayingEffectInfo CreatMainWondonEffectInfo(bool isShow)
        {
            return new UIPlayingEffectInfo(this.m_mainStateCtrl, isShow?"Show":"Close", false, false);
        }
        /// <summary>
        /// Drops every external subscriber first, so clearing the rows cannot raise events on them,
        /// then clears each row and finally the base. The row objects and the pool list are kept.
        /// </summary>
        public override void Clear()
        {
            EventOnCloseButtonClick = null;
            EventOnInviteButtonClick = null;
            EventOnLeaveTeamButtonClick = null;
            EventOnTeamStarfieldInfoButtonClick = null;
            EventOnTeamMemberInfoUICharacterInfoButtonClick = null;
            EventOnTeamMemberInfoUIMoveToPlayerPosButtonClick = null;
            EventOnTeamMemberInfoUIShipInfoButtonClick = null;
            EventOnTeamMemberInfoUISolarSystemInfoButtonClick = null;

            if (m_selfInfoUICtrl != null) m_selfInfoUICtrl.Clear();
            foreach (var itemCtrl in m_otherInfoUICtrlList)
            {
                itemCtrl.Clear();
            }

            base.Clear();
        }

        /// <summary>
        /// The clicked controller argument is ignored; the event is raised only if someone has
        /// subscribed.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }

        private void OnInviteButtonClick(UIControllerBase ctrl)
        {
            if (EventOnInviteButtonClick != null)
            {
                EventOnInviteButtonClick();
            }
        }

        private void OnLeaveTeamButtonClick(UIControllerBase ctrl)
        {
            if (EventOnLeaveTeamButtonClick != null)
            {
                EventOnLeaveTeamButtonClick();
            }
        }

        private void OnTeamStarfieldInfoButtonClick(UIControllerBase ctrl)
        {
            if (EventOnTeamStarfieldInfoButtonClick != null)
            {
                EventOnTeamStarfieldInfoButtonClick();
            }
        }

        /// <summary>
        /// The row handlers forward the clicked row's controller so that subscribers can tell which
        /// member was clicked.
        /// </summary>
        private void OnTeamMemberInfoUI_CharacterInfoButtonClick(TeamMemberInfoItemUIController ctrl)
        {
            if (EventOnTeamMemberInfoUICharacterInfoButtonClick != null)
            {
                EventOnTeamMemberInfoUICharacterInfoButtonClick(ctrl);
            }
        }

        private void OnTeamMemberInfoUI_ShipInfoButtonClick(TeamMemberInfoItemUIController ctrl)
        {
            if (EventOnTeamMemberInfoUIShipInfoButtonClick != null)
            {
                EventOnTeamMemberInfoUIShipInfoButtonClick(ctrl);
            }
        }

        private void OnTeamMemberInfoUI_SolarSystemInfoButtonClick(TeamMemberInfoItemUIController ctrl)
        {
            if (EventOnTeamMemberInfoUISolarSystemInfoButtonClick != null)
            {
                EventOnTeamMemberInfoUISolarSystemInfoButtonClick(ctrl);
            }
        }

        private void OnTeamMemberInfoUI_MoveToPlayerPosButtonClick(TeamMemberInfoItemUIController ctrl)
        {
            if (EventOnTeamMemberInfoUIMoveToPlayerPosButtonClick != null)
            {
                EventOnTeamMemberInfoUIMoveToPlayerPosButtonClick(ctrl);
            }
        }

        public event Action EventOnCloseButtonClick;
        public event Action EventOnInviteButtonClick;
        public event Action EventOnLeaveTeamButtonClick;
        public event Action EventOnTeamStarfieldInfoButtonClick;
        public event Action<TeamMemberInfoItemUIController> EventOnTeamMemberInfoUICharacterInfoButtonClick;
        public event Action<TeamMemberInfoItemUIController> EventOnTeamMemberInfoUIShipInfoButtonClick;
        public event Action<TeamMemberInfoItemUIController> EventOnTeamMemberInfoUISolarSystemInfoButtonClick;
        public event Action<TeamMemberInfoItemUIController> EventOnTeamMemberInfoUIMoveToPlayerPosButtonClick;

        /// <summary>
        /// Refreshes one row. Whether the row is the local player's is decided by comparing its
        /// reference to m_selfInfoUICtrl; the self row is assigned before its first refresh, so the
        /// comparison already holds then. m_isInSpace drives both the position state and the
        /// ship-existence setters.
        /// </summary>
        private void UpdateTeamMemberUIItemInfo(TeamMemberInfoItemUIController uiCtrl, TeamMemberUIItemInfo info, Dictionary<string, UnityEngine.Object> resDict)
        {
            uiCtrl.SetPlayerGameUserId(info.m_gameUserId);
            uiCtrl.SetSelfOrAnotherPlayer(uiCtrl == m_selfInfoUICtrl);
            uiCtrl.SetCaptainIcon(info, resDict);
            uiCtrl.SetCharacterPosState(info.m_isInSpace);
            uiCtrl.SetPlayerShipExistence(info.m_isInSpace);
            // The ship setter is skipped when the member is not in space, so a reused row keeps
            // whatever ship values it was last given.
            if (info.m_isInSpace)
            {
                // Each of the three sprites is looked up in resDict by its path; names, rank and
                // the dictionary itself are passed straight to the row.
                uiCtrl.SetShipInfo(CommonUIUtil.GetSpriteFromCache(resDict, info.m_shipIconPath, true), CommonUIUtil.GetSpriteFromCache(resDict, info.m_shipTypeIconPath, true), CommonUIUtil.GetSpriteFromCache(resDict, info.m_shipBgIconPath, true), info.m_shipName, info.m_shipTypeName, info.m_shipRank, resDict);
            }
            // The solar system name is set whether or not the member is in space.
            uiCtrl.SetSolarSystemName(info.m_solarSystemName);
        }

        /// <summary>
        /// Subscribes this panel to all four row events; it is called once per created row.
        /// </summary>
        private void RegEventForTeamMemberUIItem(TeamMemberInfoItemUIController uiCtrl)
        {
            uiCtrl.EventOnCharacterInfoButtonClick += OnTeamMemberInfoUI_CharacterInfoButtonClick;
            uiCtrl.EventOnMoveToPlayerPosButtonClick += OnTeamMemberInfoUI_MoveToPlayerPosButtonClick;
            uiCtrl.EventOnShipInfoButtonClick += OnTeamMemberInfoUI_ShipInfoButtonClick;
            uiCtrl.EventOnSolarSystemInfoButtonClick += OnTeamMemberInfoUI_SolarSystemInfoButtonClick;
        }
    }
}
