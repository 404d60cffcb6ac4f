/*
 * Drives one row of a scrolling diplomacy list that shows a player, a guild or an alliance. After
 * field binding, OnBindFiledsCompleted builds the captain icon and two logo widgets from container
 * assets, and Init must then run to wire the scroll item, relation toggles and buttons to this
 * controller. Each fill goes through UpdateItemInfo, which stores the DiplomacyItemInfo, switches
 * the root state by item type, picks the info layout (remove, set relation, same organization or
 * self) and fills texts, icons and relation badges. Toggle and button input leaves as the three
 * public events, while item click and fill requests pass through to the ScrollItemBaseUIController
 * on the same object.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Implements the scroll item interfaces by delegating index, click and fill events to
    /// m_scrollCtrl; the last item shown is kept so IsSameDiplomacyItem can compare against it.
    /// </summary>
    public class DiplomacyItemUIController : UIControllerBase, IClickableScrollItem, IClickable,
        IScrollItem
    {
        /// <summary>
        /// Set on every UpdateItemInfo call and null until the first one, which makes
        /// IsSameDiplomacyItem return false for a row that was never filled.
        /// </summary>
        private DiplomacyItemInfo m_diplomacyItemInfo;
        /// <summary>
        /// Captured once at bind time, before any code swaps the region icon, so SetLanguageType
        /// can put the prefab's sprite back after an error icon was shown.
        /// </summary>
        private Sprite m_regionDefaultSprite;
        /// <summary>
        /// Although public, it is overwritten in OnBindFiledsCompleted with the
        /// ScrollItemBaseUIController found on this same GameObject.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;
        public CommonCaptainIconUIController m_captainIconUICtrl;
        public GuildLogoController m_guildLogoUICtrl;
        /// <summary>
        /// Holds a clone of the guild logo widget placed under m_allianceLogoDummy; alliance rows
        /// draw into it, guild rows into m_guildLogoUICtrl.
        /// </summary>
        public GuildLogoController m_allianceLogoUICtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./ItemInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_itemInfoStateCtrl;

        [AutoBind("./Title", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_title;

        [AutoBind("./ItemInfo/PlayerIconDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_playerIconDummy;

        [AutoBind("./ItemInfo/GuildLogoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_guildLogoDummy;

        [AutoBind("./ItemInfo/AllianceLogoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_allianceLogoDummy;

        [AutoBind("./ItemInfo/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameText;

        [AutoBind("./ItemInfo/EvaluateScore/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_characterEvaluateScore;

        [AutoBind("./ItemInfo/RelativeOrganization/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_relativeOrganizationText;

        [AutoBind("./ItemInfo/RelativeOrganization", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_relativeOrganizationStateCtrl;

        [AutoBind("./ItemInfo/Member/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_memberCountText;

        [AutoBind("./ItemInfo/Country/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_regionNameText;

        [AutoBind("./ItemInfo/Country/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_regionIconImage;

        [AutoBind("./ItemInfo/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_removeButton;

        /// <summary>
        /// Bound to the same object as m_removeButton: the Button takes the click, and this state
        /// controller switches it between Normal and Gray by permission.
        /// </summary>
        [AutoBind("./ItemInfo/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_removeButtonStateCtrl;

        [AutoBind("./ItemInfo/RelationGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_relationSetStateCtrl;

        [AutoBind("./ItemInfo/RelationGroup/Friend", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_friendToggle;

        [AutoBind("./ItemInfo/RelationGroup/Neutral", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_neutralToggle;

        [AutoBind("./ItemInfo/RelationGroup/Enemy", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_enemyToggle;

        /// <summary>
        /// Its click raises EventOnGuildDiplomacyNoPermissionButtonClick with this row as sender.
        /// </summary>
        [AutoBind("./ItemInfo/RelationGroup/NoPermission", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_noPermissionButton;

        [AutoBind("./ItemInfo/RelationshipImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_relationshipImageStateCtrl;

        /// <summary>
        /// Receives one of the Neutral, Friend, Enemy, SameGuild or SameAlliance states chosen in
        /// SetExtraItemInfo.
        /// </summary>
        [AutoBind("./ItemInfo/GuildDiplomacyState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildDiplomacyStateCtrtl;

        /// <summary>
        /// These strings are state names handed to the state controllers through SetToUIStateExtra;
        /// the first three pick the root layout by item type, the next four pick the ItemInfo
        /// layout.
        /// </summary>
        private const string ItemStatePlayer = "Player";
        private const string ItemStateGuild = "Guild";
        private const string ItemStateAlliance = "Alliance";
        private const string ItemInfoStateRemove = "Remove";
        private const string ItemInfoStateSetRelation = "SetRelation";
        private const string ItemInfoStateSameOrganization = "SameOrganization";
        private const string ItemInfoStateSelf = "Self";
        private const string StateNormal = "Normal";
        private const string StateGray = "Gray";
        /// <summary>
        /// Keys for GetAssetInContainer in OnBindFiledsCompleted; the guild logo asset serves both
        /// the guild and the alliance logo slot.
        /// </summary>
        private const string AssetPathCommonCaptain = "CommonCaptainUIPrefab";
        private const string AssetPathCommonGuildLogo = "CommonGuildLogo";
        private const string StateEnemy = "Enemy";
        private const string StateFriend = "Friend";
        private const string StateNeutral = "Neutral";
        private const string StateSameGuild = "SameGuild";
        private const string StateSameAlliance = "SameAlliance";

        /// <summary>
        /// Raised with the state whose toggle just turned on; a toggle turning off raises nothing.
        /// </summary>
        public event Action<UIControllerBase, DiplomacyState> EventOnToggleSelect;

        public event Action<UIControllerBase> EventOnGuildDiplomacyRemoveButtonClick;

        public event Action<UIControllerBase> EventOnGuildDiplomacyNoPermissionButtonClick;

        /// <summary>
        /// Runs once the AutoBind fields are filled and must finish before Init, which uses
        /// m_scrollCtrl and m_captainIconUICtrl created here.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place when the base method runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_regionDefaultSprite = m_regionIconImage.sprite;
            // The asset is cloned, parented with worldPositionStays false so it takes the dummy's
            // local layout, then given its controllers before GetComponent reads one.
            GameObject captainIcon = GetAssetInContainer(AssetPathCommonCaptain) as GameObject;
            GameObject characterIcon = UnityEngine.Object.Instantiate(captainIcon);
            characterIcon.transform.SetParent(m_playerIconDummy, false);
            PrefabControllerCreater.CreateAllControllers(characterIcon);
            m_captainIconUICtrl = characterIcon.GetComponent<CommonCaptainIconUIController>();

            GameObject guildLogoAssetObject =
                GetAssetInContainer(AssetPathCommonGuildLogo) as GameObject;
            GameObject guildLogoObject =
                UnityEngine.Object.Instantiate(guildLogoAssetObject);
            guildLogoObject.transform.SetParent(m_guildLogoDummy, false);
            PrefabControllerCreater.CreateAllControllers(guildLogoObject);
            m_guildLogoUICtrl = guildLogoObject.GetComponent<GuildLogoController>();
            // Cloned from the finished guild logo instance rather than the asset, and its
            // GuildLogoController is read straight off the clone.
            GameObject allianceLogoObject =
                UnityEngine.Object.Instantiate(guildLogoObject);
            allianceLogoObject.transform.SetParent(m_allianceLogoDummy, false);
            m_allianceLogoUICtrl = allianceLogoObject.GetComponent<GuildLogoController>();
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
        }

        /// <summary>
        /// Call once per controller: each call adds another listener to every toggle and button, so
        /// a second call would make each click raise its event twice.
        /// </summary>
        public void Init()
        {
            m_scrollCtrl.Init(this);
            m_captainIconUICtrl.Init(false);
            m_friendToggle.onValueChanged.AddListener(OnFriendToggleValueChange);
            m_neutralToggle.onValueChanged.AddListener(OnNeutralToggleValueChange);
            m_enemyToggle.onValueChanged.AddListener(OnEnemyToggleValueChange);
            m_removeButton.onClick.AddListener(OnItemRemoveButtonClick);
            m_noPermissionButton.onClick.AddListener(OnNoPermissionRemoveButtonClick);
        }

        /// <summary>
        /// Subscribers receive this row's controller when the scroll item reports a click; the
        /// need-fill pair below works the same way for fill requests.
        /// </summary>
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The index lives on the scroll controller, so the row and the list read and write one
        /// shared value.
        /// </summary>
        public int GetItemIndex()
        {
            return m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollCtrl.ItemIndex = index;
        }

        /// <summary>
        /// The as-cast yields null if the game's player context is of another type; player rows and
        /// non-guild diplomacy in SetExtraItemInfo dereference it.
        /// </summary>
        public ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// resDict supplies cached sprites for logos, commander icon and error icon. selfGuildId
        /// and selfAllianceId identify the viewer's own organizations, hasPromissionDiplomacyUpdate
        /// grays the remove button or relation toggles, and isGuildDiplomacy decides the player
        /// same-organization check and whether SetExtraItemInfo looks up a relation.
        /// </summary>
        public void UpdateItemInfo(DiplomacyItemInfo diplomacyItemInfo, bool isSearchResult,
            Dictionary<string, UnityEngine.Object> resDict, uint selfGuildId = 0,
            uint selfAllianceId = 0,
            bool hasPromissionDiplomacyUpdate = true, bool isGuildDiplomacy = true)
        {
            m_diplomacyItemInfo = diplomacyItemInfo;
            m_title.gameObject.SetActive(diplomacyItemInfo.ShowTitle);
            switch (diplomacyItemInfo.DiplomacyItemType)
            {
                // An alliance row counts as the viewer's own when its id equals selfAllianceId;
                // the leader guild's code and name fill the related organization line.
                case DiplomacyItemType.Alliance:
                    m_stateCtrl.SetToUIStateExtra(ItemStateAlliance);
                    AllianceBasicInfo allianceInfo = diplomacyItemInfo.AllianceBasicInfo;
                    SetItemInfoState(isSearchResult, allianceInfo.m_allianceId == selfAllianceId,
                        diplomacyItemInfo.DiplomacyState, hasPromissionDiplomacyUpdate);
                    SetAllianceName(allianceInfo.m_name);
                    SetLanguageType(allianceInfo.m_languageType, resDict);
                    m_allianceLogoUICtrl.SetLogo(diplomacyItemInfo.AllianceBasicInfo.m_logoInfo,
                        resDict);
                    SetRelativeOrganizationName(allianceInfo.m_leaderGuildCode,
                        allianceInfo.m_leaderGuildName);
                    // Guild id 0 is passed, so only the alliance comparison in SetExtraItemInfo
                    // can match.
                    SetExtraItemInfo(isGuildDiplomacy, null, 0, allianceInfo.m_allianceId,
                        selfGuildId,
                        selfAllianceId);
                    break;
                // Guild rows show the code-prefixed name, the guild's alliance without a code, and
                // a member count against the configured maximum.
                case DiplomacyItemType.Guild:
                    m_stateCtrl.SetToUIStateExtra(ItemStateGuild);
                    GuildSimplestInfo guildInfo = diplomacyItemInfo.GuildSimplestInfo;
                    SetItemInfoState(isSearchResult, guildInfo.m_guild == selfGuildId,
                        diplomacyItemInfo.DiplomacyState, hasPromissionDiplomacyUpdate);
                    SetName(guildInfo.m_codeName, guildInfo.m_name);
                    SetRelativeOrganizationName(null, guildInfo.m_allianceName);
                    SetLanguageType(guildInfo.m_languageType, resDict);
                    SetMemberCount(guildInfo.m_memberCount);
                    m_guildLogoUICtrl.SetLogo(diplomacyItemInfo.GuildSimplestInfo.m_logoInfo,
                        resDict);
                    SetExtraItemInfo(isGuildDiplomacy, null, guildInfo.m_guild,
                        guildInfo.m_allianceId,
                        selfGuildId, selfAllianceId);
                    break;
                case DiplomacyItemType.Player:
                    m_stateCtrl.SetToUIStateExtra(ItemStatePlayer);
                    PlayerSimplestInfo playerInfo = diplomacyItemInfo.PlayerSimplestInfo;
                    // The viewer's own entry takes the Self layout and skips SetItemInfoState, so
                    // neither the remove button nor the relation toggles are set up for it.
                    if (PlayerCtx.m_gameUserId == playerInfo.m_gameUserId)
                    {
                        m_itemInfoStateCtrl.SetToUIStateExtra(ItemInfoStateSelf);
                    }
                    else
                    {
                        // For players, sharing the viewer's guild counts as the same organization
                        // only in guild diplomacy.
                        SetItemInfoState(isSearchResult,
                            isGuildDiplomacy && playerInfo.m_guildId == selfGuildId,
                            diplomacyItemInfo.DiplomacyState,
                            hasPromissionDiplomacyUpdate);
                    }

                    SetPlayerName(playerInfo.m_name, playerInfo.m_guildCodeName);
                    SetRelativeOrganizationName(playerInfo.m_guildCodeName,
                        playerInfo.m_guildName);
                    m_captainIconUICtrl.SetCommanderInfo(playerInfo, resDict, false);
                    SetEvaluateScore(playerInfo.m_evaluateScore);
                    SetExtraItemInfo(isGuildDiplomacy, playerInfo.m_gameUserId,
                        playerInfo.m_guildId,
                        playerInfo.m_allianceId, selfGuildId, selfAllianceId);
                    break;
            }

            // Runs after the switch for all three types, from the relation stored on the item.
            SetRelationshipImageState(diplomacyItemInfo.DiplomacyItemType,
                diplomacyItemInfo.DiplomacyState);
        }

        /// <summary>
        /// Setting isOn fires the toggle's onValueChanged when the value changes, so a fill can
        /// raise EventOnToggleSelect; a state outside these three cases leaves the toggles as they
        /// are.
        /// </summary>
        public void SetDiplomacyType(DiplomacyState type)
        {
            switch (type)
            {
                case DiplomacyState.Enemy:
                    m_enemyToggle.isOn = true;
                    break;
                case DiplomacyState.Friend:
                    m_friendToggle.isOn = true;
                    break;
                case DiplomacyState.Neutral:
                    m_neutralToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// Builds the badge state from type and relation, e.g. Guild with Friend gives
        /// GuildFriendly; every relation other than Enemy and Friend, None included, shows Neutral
        /// whatever the type.
        /// </summary>
        public void SetRelationshipImageState(DiplomacyItemType type, DiplomacyState state)
        {
            switch (state)
            {
                case DiplomacyState.Enemy:

                    switch (type)
                    {
                        case DiplomacyItemType.Alliance:
                            m_relationshipImageStateCtrl.SetToUIStateExtra("AllianceEnemy");
                            break;
                        case DiplomacyItemType.Guild:
                            m_relationshipImageStateCtrl.SetToUIStateExtra("GuildEnemy");
                            break;

                        case DiplomacyItemType.Player:
                            m_relationshipImageStateCtrl.SetToUIStateExtra("PlayerEnemy");
                            break;
                    }

                    break;

                case DiplomacyState.Friend:
                    switch (type)
                    {
                        case DiplomacyItemType.Alliance:
                            m_relationshipImageStateCtrl.SetToUIStateExtra("AllianceFriendly");
                            break;
                        case DiplomacyItemType.Guild:
                            m_relationshipImageStateCtrl.SetToUIStateExtra("GuildFriendly");
                            break;
                        case DiplomacyItemType.Player:
                            m_relationshipImageStateCtrl.SetToUIStateExtra("PlayerFriendly");
                            break;
                    }

                    break;

                default:
                    m_relationshipImageStateCtrl.SetToUIStateExtra(StateNeutral);
                    break;
            }
        }

        /// <summary>
        /// This and GetCharacterIconSize both read the captain icon created in
        /// OnBindFiledsCompleted, in world space.
        /// </summary>
        public Vector3 GetSimpleCharacterPos()
        {
            return m_captainIconUICtrl.transform.position;
        }

        public Vector2 GetCharacterIconSize()
        {
            return CommonUIUtil.GetRectTransformWorldSize(m_captainIconUICtrl.transform as
                RectTransform);
        }

        /// <summary>
        /// Two items match when both are non-null, share a type and carry the same id for it: game
        /// user id for players, guild id for guilds, alliance id for alliances.
        /// </summary>
        public bool IsSameDiplomacyItem(DiplomacyItemInfo item)
        {
            if (item == null || m_diplomacyItemInfo == null)
            {
                return false;
            }

            if (item.DiplomacyItemType != m_diplomacyItemInfo.DiplomacyItemType)
            {
                return false;
            }

            switch (item.DiplomacyItemType)
            {
                case DiplomacyItemType.Player:
                    return item.PlayerSimplestInfo.m_gameUserId ==
                        m_diplomacyItemInfo.PlayerSimplestInfo.m_gameUserId;
                case DiplomacyItemType.Guild:
                    return item.GuildSimplestInfo.m_guild ==
                        m_diplomacyItemInfo.GuildSimplestInfo.m_guild;
                case DiplomacyItemType.Alliance:
                    return item.AllianceBasicInfo.m_allianceId ==
                        m_diplomacyItemInfo.AllianceBasicInfo.m_allianceId;
            }

            return true;
        }

        /// <summary>
        /// Only non-guild diplomacy looks up a relation; guild diplomacy always ends in Neutral.
        /// The guild's relation to the given player, guild and alliance wins when it is Friend or
        /// Enemy; otherwise the row shows SameGuild, then SameAlliance, then Neutral.
        /// </summary>
        public void SetExtraItemInfo(bool isGuildDiplomacy, string playerUserId, uint guildId,
            uint allianceId, uint selfGuildId, uint selfAllianceId)
        {
            string state = StateNeutral;
            if (!isGuildDiplomacy)
            {
                DiplomacyState diplomacyState =
                    PlayerCtx.GetLBGuild().GetGuildDiplomacyState(
                        playerUserId, guildId, allianceId);
                switch (diplomacyState)
                {
                    case DiplomacyState.Friend:
                        state = StateFriend;
                        break;
                    case DiplomacyState.Enemy:
                        state = StateEnemy;
                        break;
                    case DiplomacyState.None:
                    case DiplomacyState.Neutral:
                        // The > 0 checks stop an id of 0 from matching; selfGuildId 12 with
                        // guildId 12 gives SameGuild, while selfGuildId 12, guildId 7,
                        // selfAllianceId 3, allianceId 3 gives SameAlliance.
                        if (selfGuildId > 0 && selfGuildId == guildId)
                        {
                            state = StateSameGuild;
                        }
                        else if (selfAllianceId > 0 && selfAllianceId == allianceId)
                        {
                            state = StateSameAlliance;
                        }

                        break;
                }
            }

            m_guildDiplomacyStateCtrtl.SetToUIStateExtra(state);
        }

        private void OnFriendToggleValueChange(bool isOn)
        {
            if (isOn)
            {
                if (EventOnToggleSelect != null)
                {
                    EventOnToggleSelect(this, DiplomacyState.Friend);
                }
            }
        }

        private void OnNeutralToggleValueChange(bool isOn)
        {
            if (isOn)
            {
                if (EventOnToggleSelect != null)
                {
                    EventOnToggleSelect(this, DiplomacyState.Neutral);
                }
            }
        }

        private void OnEnemyToggleValueChange(bool isOn)
        {
            if (isOn)
            {
                if (EventOnToggleSelect != null)
                {
                    EventOnToggleSelect(this, DiplomacyState.Enemy);
                }
            }
        }

        /// <summary>
        /// With no subscribers the click does nothing; the sender passed on is this row controller.
        /// </summary>
        private void OnItemRemoveButtonClick()
        {
            if (EventOnGuildDiplomacyRemoveButtonClick != null)
            {
                EventOnGuildDiplomacyRemoveButtonClick(this);
            }
        }

        private void OnNoPermissionRemoveButtonClick()
        {
            if (EventOnGuildDiplomacyNoPermissionButtonClick != null)
            {
                EventOnGuildDiplomacyNoPermissionButtonClick(this);
            }
        }

        /// <summary>
        /// Used for guild rows; code ABC and name Storm give [ABC]Storm.
        /// </summary>
        private void SetName(string codeName, string fullName)
        {
            m_nameText.text = string.Format("[{0}]{1}", codeName, fullName);
        }

        /// <summary>
        /// The combined player name format comes from CharacterUIHelper.
        /// </summary>
        private void SetPlayerName(string playerName, string codeName)
        {
            m_nameText.text = CharacterUIHelper.GetPlayerFullName(playerName, codeName);
        }

        private void SetAllianceName(string allianceName)
        {
            m_nameText.text = allianceName;
        }

        /// <summary>
        /// Both empty switches to the Empty state and leaves the old text; an empty code gives just
        /// the name, otherwise code ABC with name Storm gives [ABC]Storm.
        /// </summary>
        private void SetRelativeOrganizationName(string codeName, string organizationName)
        {
            if (string.IsNullOrEmpty(codeName) && string.IsNullOrEmpty(organizationName))
            {
                m_relativeOrganizationStateCtrl.SetToUIStateExtra("Empty");
            }
            else
            {
                m_relativeOrganizationStateCtrl.SetToUIStateExtra(StateNormal);
                m_relativeOrganizationText.text = string.IsNullOrEmpty(codeName)
                    ? organizationName
                    : string.Format("[{0}]{1}", codeName, organizationName);
            }
        }

        /// <summary>
        /// The language type's integer value keys the config lookup; a found entry shows its
        /// localized name, a missing one blanks the name and shows the error icon from resDict.
        /// </summary>
        private void SetLanguageType(GuildAllianceLanguageType languageType,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            var configInfo =
                ConfigDataLoader.GetConfigDataGuildAllianceLanguageTypeInfo((int) languageType);
            if (configInfo != null)
            {
                // On success the text changes, and the icon goes back to the prefab's own sprite.
                m_regionNameText.text =
                    StringTableProvider.GetStringInDefaultStringTable(configInfo.NameStrKey);
                m_regionIconImage.sprite = m_regionDefaultSprite;
            }
            else
            {
                m_regionNameText.text = string.Empty;
                m_regionIconImage.sprite =
                    CommonUIUtil.GetSpriteFromCache(resDict,
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error",
                        true);
            }
        }

        private void SetEvaluateScore(int score)
        {
            m_characterEvaluateScore.text = score.ToString();
        }

        /// <summary>
        /// The maximum is read from config on each call; a count of 23 with maximum M shows 23/M.
        /// </summary>
        private void SetMemberCount(int count)
        {
            var maxMemberCount = ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildMemberCountMax).Value;
            m_memberCountText.text = string.Format("{0}/{1}", count, maxMemberCount);
        }

        /// <summary>
        /// Outside search results the row is an existing entry and shows the remove button, normal
        /// or gray by permission; a search hit from the viewer's own organization gets a layout
        /// without controls; any other hit shows the relation toggles, grayed without permission
        /// and preset to the item's current state.
        /// </summary>
        private void SetItemInfoState(bool isSearch, bool isSameOrganization, DiplomacyState type,
            bool hasPromissionDiplomacyUpdate)
        {
            if (!isSearch)
            {
                m_itemInfoStateCtrl.SetToUIStateExtra(ItemInfoStateRemove);
                m_removeButtonStateCtrl.SetToUIStateExtra(hasPromissionDiplomacyUpdate
                    ? StateNormal
                    : StateGray);
            }
            else if (isSameOrganization)
            {
                m_itemInfoStateCtrl.SetToUIStateExtra(ItemInfoStateSameOrganization);
            }
            else
            {
                m_itemInfoStateCtrl.SetToUIStateExtra(ItemInfoStateSetRelation);
                m_relationSetStateCtrl.SetToUIStateExtra(hasPromissionDiplomacyUpdate
                    ? StateNormal
                    : StateGray);
                SetDiplomacyType(type);
            }
        }
    }
}
