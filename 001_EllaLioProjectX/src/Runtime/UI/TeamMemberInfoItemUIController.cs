/*
 * Fills one member card from data the team panel prepares. SetPlayerGameUserId and
 * SetSelfOrAnotherPlayer record whom the card is for. SetCaptainIcon, SetShipInfo and
 * SetSolarSystemName write the texts and sprites. Three state controllers switch the card between
 * the self and other layouts, the in-space and in-station looks, and the ship and no-ship looks.
 * Captain and rank sprites come from the resource dictionary the panel passes in, while the ship
 * sprites arrive ready-made. Each click is turned into an event carrying this card, so one handler
 * can serve every card and read m_teamMemberGameUserId from it.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One member card of the team panel: the captain (icon, name, level, profession, guild), the
    /// ship the member flies when in space and the solar system the member is in. Its four
    /// buttons report the card itself, so the panel knows whose card was clicked.
    /// </summary>
    public class TeamMemberInfoItemUIController : UIControllerBase
    {
        /// <summary>
        /// Id of the member shown. Listeners read it from the card the event hands them, and Clear
        /// resets it to null.
        /// </summary>
        public string m_teamMemberGameUserId;
        /// <summary>
        /// Set together with the Self or Other state by SetSelfOrAnotherPlayer; false after Clear.
        /// </summary>
        public bool m_isSelfInfoItemUI;

        public event Action<TeamMemberInfoItemUIController> EventOnCharacterInfoButtonClick;
        public event Action<TeamMemberInfoItemUIController> EventOnShipInfoButtonClick;
        public event Action<TeamMemberInfoItemUIController> EventOnSolarSystemInfoButtonClick;
        public event Action<TeamMemberInfoItemUIController> EventOnMoveToPlayerPosButtonClick;

        /// <summary>
        /// State controller on the card's root, switched between "Self" and "Other".
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_itemStateCtrl;

        [AutoBind("./CharacterInfo/CharacterIconButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_characterInfoButton;
        [AutoBind("./CharacterInfo/CharacterIconButton/CharacterIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_characterIconImage;
        [AutoBind("./CharacterInfo/ProfessionIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_professionIconImage;
        [AutoBind("./CharacterInfo/CharacterNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_characterNameText;
        [AutoBind("./CharacterInfo/CharacterLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_characterLevelText;
        [AutoBind("./CharacterInfo/GuildCodeNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildCodeNameText;
        /// <summary>
        /// Switched between "InSpace" and "InStation" by SetCharacterPosState.
        /// </summary>
        [AutoBind("./CharacterInfo/PosState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_characterPosStateCtrl;

        /// <summary>
        /// Switched between "HasShip" and "NoShip" by SetPlayerShipExistence.
        /// </summary>
        [AutoBind("./ShipInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_shipInfoStateCtrl;
        [AutoBind("./ShipInfo/ShipIconButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_shipInfoButton;
        [AutoBind("./ShipInfo/ShipIconButton/ShipBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_shipBgImage;
        [AutoBind("./ShipInfo/ShipIconButton/ShipIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_shipIconImage;
        [AutoBind("./ShipInfo/ShipTypeIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_shipTypeIconImage;
        [AutoBind("./ShipInfo/ShipRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_shipRankImage;
        [AutoBind("./ShipInfo/ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_shipNameText;
        [AutoBind("./ShipInfo/ShipTypeNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_shipTypeNameText;

        [AutoBind("./SolarSystemInfo/SolarSystemInfoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_solarSystemInfoButton;
        [AutoBind("./SolarSystemInfo/SolarSystemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_solarSystemNameText;
        [AutoBind("./SolarSystemInfo/MoveToPlayerPosButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_moveToPlayerPosButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The four buttons map one to one onto the four card events.
            SetButtonClickListener(nameof(m_characterInfoButton), OnCharacterInfoButtonClick);
            SetButtonClickListener(nameof(m_shipInfoButton), OnShipInfoButtonClick);
            SetButtonClickListener(nameof(m_solarSystemInfoButton), OnSolarSystemInfoButtonClick);
            SetButtonClickListener(nameof(m_moveToPlayerPosButton), OnMoveToPlayerPosButtonClick);
        }

        public void SetPlayerGameUserId(string gameUserId)
        {
            m_teamMemberGameUserId = gameUserId;
        }

        /// <summary>
        /// The own card shows no "move to" button: the player is already there.
        /// </summary>
        public void SetSelfOrAnotherPlayer(bool isSelf)
        {
            m_isSelfInfoItemUI = isSelf;
            m_itemStateCtrl.SetToUIStateExtra(isSelf ? "Self" : "Other");
            // Hiding the button also stops its clicks, so the move-to event does not fire from a
            // card set to self.
            m_moveToPlayerPosButton.gameObject.SetActive(!isSelf);
        }

        public void SetCaptainIcon(TeamMainUIController.TeamMemberUIItemInfo info, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Only the character icon passes true as the extra argument to GetSpriteFromCache; the
            // profession icon uses the default.
            m_characterIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, info.m_characterIconPath, true);
            m_professionIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, info.m_professionIconPath);
            m_characterNameText.text = info.m_characterName;
            // The level is shown as a plain number, with no prefix.
            m_characterLevelText.text = info.m_characterLevel.ToString();
            // The guild tag shows only when the member has a guild (id not 0) with a non-empty
            // code name. For example, code name ABC gives "[ABC]", while guild id 0 gives an empty
            // text whatever the name is.
            m_guildCodeNameText.text = info.m_guildId == 0 || string.IsNullOrEmpty(info.m_guildCodeName)
                ? string.Empty
                : string.Format("[{0}]", info.m_guildCodeName);
        }

        /// <summary>
        /// Whether the member is in space ("InSpace") or docked in a station ("InStation").
        /// </summary>
        public void SetCharacterPosState(bool isInSpace)
        {
            m_characterPosStateCtrl.SetToUIStateExtra(isInSpace ? "InSpace" : "InStation");
        }

        /// <summary>
        /// A member in a station has no ship out: the ship part shows empty.
        /// </summary>
        public void SetPlayerShipExistence(bool hasShip)
        {
            m_shipInfoStateCtrl.SetToUIStateExtra(hasShip ? "HasShip" : "NoShip");
        }

        public void SetShipInfo(Sprite shipIcon, Sprite shipTypeIcon, Sprite shipBgIcon, string shipName, string shipTypeName,
            RankType shipRank, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The ship icon, type icon and background are set exactly as passed, null included;
            // only the rank sprite is looked up here.
            m_shipIconImage.sprite = shipIcon;
            m_shipTypeIconImage.sprite = shipTypeIcon;
            m_shipBgImage.sprite = shipBgIcon;
            m_shipNameText.text = shipName;
            m_shipTypeNameText.text = shipTypeName;
            // The rank image is shown only if the rank maps to a non-empty resource path; its
            // sprite is taken from the same resource dictionary.
            var rankResPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(shipRank);
            m_shipRankImage.gameObject.SetActive(!string.IsNullOrEmpty(rankResPath));
            m_shipRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, rankResPath);
        }

        public void SetSolarSystemName(string solarSystemName)
        {
            m_solarSystemNameText.text = solarSystemName;
        }

        /// <summary>
        /// Forgets the member this card showed; the panel's listeners stay, the panel drops its
        /// own subscribers.
        /// </summary>
        public override void Clear()
        {
            // Reset so that a reused card does not report the previous member's id.
            m_teamMemberGameUserId = null;
            m_isSelfInfoItemUI = false;
            base.Clear();
        }

        private void OnCharacterInfoButtonClick(UIControllerBase ctrl)
        {
            // A click with no listener does nothing; a listener receives this card, not the
            // clicked button.
            if (EventOnCharacterInfoButtonClick != null)
            {
                EventOnCharacterInfoButtonClick(this);
            }
        }

        private void OnShipInfoButtonClick(UIControllerBase ctrl)
        {
            if (EventOnShipInfoButtonClick != null)
            {
                EventOnShipInfoButtonClick(this);
            }
        }

        private void OnSolarSystemInfoButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSolarSystemInfoButtonClick != null)
            {
                EventOnSolarSystemInfoButtonClick(this);
            }
        }

        private void OnMoveToPlayerPosButtonClick(UIControllerBase ctrl)
        {
            // Can only come from a card whose move-to button is still active, so a card set to
            // self never raises it.
            if (EventOnMoveToPlayerPosButtonClick != null)
            {
                EventOnMoveToPlayerPosButtonClick(this);
            }
        }
    }
}
