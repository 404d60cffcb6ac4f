/*
 * Fills one reusable icon cell, used in scroll lists, that shows either an NPC captain or a player
 * commander, and forwards its scroll-item events to the ScrollItemBaseUIController on the same
 * GameObject. Several SetCaptainInfo and SetCommanderInfo overloads take different data sources
 * and each resolves sprites through the caller's resource dictionary. Each then writes the level
 * text and picks named states on the CommonUIStateController fields. The shared flag
 * m_showBigLevelText is stored at the start of each fill and then decides which level text group
 * is written and which variant of every captain state name is sent. OnBindFiledsCompleted must run
 * before Init or any event registration, because those all go through m_scrollCtrl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Icon cell controller; IClickableScrollItem is met by delegating index and click or fill
    /// events to the scroll item component found after binding.
    /// </summary>
    public class CommonCaptainIconUIController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// Public, but overwritten in OnBindFiledsCompleted with the component on this GameObject,
        /// so an inspector value does not survive binding.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;

        /// <summary>
        /// AutoBind paths are relative to this object; "." binds the root itself, so the button and
        /// the select state controller live on the cell's root.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx IconButton;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_selectStateCtrl;

        [AutoBind("./CaptainIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainIcon;

        /// <summary>
        /// Main captain state controller; it receives the
        /// Normal/WorkState/ExpAdd/LevelUp/Commander/Malfunction names or their BigText variants.
        /// </summary>
        [AutoBind("./LvState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CaptainStateChangeEffectCtrl;

        /// <summary>
        /// Sub-state shown only while the captain is busy: wingman, delegating or working.
        /// </summary>
        [AutoBind("./LvState/CaptainState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CaptainWorkingStateCtrl; 
        [AutoBind("./LvState/CaptainState/WingManText/IndexText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WingManIndexText;

        /// <summary>
        /// Small and big level texts sit in separate groups; SetLevelText toggles the parent group
        /// of whichever one m_showBigLevelText selects.
        /// </summary>
        [AutoBind("./LvState/LvTextGroup/LvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelText;

        [AutoBind("./LvState/SmallCaptainLvTextGroup/LvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BigLevelText;

        /// <summary>
        /// Root of the experience bar; hidden when the level has no positive level-up cost or when
        /// a fill gives no experience data.
        /// </summary>
        [AutoBind("./LvState/ProgressBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ExpProgressBarRoot;

        [AutoBind("./LvState/ProgressBGImage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ExpProgressBar;

        [AutoBind("./RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image RankImage;

        [AutoBind("./ProfessionImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProfessionIcon;

        /// <summary>
        /// Overlay turned off by every SetCaptainInfo overload and turned on only by
        /// SetStrikeDestroyedState.
        /// </summary>
        [AutoBind("./StrikeResultState", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StrikeFailState;

        [AutoBind("./DiplomacyState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DiplomacyStateCtrl;

        /// <summary>
        /// State names that must match states defined on the bound CommonUIStateController objects;
        /// a name missing there would leave the cell in its previous state.
        /// </summary>
        string UIState_Normal = "UnSelect";
        string UIState_Selected = "Select";

        /// <summary>
        /// Each captain state has a BigText twin; the Get...State helpers pick between the pair
        /// from m_showBigLevelText.
        /// </summary>
        string CaptainState_Normal = "Normal";
        string CaptainState_WorkState = "WorkState";
        string CaptainState_ExpAdd = "ExpAdd";
        string CaptainState_LevelUp = "LevelUp";
        string CaptainState_Commander = "Commander";
        string CaptainState_Malfunction = "Malfunction";
        string CaptainState_MalfunctionWorking = "MalfunctionWorking";
        string CaptainState_NormalBigLevelText = "NormalBigText";
        string CaptainState_WorkStateBigLevelText = "WorkStateBigText";
        string CaptainState_ExpAddBigLevelText = "ExpAddBigText";
        string CaptainState_LevelUpBigLevelText = "LevelUpBigText";
        string CaptainState_CommanderBigLevelText = "CommanderBigText";
        string CaptainState_MalfunctionBigLevelText = "MalfunctionBigText";
        string CaptainState_MalfunctionWorkingBigLevelText = "MalfunctionWorkingBigText";

        /// <summary>
        /// Values sent to CaptainWorkingStateCtrl for a busy captain.
        /// </summary>
        string CaptainWorkState_WingMan = "Intervene";
        string CaptainWorkState_Working = "Working";
        string CaptainWorkState_Delegating = "Delegating";
        string CaptainWorkState_Standby = "Standby";

        /// <summary>
        /// Per-fill flag set first by every Set...Info overload; later calls such as SetExpAddState
        /// or SetLevelUpState reuse the value left by the last fill.
        /// </summary>
        bool m_showBigLevelText = false;

        /// <summary>
        /// Strings sent to DiplomacyStateCtrl; neutral and unknown states map to "Empty" instead.
        /// </summary>
        const string CharacterDiplomacyStateEnemy = "Enemy";
        const string CharacterDiplomacyStateFriend = "Friend";
        const string CharacterDiplomacyStateNeutral = "Neutral";

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place while the base binding
            // completion runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Looked up on this same GameObject, so the scroll item component must sit beside this
            // controller on the prefab.
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
        }

        public void Init(bool isCareItemClick = true)
        {
            // Hands this controller to the scroll item; isCareItemClick is passed through
            // unchanged to its Init.
            m_scrollCtrl.Init(this, isCareItemClick);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            // Subscribes directly to the scroll item's event, so registrations made before
            // OnBindFiledsCompleted would hit a missing component.
            m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {

        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // The index lives on the scroll item component, not on this controller.
            return m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            m_scrollCtrl.ItemIndex = itemIndex;
        }

        /// <summary>
        /// Fill from a live captain record; isHistoryInfo skips the busy/wingman logic and shows
        /// only normal or malfunction.
        /// </summary>
        public void SetCaptainInfo(NpcCaptainInfo captain, bool isHistoryInfo, bool isSelected, Dictionary<string, UnityEngine.Object> resDict,
            int wingmanIndex = -1, bool isBigLevelText = false)
        {
            // Stored before any level text or state name is chosen, since both read it.
            m_showBigLevelText = isBigLevelText;
            int resId = captain.m_staticInfo.m_resId;
            var talkRes = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            // The icon path combines the fixed character folder with the talker resource path
            // looked up from the captain's res id.
            string iconFullPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkRes.ResPath);
            // Sprites come from resDict, so the caller must have preloaded every path this method
            // asks for.
            CaptainIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconFullPath);

            ProfessionIcon.gameObject.SetActive(true);
            string profIconPath = NpcUIHelper.GetNpcProfessionIconResPath(captain.m_staticInfo.m_profession);
            ProfessionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, profIconPath);
            RankImage.gameObject.SetActive(true);
            var resPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(captain.m_staticInfo.m_subRank);
            RankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath);

            // Writes the level text and sizes the experience bar from the level's level-up cost.
            SetLevelInfo(captain.GetLevel(), captain.m_dynamicInfo.m_exp);

            if (!isHistoryInfo)
            {
                // Busy means on a delegate mission, working at a station, or given a wingman slot;
                // wingmanIndex -1 means no slot.
                if (captain.IsInDelegateMission() || captain.IsInStationWorking() || wingmanIndex != -1)
                {
                    // A busy captain with any ship needing repair gets the malfunction-working
                    // state instead of the plain work state.
                    if (IsCaptainHasShipNeedRepair(captain))
                    {
                        CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainMalfunctionWorkingState());
                    }
                    else
                    {
                        CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainWorkState());
                    }

                    // Sub-state priority is wingman, then delegating, then working; a wingman on a
                    // delegate mission still shows the wingman state.
                    if (wingmanIndex != -1)
                    {
                        CaptainWorkingStateCtrl.SetToUIStateExtra(CaptainWorkState_WingMan);
                        // The index is zero-based, so the label is one higher: wingmanIndex 0
                        // shows "1", 2 shows "3".
                        WingManIndexText.text = (wingmanIndex + 1).ToString();
                    }
                    else if (captain.IsInDelegateMission())
                    {
                        CaptainWorkingStateCtrl.SetToUIStateExtra(CaptainWorkState_Delegating);
                    }
                    else
                    {
                        CaptainWorkingStateCtrl.SetToUIStateExtra(CaptainWorkState_Working);
                    }
                }
                else if (IsCaptainHasShipNeedRepair(captain))
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainMalfunctionState());
                }
                else
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainNormalState());
                }
            }
            else
            {
                // History entries ignore missions and wingman slots; only repair need picks
                // malfunction over normal.
                if (IsCaptainHasShipNeedRepair(captain))
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainMalfunctionState());
                }
                else
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainNormalState());
                }
            }

            SetCaptianSelectState(isSelected);
            StrikeFailState.SetActive(false);
            // Captain fills from this overload hide the diplomacy marker altogether.
            UnityUtil.SetGameObjectActive(DiplomacyStateCtrl.gameObject, false);
        }

        /// <summary>
        /// Fill from a hired captain logic-block object; it has no history mode and ends by sending
        /// the given diplomacy state, Neutral by default.
        /// </summary>
        public void SetCaptainInfo(LBStaticHiredCaptain captain, bool isSelected, Dictionary<string, UnityEngine.Object> resDict,
            int wingmanIndex = -1, DiplomacyState diplomacyState = DiplomacyState.Neutral, bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            int resId = captain.GetResId();
            var talkRes = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            string iconFullPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkRes.ResPath);
            CaptainIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconFullPath);

            ProfessionIcon.gameObject.SetActive(true);
            string profIconPath = NpcUIHelper.GetNpcProfessionIconResPath(captain.GetProfession());
            ProfessionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, profIconPath);
            RankImage.gameObject.SetActive(true);
            var resPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(captain.GetSubRank());
            RankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath);

            // Experience comes from the captain object's getters; SetLevelInfo does the bar maths.
            SetLevelInfo(captain.GetLevel(), captain.GetExp());

            // Same busy test as the live-record overload: mission, station work, or a wingman slot
            // other than -1.
            if (captain.IsInDelegateMission()
                || captain.IsInStationWorking()
                || wingmanIndex != -1)
            {
                if (IsCaptainHasShipNeedRepair(captain))
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainMalfunctionWorkingState());
                }
                else
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainWorkState());
                }

                if (wingmanIndex != -1)
                {
                    CaptainWorkingStateCtrl.SetToUIStateExtra(CaptainWorkState_WingMan);
                    // Zero-based slot shown one higher, as in the other overload.
                    WingManIndexText.text = (wingmanIndex + 1).ToString();
                }
                else if (captain.IsInDelegateMission())
                {
                    CaptainWorkingStateCtrl.SetToUIStateExtra(CaptainWorkState_Delegating);
                }
                else
                {
                    CaptainWorkingStateCtrl.SetToUIStateExtra(CaptainWorkState_Working);
                }
            }
            else
            {
                if (IsCaptainHasShipNeedRepair(captain))
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainMalfunctionState());
                }
                else
                {
                    CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainNormalState());
                }
            }

            SetCaptianSelectState(isSelected);
            StrikeFailState.SetActive(false);
            // Maps the enum straight to a state name without checking the player context.
            SetDiplomacyState(diplomacyState);
        }

        /// <summary>
        /// Fill from static data only: the caller supplies the level and a destroyed flag, and no
        /// experience or selection data is used.
        /// </summary>
        public void SetCaptainInfo(NpcCaptainStaticInfo captain, int captainLevel, bool isDestoryed,
            Dictionary<string, UnityEngine.Object> resDict, bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            int resId = captain.m_resId;
            var talkRes = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
            string iconFullPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkRes.ResPath);
            CaptainIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconFullPath);

            ProfessionIcon.gameObject.SetActive(true);
            string profIconPath = NpcUIHelper.GetNpcProfessionIconResPath(captain.m_profession);
            ProfessionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, profIconPath);
            RankImage.gameObject.SetActive(true);
            var resPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(captain.m_subRank);
            RankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath);

            SetLevelText(captainLevel);
            // No experience is available here, so the bar is hidden rather than left at an earlier
            // fill's value.
            ExpProgressBarRoot.SetActive(false);

            // A destroyed captain reuses the malfunction state; otherwise normal.
            if (isDestoryed)
            {
                CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainMalfunctionState());
            }
            else
            {
                CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainNormalState());
            }

            // Unlike the other two captain fills, this one leaves the selection state as the
            // previous fill set it.
            StrikeFailState.SetActive(false);
            UnityUtil.SetGameObjectActive(DiplomacyStateCtrl.gameObject, false);
        }

        public void SetCaptianSelectState(bool isSelected)
        {
            // Maps true to "Select" and false to "UnSelect" on the root state controller.
            m_selectStateCtrl.SetToUIStateExtra(isSelected ? UIState_Selected : UIState_Normal);
        }

        public void SetStrikeDestroyedState()
        {
            StrikeFailState.SetActive(true);
        }

        public void SetExpAddState()
        {
            // Uses the BigText variant when the last fill asked for big level text.
            CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainExpAddState());
        }

        public void SetLevelUpState()
        {
            CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainLevelUpState());
        }

        public void SetToCommanderUIState()
        {
            CaptainStateChangeEffectCtrl.SetToUIStateExtra(GetCaptainCommanderState());
        }
        /// <summary>
        /// Commander fills start by switching to the commander state, then set avatar, profession,
        /// level text and a diplomacy state computed for the player.
        /// </summary>
        public void SetCommanderInfo(ChatInfo chatInfo, Dictionary<string, UnityEngine.Object> resDict
            , bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            // Called after m_showBigLevelText is stored so the matching Commander or
            // CommanderBigText state is chosen.
            SetToCommanderUIState();
            SetAvatarIcon(chatInfo.m_playerInfo.m_avatarId, resDict);
            SetPrefessionIcon(chatInfo.m_playerInfo.m_profession, resDict);
            SetLevelText(chatInfo.m_playerInfo.m_level);
            // The alliance id is passed as 0, and the user id lets the player's own entry be told
            // apart.
            SetDiplomacyState(chatInfo.m_playerInfo.m_guildId, 0, chatInfo.m_playerInfo.m_gameUserId);

        }

        /// <summary>
        /// Here the level is hidden unless showLevel is true; the PlayerSimpleInfo overload below
        /// defaults to showing it.
        /// </summary>
        public void SetCommanderInfo(PlayerSimplestInfo playerInfo, Dictionary<string, UnityEngine.Object> resDict
            , bool showLevel = false, bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            SetToCommanderUIState();
            SetAvatarIcon(playerInfo.m_avatarId, resDict);
            SetPrefessionIcon(playerInfo.m_profession, resDict);
            SetLevelText(playerInfo.m_level, showLevel);
            SetDiplomacyState(playerInfo.m_guildId, 0, playerInfo.m_gameUserId);
        }

        public void SetCommanderInfo(PlayerSimpleInfo playerInfo, Dictionary<string, UnityEngine.Object> resDict,
            bool showLevel = true, bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            SetToCommanderUIState();
            SetAvatarIcon(playerInfo.m_avatarId, resDict);
            SetPrefessionIcon(playerInfo.m_profession, resDict);
            SetLevelText(playerInfo.m_level, showLevel);
            SetDiplomacyState(playerInfo.m_guildId, 0, playerInfo.m_playerGameUserId);
        }

        /// <summary>
        /// Team member entries already carry resolved icon paths, so no avatar or profession lookup
        /// is done.
        /// </summary>
        public void SetCommanderInfo(TeamMainUIController.TeamMemberUIItemInfo playerInfo, Dictionary<string, UnityEngine.Object> resDict
            , bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            SetToCommanderUIState();
            CaptainIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, playerInfo.m_characterIconPath);
            ProfessionIcon.gameObject.SetActive(true);
            ProfessionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, playerInfo.m_professionIconPath);
            // Level text is hidden; the 0 only fills the hidden label.
            SetLevelText(0, false);
            SetDiplomacyState(playerInfo.m_guildId, 0, playerInfo.m_gameUserId);
        }

        public void SetCommanderInfo(KillRecordOpponentInfo info, Dictionary<string, UnityEngine.Object> resDict
            , bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            SetToCommanderUIState();
            SetAvatarIcon(info.m_playerAvatarId, resDict);
            SetPrefessionIcon(info.m_profession, resDict);
            // Kill-record opponents also show no level.
            SetLevelText(0, false);
            SetDiplomacyState(info.m_guildId, 0, info.m_playerGameUserId);
        }

        public void SetCommanderInfo(RankingPlayerBasicInfo info, Dictionary<string, UnityEngine.Object> resDict, bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            SetToCommanderUIState();
            SetAvatarIcon(info.m_avatarId, resDict);
            SetPrefessionIcon(info.m_profession, resDict);
            SetLevelText(info.m_level);
            SetDiplomacyState(info.m_guildId, 0, info.m_gameUserId);
        }

        /// <summary>
        /// Fill from raw values; diplomacy is given by the caller rather than computed from guild
        /// and user ids.
        /// </summary>
        public void SetCommanderInfo(int avatarId, ProfessionType profession, int level
            , Dictionary<string, UnityEngine.Object> resDict, DiplomacyState diplomacyState = DiplomacyState.Neutral
            , bool isBigLevelText = false)
        {
            m_showBigLevelText = isBigLevelText;
            SetToCommanderUIState();
            string resPath = CharacterUIHelper.GetSquareIconFromAvatarId(avatarId);
            CaptainIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath);
            ProfessionIcon.gameObject.SetActive(true);
            string profPath = NpcUIHelper.GetNpcProfessionIconResPath(profession);
            ProfessionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, profPath);
            // The level is always shown for this overload.
            SetLevelText(level, true);
            SetDiplomacyState(diplomacyState);
        }

        /// <summary>
        /// The bar's fill is exp divided by the level's LevelUpExp; for exp 250 and LevelUpExp 1000
        /// the fill is 0.25.
        /// </summary>
        public void SetLevelInfo(int level, long exp)
        {
            SetLevelText(level);

            // Level-up cost comes from the captain level config row for this level.
            var levelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(level);
            long curExp = exp;
            int maxLvExp = levelInfo.LevelUpExp;

            // A non-positive cost hides the bar, which also keeps the division below from dividing
            // by zero.
            if (maxLvExp > 0)
            {
                ExpProgressBarRoot.SetActive(true);
                // Multiplying by 1.0f makes the division floating point; integer division would
                // give 0 for any exp below the cost.
                ExpProgressBar.fillAmount = (curExp * 1.0f) / maxLvExp;
            }
            else
            {
                //满级
                ExpProgressBarRoot.SetActive(false);
            }
        }

        private void SetAvatarIcon(int avatarId, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Avatar ids map to a square icon path that must already be loaded in resDict.
            string resPath = CharacterUIHelper.GetSquareIconFromAvatarId(avatarId);
            CaptainIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath);
        }

        private void SetPrefessionIcon(ProfessionType profession, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Reactivates the profession icon in case an earlier use of this cell hid it.
            ProfessionIcon.gameObject.SetActive(true);
            string profPath = NpcUIHelper.GetNpcProfessionIconResPath(profession);
            ProfessionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, profPath);
        }

        /// <summary>
        /// Only the group chosen by m_showBigLevelText is toggled and written; the other group
        /// keeps whatever a previous fill left in it.
        /// </summary>
        private void SetLevelText(int level, bool showLevel = true)
        {
            if (m_showBigLevelText)
            {
                // showLevel hides or shows the whole parent group, not only the number.
                UnityUtil.SetGameObjectActive(BigLevelText.transform.parent.gameObject, showLevel);
                BigLevelText.text = level.ToString();
            }
            else
            {
                UnityUtil.SetGameObjectActive(LevelText.transform.parent.gameObject, showLevel);
                LevelText.text = level.ToString();
            }
        }

        /// <summary>
        /// True as soon as one listed available ship needs repair; an empty list gives false.
        /// </summary>
        private bool IsCaptainHasShipNeedRepair(NpcCaptainInfo captain)
        {
            foreach (var s in captain.m_dynamicInfo.m_availableShipList)
            {
                if (s.m_needRepair)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same check over the hired captain's ship list.
        /// </summary>
        private bool IsCaptainHasShipNeedRepair(LBStaticHiredCaptain captain)
        {
            foreach (var s in captain.GetShipList())
            {
                if (s.m_needRepair)
                {
                    return true;
                }
            }

            return false;
        }

        private void SetDiplomacyState(DiplomacyState state)
        {
            // Starts as "Empty" so enum values not listed below also clear the marker.
            string upperPath = "Empty";

            switch (state)
            {
                case DiplomacyState.Enemy:
                    upperPath = CharacterDiplomacyStateEnemy;
                    break;
                case DiplomacyState.Friend:
                    upperPath = CharacterDiplomacyStateFriend;
                    break;
                case DiplomacyState.Neutral:
                    upperPath = "Empty";
                    break;
            }

            DiplomacyStateCtrl.SetToUIStateExtra(upperPath);
        }

        /// <summary>
        /// Order matters: the player's own entry is caught first and shows nothing even though it
        /// would also match its own guild.
        /// </summary>
        private void SetDiplomacyState(uint guildId, uint allianceId, string userId)
        {
            GameManager gameMgr = GameManager.Instance;
            // Reads the current player through the GameManager singleton's context, cast to the
            // project's context type.
            ProjectXPlayerContext playerContext = gameMgr.PlayerContext as ProjectXPlayerContext;

            if (playerContext.m_gameUserId == userId)
            {
                DiplomacyStateCtrl.SetToUIStateExtra("Empty");
                return;
            }

            LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
            GuildClient selfGuild = lbGuild.GetSelfGuild();

            // A player with no guild has a null self guild and falls through to the diplomacy
            // calculation.
            if (selfGuild != null && selfGuild.GuildId == guildId)
            {
                // Same-guild players get the "Army" state, which is not produced by the enum
                // mapping above.
                DiplomacyStateCtrl.SetToUIStateExtra("Army");
                return;
            }

            LogicBlockDiplomacyClient lbDiplomacy = playerContext.GetLBDiplomacy() as LogicBlockDiplomacyClient;
            // Other players get a state from the diplomacy logic block, then go through the
            // enum-to-name mapping.
            var state = lbDiplomacy.CalcDiplomacyState(userId, guildId, allianceId);
            SetDiplomacyState(state);
        }

        /// <summary>
        /// Each Get...State helper returns the BigText name when m_showBigLevelText is set and the
        /// plain name otherwise.
        /// </summary>
        private string GetCaptainNormalState()
        {
            return m_showBigLevelText ? CaptainState_NormalBigLevelText : CaptainState_Normal;
        }

        private string GetCaptainWorkState()
        {
            return m_showBigLevelText ? CaptainState_WorkStateBigLevelText : CaptainState_WorkState;
        }

        private string GetCaptainExpAddState()
        {
            return m_showBigLevelText ? CaptainState_ExpAddBigLevelText : CaptainState_ExpAdd;
        }

        private string GetCaptainLevelUpState()
        {
            return m_showBigLevelText ? CaptainState_LevelUpBigLevelText : CaptainState_LevelUp;
        }

        private string GetCaptainCommanderState()
        {
            return m_showBigLevelText ? CaptainState_CommanderBigLevelText : CaptainState_Commander;
        }

        private string GetCaptainMalfunctionState()
        {
            return m_showBigLevelText ? CaptainState_MalfunctionBigLevelText : CaptainState_Malfunction;
        }

        private string GetCaptainMalfunctionWorkingState()
        {
            return m_showBigLevelText ? CaptainState_MalfunctionWorkingBigLevelText : CaptainState_MalfunctionWorking;
        }
    }
}
