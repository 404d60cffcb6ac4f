/*
 * Fills one ranking row from a stat record and reports clicks on its portrait. UpdateItemInfo
 * stores the record in m_statInfo, and OnPlayerIconButtonClick later hands that record, together
 * with this row, to EventOnPlayerIconClick. OnBindFiledsCompleted hooks the button to that handler
 * once the bound fields are set. A click before the first UpdateItemInfo raises nothing, because
 * m_statInfo is still null.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One row of a guild battle's personal kill ranking: the rank, the player's portrait, name
    /// and guild, the kill count and the value destroyed and lost. Clicking the portrait asks for
    /// the player's info, shown at TipDummy.
    /// </summary>
    public class WarPersonalKillItemUIController : UIControllerBase
    {
        [AutoBind("./RankText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RankText;
        [AutoBind("./PlayerIconButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PlayerIconButton;
        [AutoBind("./PlayerIconButton/PlayerIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image PlayerIconImage;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        [AutoBind("./KillCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillCountText;
        [AutoBind("./KillingLostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KillingLostText;
        [AutoBind("./SelfLostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SelfLostText;
        [AutoBind("./TipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TipDummy;

        public event Action<GuildBattlePlayerKillLostStatInfo, UIControllerBase> EventOnPlayerIconClick;

        /// <summary>
        /// Holds the record currently on display, so a click reports the player that is shown; each
        /// UpdateItemInfo call replaces it.
        /// </summary>
        private GuildBattlePlayerKillLostStatInfo m_statInfo;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The listener is added here, after the base call, when the AutoBind fields such as
            // PlayerIconButton have been assigned.
            PlayerIconButton.onClick.AddListener(OnPlayerIconButtonClick);
        }

        /// <summary>
        /// The portrait is looked up in resDict, so the caller loads it beforehand.
        /// </summary>
        public void UpdateItemInfo(int rank, GuildBattlePlayerKillLostStatInfo statInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Saved first, so a later portrait click refers to this record and not to the one
            // shown before.
            m_statInfo = statInfo;
            // The rank comes from the caller and is not read from statInfo.
            RankText.text = rank.ToString();
            PlayerSimplestInfo player = statInfo.m_playerInfo;
            // The square icon's resource name comes from the avatar id and is looked up in
            // resDict; the caller must have loaded it into resDict beforehand.
            PlayerIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, CharacterUIHelper.GetSquareIconFromAvatarId(player.m_avatarId), true);
            NameText.text = CharacterUIHelper.GetPlayerFullName(player.m_name, player.m_guildCodeName);
            KillCountText.text = statInfo.m_killingCount.ToString();
            // "N0" groups digits and drops decimals, so 1234567 shows as "1,234,567" under an
            // en-US culture; the separator follows the current culture.
            KillingLostText.text = statInfo.m_killingLostBindMoney.ToString("N0");
            SelfLostText.text = statInfo.m_selfLostBindMoney.ToString("N0");
        }

        private void OnPlayerIconButtonClick()
        {
            // Nothing is raised when no record has been set yet or when no handler is subscribed.
            if (m_statInfo != null && EventOnPlayerIconClick != null)
            {
                EventOnPlayerIconClick(m_statInfo, this);
            }
        }
    }
}
