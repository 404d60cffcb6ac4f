/*
 * Renders one row of a delegate mission's invade and defense log: a localized message in InfoText,
 * plus time and date texts. Three setters fill the row. One takes an event record and formats it
 * by event type through GetInvadeEventLogString. One shows a "being invaded" notice for a player.
 * One summarizes lost items. Link clicks on InfoText reach OnPlayerNameClick, which resolves a
 * player from the last event record passed to SetInvadeInfo and forwards it to the handler set
 * through RegisterUIEvent.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;
using ClientCommonLogicUtil = EllaLio.ProjectX.Common.CommonLogicUtil;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Each setter overwrites all three texts of the row, except when an event record has an
    /// unlisted type; then the message text keeps its previous content.
    /// </summary>
    public class DelegateMissionInvadeInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Holds the formatted message. Its link clicks deliver an id string that OnPlayerNameClick
        /// switches on to pick which player to report.
        /// </summary>
        [AutoBind("./InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public TextExpand InfoText;

        /// <summary>
        /// Time of day from the same DateTime that fills the date text; every setter writes both
        /// together.
        /// </summary>
        [AutoBind("./TextGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text InvadeInfoTime;

        [AutoBind("./TextGroup/DateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text InvadeInfoDate;

        /// <summary>
        /// Only the event-record overload of SetInvadeInfo assigns this. The notice and loss
        /// setters leave it unchanged, so later link clicks still resolve against the last event
        /// record given.
        /// </summary>
        private DelegateMissionInvadeEventInfo m_invadeEventInfo;

        /// <summary>
        /// Raised with the player behind a clicked name link. RegisterUIEvent replaces its handlers
        /// instead of adding to them.
        /// </summary>
        public event Action<PlayerSimpleInfo> EventOnPlayerNameClick;

        /// <summary>
        /// The click subscription is made here, after base binding has run, because InfoText is
        /// only available once fields are bound.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            InfoText.onLinkClick.AddListener(OnPlayerNameClick);
        }

        /// <summary>
        /// Any handlers attached earlier are dropped before the new one is added. Calling this
        /// repeatedly therefore never stacks handlers.
        /// </summary>
        public void RegisterUIEvent(Action<PlayerSimpleInfo> onLinkClick)
        {
            if (this.EventOnPlayerNameClick != null)
            {
                EventOnPlayerNameClick = null;
            }
            EventOnPlayerNameClick += onLinkClick;
        }

        /// <summary>
        /// The record is stored first so that link clicks on the new message resolve players from
        /// it.
        /// </summary>
        public void SetInvadeInfo(DelegateMissionInvadeEventInfo invadeEventInfo)
        {
            m_invadeEventInfo = invadeEventInfo;
            DateTime time = invadeEventInfo.m_time;
            InvadeInfoTime.text = StringFormatUtil.GetTimeStringFromDateTime(time);
            InvadeInfoDate.text = StringFormatUtil.GetDateStringFromDateTime(time);
            // The eight listed types are exactly those GetInvadeEventLogString formats. Any other
            // type leaves InfoText showing whatever it held before, while time and date are still
            // updated.
            switch (invadeEventInfo.m_eventType)
            {
                case DelegateMissionInvadeEventType.DefensePlayerEnter:
                case DelegateMissionInvadeEventType.DefensePlayerLeave:
                case DelegateMissionInvadeEventType.DefensePlayerDead:
                case DelegateMissionInvadeEventType.DefenseCaptainDead:
                case DelegateMissionInvadeEventType.InvadePlayerEnter:
                case DelegateMissionInvadeEventType.InvadePlayerLeave:
                case DelegateMissionInvadeEventType.InvadePlayerDead:
                case DelegateMissionInvadeEventType.InvadeCaptainDead:
                    InfoText.text = GetInvadeEventLogString(invadeEventInfo);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses only the player's name as the single placeholder of the notice template. It does
        /// not store an event record, so clicks keep referring to the previous one.
        /// </summary>
        public void SetInvadeInfo(PlayerSimpleInfo invadePlayerInfo, DateTime tm)
        {
            InfoText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_BeInvading), invadePlayerInfo.m_playerName);
            InvadeInfoTime.text = StringFormatUtil.GetTimeStringFromDateTime(tm);
            InvadeInfoDate.text = StringFormatUtil.GetDateStringFromDateTime(tm);
        }

        /// <summary>
        /// Chooses a string-table template per event type and fills its placeholders in a fixed
        /// order. Ship names are localized from the config entry of the relevant ship id, and guild
        /// codes go through GetGuildCodeDisplay. Returns an empty string for types not handled
        /// here.
        /// </summary>
        private string GetInvadeEventLogString(DelegateMissionInvadeEventInfo invadeEventInfo)
        {
            string logString = string.Empty;
            switch (invadeEventInfo.m_eventType)
            {
                // Template arguments: player name, ship name, bracketed guild code.
                case DelegateMissionInvadeEventType.InvadePlayerEnter:
                    {
                        ConfigDataSpaceShipInfo shipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_relativePlayer.m_currShipId);
                        string shipName = StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
                        logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_InvadePlayerEnter), invadeEventInfo.m_relativePlayer.m_playerName, shipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                        break;
                    }
                // Killer priority is player first, then captain, then neither. Each branch picks
                // its own template with a different argument count: six when killed by a player,
                // five by a captain, three otherwise.
                case DelegateMissionInvadeEventType.InvadePlayerDead:
                    {
                        // Stays empty when no config entry exists for the ship id, so the name
                        // slot in the template is blank.
                        string shipName = string.Empty;
                        ConfigDataSpaceShipInfo shipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_relativePlayer.m_currShipId);
                        if (shipInfo != null)
                        {
                            shipName = StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
                        }

                        // These defaults stay empty on any branch that does not fill them.
                        string killerName = string.Empty;
                        string killerShipName = string.Empty;
                        string killerGuildCode = string.Empty;
                        if (invadeEventInfo.m_killerPlayerInfo != null)
                        {
                            killerName = invadeEventInfo.m_killerPlayerInfo.m_playerName;
                            killerGuildCode = GetGuildCodeDisplay(invadeEventInfo.m_killerPlayerInfo.m_guildCodeName);
                            ConfigDataSpaceShipInfo killerShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_killerPlayerInfo.m_currShipId);
                            if (killerShipInfo != null)
                            {
                                killerShipName = StringTableProvider.GetStringInDefaultStringTable(killerShipInfo.NameStrKey);
                            }

                            // Argument order: victim name, victim ship, killer name, killer ship,
                            // victim guild, killer guild.
                            logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_InvadePlayerDead_KillByPlayer), invadeEventInfo.m_relativePlayer.m_playerName, shipName, killerName, killerShipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName), killerGuildCode);
                        }
                        else if (invadeEventInfo.m_killerCaptainInfo != null)
                        {
                            // A captain has no stored name string; it is built from first and last
                            // name ids and the grand faction.
                            killerName = ClientCommonLogicUtil.GetNpcNameByNameId(invadeEventInfo.m_killerCaptainInfo.m_firstNameId, invadeEventInfo.m_killerCaptainInfo.m_lastNameId, invadeEventInfo.m_killerCaptainInfo.m_grandFaction);
                            ConfigDataSpaceShipInfo killerShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_killerCaptainInfo.m_currShipId);
                            if (killerShipInfo != null)
                            {
                                killerShipName = StringTableProvider.GetStringInDefaultStringTable(killerShipInfo.NameStrKey);
                            }

                            // Same order as the player-killer template, without a killer guild,
                            // since captains carry none here.
                            logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_InvadePlayerDead_KillByCaptain), invadeEventInfo.m_relativePlayer.m_playerName, shipName, killerName, killerShipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                        }
                        else
                        {
                            // Only the victim's name, ship and guild are given when no killer
                            // record is present.
                            logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_InvadePlayerDead_Other), invadeEventInfo.m_relativePlayer.m_playerName, shipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                        }
                        break;
                    }
                // Uses the relative captain record rather than the relative player. Template
                // arguments are captain name and ship name.
                case DelegateMissionInvadeEventType.InvadeCaptainDead:
                    {
                        string captainName = ClientCommonLogicUtil.GetNpcNameByNameId(invadeEventInfo.m_relativeCaptain.m_firstNameId, invadeEventInfo.m_relativeCaptain.m_lastNameId, invadeEventInfo.m_relativeCaptain.m_grandFaction);
                        ConfigDataSpaceShipInfo shipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_relativeCaptain.m_currShipId);
                        string shipName = StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
                        logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_InvadeCaptainDead), captainName, shipName);
                        break;
                    }
                // The leave template takes only the player name and guild code, with no ship
                // lookup.
                case DelegateMissionInvadeEventType.InvadePlayerLeave:
                    logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_InvadePlayerLeave), invadeEventInfo.m_relativePlayer.m_playerName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                    break;
                // Defense cases mirror the invade cases with the same arguments but defense
                // templates.
                case DelegateMissionInvadeEventType.DefensePlayerEnter:
                    {
                        ConfigDataSpaceShipInfo shipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_relativePlayer.m_currShipId);
                        string shipName = StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
                        logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_DefensePlayerEnter), invadeEventInfo.m_relativePlayer.m_playerName, shipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                        break;
                    }
                // Same killer priority and argument layouts as the invade death case, using the
                // defense templates.
                case DelegateMissionInvadeEventType.DefensePlayerDead:
                    {
                        string shipName = string.Empty;
                        ConfigDataSpaceShipInfo shipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_relativePlayer.m_currShipId);
                        if (shipInfo != null)
                        {
                            shipName = StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
                        }

                        string killerName = string.Empty;
                        string killerShipName = string.Empty;
                        string killerGuildCode = string.Empty;
                        if (invadeEventInfo.m_killerPlayerInfo != null)
                        {
                            killerName = invadeEventInfo.m_killerPlayerInfo.m_playerName;
                            killerGuildCode = GetGuildCodeDisplay(invadeEventInfo.m_killerPlayerInfo.m_guildCodeName);
                            ConfigDataSpaceShipInfo killerShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_killerPlayerInfo.m_currShipId);
                            if (killerShipInfo != null)
                            {
                                killerShipName = StringTableProvider.GetStringInDefaultStringTable(killerShipInfo.NameStrKey);
                            }

                            logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_DefensePlayerDead_KillByPlayer), invadeEventInfo.m_relativePlayer.m_playerName, shipName, killerName, killerShipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName), killerGuildCode);
                        }
                        else if (invadeEventInfo.m_killerCaptainInfo != null)
                        {
                            killerName = ClientCommonLogicUtil.GetNpcNameByNameId(invadeEventInfo.m_killerCaptainInfo.m_firstNameId, invadeEventInfo.m_killerCaptainInfo.m_lastNameId, invadeEventInfo.m_killerCaptainInfo.m_grandFaction);
                            ConfigDataSpaceShipInfo killerShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_killerCaptainInfo.m_currShipId);
                            if (killerShipInfo != null)
                            {
                                killerShipName = StringTableProvider.GetStringInDefaultStringTable(killerShipInfo.NameStrKey);
                            }

                            logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_DefensePlayerDead_KillByCaptain), invadeEventInfo.m_relativePlayer.m_playerName, shipName, killerName, killerShipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                        }
                        else
                        {
                            logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_DefensePlayerDead_KillByOther), invadeEventInfo.m_relativePlayer.m_playerName, shipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                        }
                        break;
                    }
                // Mirrors the invade captain death case: captain name built from name ids, plus
                // ship name.
                case DelegateMissionInvadeEventType.DefenseCaptainDead:
                    {
                        string captainName = ClientCommonLogicUtil.GetNpcNameByNameId(invadeEventInfo.m_relativeCaptain.m_firstNameId, invadeEventInfo.m_relativeCaptain.m_lastNameId, invadeEventInfo.m_relativeCaptain.m_grandFaction);
                        ConfigDataSpaceShipInfo shipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_relativeCaptain.m_currShipId);
                        string shipName = StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
                        logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_DefenseCaptainDead), captainName, shipName);
                        break;
                    }
                // Unlike the invade leave case, this template also receives the ship name, as its
                // second argument.
                case DelegateMissionInvadeEventType.DefensePlayerLeave:
                    {
                        ConfigDataSpaceShipInfo shipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(invadeEventInfo.m_relativePlayer.m_currShipId);
                        string shipName = StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
                        logString = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_DefensePlayerLeave), invadeEventInfo.m_relativePlayer.m_playerName, shipName, GetGuildCodeDisplay(invadeEventInfo.m_relativePlayer.m_guildCodeName));
                        break;
                    }
            }

            return logString;
        }

        /// <summary>
        /// Shows one loss line. The item name is taken from the first entry, and the count sums
        /// every entry whose item type matches that entry's type, regardless of id. Example:
        /// entries (typeA, id1, 3), (typeA, id2, 2), (typeB, id3, 5) display the name of id1 with a
        /// count of 5. A null or empty list gives an empty name and 0.
        /// </summary>
        public void SetLossEventLogInfo(List<SimpleItemInfoWithCount> lossList, DateTime endTime)
        {
            string lossItemName = string.Empty;
            int lossCount = 0;
            if (lossList != null && lossList.Count > 0)
            {
                SimpleItemInfoWithCount simpleItemInfoWithCount = lossList[0];
                string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(simpleItemInfoWithCount.m_itemType, simpleItemInfoWithCount.m_id);
                // Looks the name up through the game manager's string table manager, rather than
                // the StringTableProvider used for ship names above.
                lossItemName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
                // The first entry is also visited by this loop, so its own count is included in
                // the total.
                foreach (SimpleItemInfoWithCount lossInfo in lossList)
                {
                    if (lossInfo.m_itemType == simpleItemInfoWithCount.m_itemType)
                    {
                        lossCount += lossInfo.m_count;
                    }
                }
            }

            // Placeholder 0 is the item name and 1 the summed count. The time and date come from
            // the end time passed in, not from any event record.
            InfoText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InvadeEvent_LossInfo), lossItemName, lossCount);
            InvadeInfoTime.text = StringFormatUtil.GetTimeStringFromDateTime(endTime);
            InvadeInfoDate.text = StringFormatUtil.GetDateStringFromDateTime(endTime);
        }

        /// <summary>
        /// Wraps a code in brackets, e.g. "ABC" becomes "[ABC]". Null or empty is returned
        /// unchanged; string.Format renders a null argument as an empty string, so the guild slot
        /// simply disappears.
        /// </summary>
        private string GetGuildCodeDisplay(string guildCodeName)
        {
            if (string.IsNullOrEmpty(guildCodeName))
            {
                return guildCodeName;
            }

            return string.Format("[{0}]", guildCodeName);
        }

        /// <summary>
        /// Maps a link id to a player from the stored record. "RelativePlayer" selects the subject
        /// of the event, and "KillerPlayer" selects the killing player. Any other id is ignored.
        /// </summary>
        private void OnPlayerNameClick(string typeStr)
        {
            switch (typeStr)
            {
                case "RelativePlayer":
                    // Clicks arriving with no registered handler do nothing.
                    if (EventOnPlayerNameClick != null)
                    {
                        EventOnPlayerNameClick(m_invadeEventInfo.m_relativePlayer);
                    }

                    break;
                case "KillerPlayer":
                    if (EventOnPlayerNameClick != null)
                    {
                        // When the kill came from a captain or from no recorded killer, this field
                        // can be null, and it is passed to the handler as is.
                        EventOnPlayerNameClick(m_invadeEventInfo.m_killerPlayerInfo);
                    }

                    break;
            }
        }
    }
}
