/*
 * Displays one guild as a row of a scrollable list. It shows the guild's tag and name, member
 * count against a cap, faction text, alliance, base solar system and logo. It also offers a
 * go-to-guild button and join/apply buttons. UpdateGuildItemInfo stores the guild and two
 * callbacks, and the button handlers later call those callbacks with the guild's Guid.
 * OnBindFiledsCompleted must run before Init or any IClickableScrollItem member, because it
 * fetches the sibling scroll-item controller they all go through.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;



namespace EllaLio.ProjectX.Runtime.UI
{
    public class CreateOrSearchGuildItemUIController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// The guild currently shown; because rows are refilled, click handlers report whichever
        /// guild was passed last to UpdateGuildItemInfo.
        /// </summary>
        private ProGuildSimplestInfo m_guildInfo;

        private Action<uint> m_eventOnGotoGuildButtonClick;
        /// <summary>
        /// Receives the guild Guid plus a completion callback; calling it with true switches this
        /// row to the "Applied" state.
        /// </summary>
        private Action<uint, Action<bool>> m_eventOnItemClick;
        
        /// <summary>
        /// Assigned in OnBindFiledsCompleted from a component on this same GameObject, overwriting
        /// anything set in the inspector.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;
        /// <summary>
        /// Taken in OnBindFiledsCompleted from the GuildLogoController on m_iconObj; a missing
        /// component is only logged.
        /// </summary>
        public GuildLogoController m_iconCtrl;
        
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        
        /// <summary>
        /// Bound to the root path, so the row's own button opens the guild.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_gotoGuildButton;
        
        [AutoBind("./ArmyNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_armyNameText;

        [AutoBind("./PeopleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_peopleText;

        [AutoBind("./CounryText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_counryText;

        [AutoBind("./CounryImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_counryImage;

        [AutoBind("./AllianceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_allianceText;

        [AutoBind("./OfficeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_officeText;

        [AutoBind("./JoinButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_joinButton;

        [AutoBind("./ApplyForButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_applyForButton;

        [AutoBind("./SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        private GameObject m_iconObj;


        /// <summary>
        /// Overwrites every text field so a reused row shows only the new guild. When isApply is
        /// true, "Applied" wins over the join policy. The cap is used only as the denominator of
        /// the member count.
        /// </summary>
        public void UpdateGuildItemInfo(ProGuildSimplestInfo guildInfo, bool isApply,int guildMaxCount, Dictionary<string, Object> dynamicResDict,
            Action<uint> eventOnGotoGuildButtonClick,
            Action<uint, Action<bool>> eventOnItemClick,Dictionary<string,Object> dynamicResCacheDict)
        {
            m_guildInfo = guildInfo;
            m_eventOnGotoGuildButtonClick = eventOnGotoGuildButtonClick;
            m_eventOnItemClick = eventOnItemClick;

            //按钮状态
            if (isApply)
            {
                m_mainStateCtrl.SetToUIStateExtra("Applied", false, true);
            }
            else
            {
                // A join policy of 0 selects "Join"; any other value selects "Apply".
                m_mainStateCtrl.SetToUIStateExtra(m_guildInfo.GuildJoinPolicy == 0 ? "Join" : "Apply",false,true);
            }
            //数据填充
            m_armyNameText.text = string.Format("[{0}]{1}",
                m_guildInfo.CodeName, m_guildInfo.Name);
            // With 12 members and a cap of 50 this reads "12/50".
            m_peopleText.text = string.Format("{0}/{1}", m_guildInfo.MemberCount, guildMaxCount);
            //军团派系显示
            ConfigDataGuildAllianceLanguageTypeInfo guildAllianceInfo =
                ConfigDataLoader.GetConfigDataGuildAllianceLanguageTypeInfo(m_guildInfo.LanguageType);
            // When no config entry matches the language type, the text is cleared, so a reused row
            // does not keep another guild's value.
            if (guildAllianceInfo != null)
            {
                m_counryText.text = StringTableProvider.GetStringInDefaultStringTable(guildAllianceInfo.NameStrKey);
            }
            else
            {
                m_counryText.text = string.Empty;
            }
            
            // An AllianceId of 0 means no alliance, so a string-table text replaces the alliance
            // name.
            m_allianceText.text = m_guildInfo.AllianceId == 0 ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildAllianceIsNull): m_guildInfo.AllianceName;
            // When the base solar system id has no entry, the office text falls back to a
            // string-table text.
            GDBSolarSystemInfo gdbSolarSystemInfo = GDBDataLoader.GetGDBSolarSystemInfo(m_guildInfo.BaseSolaySystem);                
            m_officeText.text = gdbSolarSystemInfo != null ? StarMapUIHelper.GetSolarSystemName(gdbSolarSystemInfo):StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildOfficeIsNull);
            
            //logo表显示
            ProGuildLogoInfo logo = guildInfo.LogoInfo;
            if (logo != null)
            {
                // The logo is built from the cache dictionary argument, not from dynamicResDict.
                m_iconCtrl.SetPreview(logo.GetBgId(), logo.GetPaintingId(), logo.GetBgColor(), logo.GetPaintingColor(), dynamicResCacheDict, LogoHelper.LogoUsageType.Guild);
            }
            else
            {
                // With no logo info the logo is not updated, and the case is only logged.
                Debug.Log("<color=red>logoInfo == null</color>");
            }



        }
        /// <summary>
        /// Must follow binding, since m_scrollCtrl is only assigned in OnBindFiledsCompleted.
        /// </summary>
        public void Init()
        {
            m_scrollCtrl.Init(this);
        }

        private void OnGotoGuildButtonClick()
        {
            if (m_eventOnGotoGuildButtonClick != null)
            {
                // Uses the guild from the latest UpdateGuildItemInfo call.
                m_eventOnGotoGuildButtonClick(m_guildInfo.Guid);
            }
        }

        /// <summary>
        /// The join and apply buttons both land here. Whether the guild is joined directly or
        /// applied to is left to the callback. The row becomes "Applied" only when the callback
        /// reports true, and on false its state is unchanged.
        /// </summary>
        private void OnApplyButtonClick()
        {
            if (m_eventOnItemClick != null)
            {
                m_eventOnItemClick(m_guildInfo.Guid, (bo) =>
                {
                    if (bo)
                    {
                        m_mainStateCtrl.SetToUIStateExtra("Applied", false, true);
                    }
                });
            }


        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Fetched here rather than auto-bound, because the controller lives on this row's own
            // GameObject.
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
            m_iconCtrl = m_iconObj.GetComponent<GuildLogoController>();
            if (m_iconCtrl == null)
            {
                Debug.LogError("GuildLogoController m_iconCtrl == null");
            }

            m_gotoGuildButton.onClick.AddListener(OnGotoGuildButtonClick);
            // Both buttons share one handler; the state set in UpdateGuildItemInfo decides which
            // one the player sees.
            m_joinButton.onClick.AddListener(OnApplyButtonClick);
            m_applyForButton.onClick.AddListener(OnApplyButtonClick);
        }

        #region Implementation of IClickableScrollItem

        public int GetItemIndex()
        {
            // Index and events are kept on the scroll-item controller, which the list uses when
            // recycling rows.
            return m_scrollCtrl.ItemIndex;
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            // Registering the same handler twice adds it twice; each unregister call removes one
            // copy.
            m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void SetItemIndex(int index)
        {
            m_scrollCtrl.ItemIndex = index;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        #endregion
    }
}
