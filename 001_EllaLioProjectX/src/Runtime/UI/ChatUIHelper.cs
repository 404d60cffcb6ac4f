/*
 * Builds display strings for chat and announcements from config rows and string tables, and pushes
 * system messages into whichever chat views are open. Every method first reads its own
 * DelegateBridge field; when that field is set, the call is handed to the bridge and the body is
 * skipped. Without a bridge, the methods read config through ConfigDataHelper and localized text
 * through StringFormatUtil. Item attachments go through the store-item name lookup, and the ban
 * tip reads the chat logic block through the cached player context. No other state is shared, and
 * no call order is needed.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.Runtime.SDK;
    using EllaLio.ProjectX.PlayerContext;
    using IL;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Stateless helper: the instance constructor only offers its bridge a hook, and all the real
    /// work is in static members.
    /// </summary>
    public class ChatUIHelper
    {
        /// <summary>
        /// One bridge slot per method; each stays null unless assigned elsewhere, and a null slot
        /// means the method's own body runs.
        /// </summary>
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_get_PlayerCtx;
        private static DelegateBridge __Hotfix_GetAnnouncementString;
        private static DelegateBridge __Hotfix_AddMsgToChat;
        private static DelegateBridge __Hotfix_ConvertContentToView;
        private static DelegateBridge __Hotfix_GetStoreItemName;
        private static DelegateBridge __Hotfix_GetChatMsgNameText;
        private static DelegateBridge __Hotfix_GetBannedStr;

        public ChatUIHelper()
        {
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
        }

        /// <summary>
        /// Resolves the current player context from GameManager on every read, so it reflects
        /// whatever context is active at call time. The result is null when that context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private static ProjectXPlayerContext PlayerCtx
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_PlayerCtx;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp3957();
                }
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Returns null when systemMessageId has no config row, so callers must handle a missing
        /// announcement. Server-push messages ignore the template and localize the raw content,
        /// which is expected to be GM JSON. All other types fill the configured string-table
        /// template using the row's parameter type list together with formatStringParamInfos.
        /// </summary>
        public static string GetAnnouncementString(int systemMessageId, string content, List<FormatStringParamInfo> formatStringParamInfos)
        {
            DelegateBridge bridge = __Hotfix_GetAnnouncementString;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp4398(systemMessageId, content, formatStringParamInfos);
            }
            ConfigDataSystemMessage configDataSystemMessage = ConfigDataHelper.ConfigDataLoader.GetConfigDataSystemMessage(systemMessageId);
            if (configDataSystemMessage != null)
            {
                if (configDataSystemMessage.Type == SystemMessageType.SystemMessageType_ServerPush)
                {
                    return SDKHelper.GetCurrLocalizationStringFromGMJsonStr(content);
                }
                // The template comes from ContentStrKey, and the param type list and infos are
                // expected to line up with its placeholders.
                string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSystemMessage.ContentStrKey);
                string announcement = StringFormatUtil.ParseFormatString(stringInDefaultStringTable, configDataSystemMessage.FormatStringParamTypeList, formatStringParamInfos);
                return announcement;
            }
            return null;
        }

        /// <summary>
        /// The text always lands in the system channel list first, whatever channel is passed. The
        /// channel argument only reaches the two scene chat views, and each view gets it only if
        /// its UI task is currently found by name.
        /// </summary>
        public static void AddMsgToChat(string msg, ChatChannel channel)
        {
            DelegateBridge bridge = __Hotfix_AddMsgToChat;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp2932(msg, channel);
                return;
            }
            ChatUITask.AddSysMessageToAppointChannel(ChatChannel.Sys, msg, true);
            // Either task can be absent, for example when the player is in neither scene; the null
            // checks let the message go only to the views that exist.
            SolarSystemUITask task = EllaLio.ZendaNex.Runtime.UI.UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (task != null)
            {
                task.AddMsgToChat(msg, channel);
            }
            SpaceStationUITask spaceStationTask = EllaLio.ZendaNex.Runtime.UI.UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true) as SpaceStationUITask;
            if (spaceStationTask != null)
            {
                spaceStationTask.AddMsgToChat(msg, channel);
            }
        }

        /// <summary>
        /// Maps each attachment kind to a short label, usually wrapped in square brackets, for
        /// display in a chat line. Item, Location, Ship, DelegateMission, Guild, SailReport and
        /// GuildBattleReport check the cast and yield an empty string on a mismatch. Player,
        /// TeamInvite, KillRecord and Text cast directly and rely on m_contentType matching the
        /// object's class. Unlisted kinds return an empty string.
        /// </summary>
        public static string ConvertContentToView(ChatInfo chatInfo)
        {
            DelegateBridge bridge = __Hotfix_ConvertContentToView;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp33(chatInfo);
            }
            switch (chatInfo.m_contentType)
            {
                case ChatContentType.Item:
                {
                    ChatContentItem item = chatInfo as ChatContentItem;
                    if (item != null)
                    {
                        return string.Format("[{0}]", GetStoreItemName(item.m_configId, item.m_type));
                    }
                    return string.Empty;
                }
                case ChatContentType.Location:
                {
                    ChatContentLocation location = chatInfo as ChatContentLocation;
                    if (location != null)
                    {
                        // An unknown solar system id gives no label, and the case yields an empty
                        // string rather than empty brackets.
                        GDBSolarSystemInfo gDBSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(location.m_solarSystemId);
                        if (gDBSolarSystemInfo != null)
                        {
                            return string.Format("[{0}]", StarMapUIHelper.GetSolarSystemName(gDBSolarSystemInfo));
                        }
                    }
                    return string.Empty;
                }
                case ChatContentType.Player:
                {
                    string playerInfoTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_PlayerInfomation, new object[0]);
                    // The localized tag follows the name with no separator, e.g. name "Pilot" and
                    // tag "Info" give "[PilotInfo]".
                    return string.Format("[{0}{1}]", (chatInfo as ChatContentPlayer).m_playerName, playerInfoTag);
                }
                case ChatContentType.TeamInvite:
                {
                    string teamTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_Team, new object[0]);
                    return string.Format("[{0}{1}]", (chatInfo as ChatContentTeamInvite).m_playerName, teamTag);
                }
                case ChatContentType.Ship:
                {
                    string shipTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChatTag_Ship, new object[0]);
                    ChatContentShip ship = chatInfo as ChatContentShip;
                    if (ship != null)
                    {
                        ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(ship.m_shipConfId);
                        string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSpaceShipInfo.NameStrKey);
                        // Produces "[tag:shipType-customName]", e.g. "[Ship:Frigate-Pilot's
                        // Ride]", with the type name looked up from the ship config's NameStrKey.
                        return string.Format("[{0}:{1}-{2}]", shipTag, stringInDefaultStringTable, ship.m_shipName);
                    }
                    return string.Empty;
                }
                case ChatContentType.KillRecord:
                {
                    string killRecordTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_KillRecord, new object[0]);
                    // The label names the losing player from the kill record, not the sender.
                    return string.Format("[{0}{1}]", (chatInfo as ChatContentKillRecord).m_killRecordInfo.m_losserInfo.m_playerName, killRecordTag);
                }
                case ChatContentType.DelegateMission:
                {
                    ChatContentDelegateMission mission = chatInfo as ChatContentDelegateMission;
                    if (mission != null)
                    {
                        string delegateMissionTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_DelegateMission, new object[0]);
                        // Uses the sender's name from the common player info, not a field of the
                        // mission itself.
                        return string.Format("[{0}{1}]", chatInfo.m_playerInfo.m_name, delegateMissionTag);
                    }
                    return string.Empty;
                }
                case ChatContentType.Guild:
                {
                    ChatContentGuild guild = chatInfo as ChatContentGuild;
                    if (guild != null)
                    {
                        // Guild code name and full name go into two separate bracket pairs, e.g.
                        // "[ABC][Alpha Corp]".
                        return string.Format("[{0}][{1}]", guild.m_guildCodeName, guild.m_guildName);
                    }
                    break;
                }
                case ChatContentType.SailReport:
                {
                    ChatContentSailReport report = chatInfo as ChatContentSailReport;
                    if (report != null)
                    {
                        // The localized string itself serves as the format template, and the
                        // player name fills its first placeholder.
                        return string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SailReportBySomeone, new object[0]), report.m_playerName);
                    }
                    break;
                }
                case ChatContentType.GuildBattleReport:
                {
                    ChatContentGuildBattleReport battleReport = chatInfo as ChatContentGuildBattleReport;
                    if (battleReport != null)
                    {
                        // The war report template takes two arguments, the solar system name and
                        // the target description built from battle type and building type.
                        string guildBattleReportInfo = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChatLink_WarReport, new object[] { CommonLogicUtil.GetSolarSystemName(battleReport.m_solarSystemId), GuildUIHelper.GetWarDestStr(battleReport.m_battleType, battleReport.m_relativeBuildingType) });
                        return guildBattleReportInfo;
                    }
                    break;
                }
                case ChatContentType.Text:
                    return (chatInfo as ChatContentText).m_text;

                case ChatContentType.Voice:
                {
                    // Voice messages show a fixed label read through config string-table id 0xd8,
                    // so they have no per-message text.
                    return string.Format("[{0}]", ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(0xd8).ValueStrKey));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the item's config object by id and type, then asks the client helper for its
        /// name key. A null key gives an empty string, so an unresolvable item shows as "[]" in
        /// ConvertContentToView.
        /// </summary>
        public static string GetStoreItemName(int configId, StoreItemType itemType)
        {
            DelegateBridge bridge = __Hotfix_GetStoreItemName;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp4399(configId, itemType);
            }
            object storeItemConfigData = LBStoreItem.GetStoreItemConfigData(configId, itemType);
            string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, storeItemConfigData);
            if (itemNameStringKey != null)
            {
                return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the chat line prefix from a short channel tag and an optional sender name. With
        /// name "Pilot" on the team channel, the result is "[Team]Pilot: "; with a null or empty
        /// name it is just "[Team]". Channels without a case keep the empty tag and give "[]" or
        /// "[]Pilot: ".
        /// </summary>
        public static string GetChatMsgNameText(ChatChannel chatChannel, string name = null)
        {
            DelegateBridge bridge = __Hotfix_GetChatMsgNameText;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp4400(chatChannel, name);
            }
            string channelTag = string.Empty;
            switch (chatChannel)
            {
                case ChatChannel.Team:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_Team_Short, new object[0]);
                    break;

                case ChatChannel.Wisper:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_Wisper_Short, new object[0]);
                    break;

                case ChatChannel.Local:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_Local_Short, new object[0]);
                    break;

                case ChatChannel.SolarSystem:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SolarSystem_Short, new object[0]);
                    break;

                case ChatChannel.StarField:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_StarField_Short, new object[0]);
                    break;

                case ChatChannel.Alliance:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_Alliance_Short, new object[0]);
                    break;

                case ChatChannel.Guild:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_Guild_Short, new object[0]);
                    break;

                // The system channel returns early, so any name passed is dropped and no colon
                // suffix is added.
                case ChatChannel.Sys:
                    channelTag = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_System_Short, new object[0]);
                    return string.Format("[{0}]", channelTag);
            }
            if (string.IsNullOrEmpty(name))
            {
                return string.Format("[{0}]", channelTag);
            }
            return string.Format("[{0}]{1}: ", channelTag, name);
        }

        /// <summary>
        /// Returns an empty string when the player context has no LogicBlockChatClient. Otherwise
        /// it formats the banned-tip template with the time left until the ban ends, measured
        /// against local DateTime.Now.
        /// </summary>
        public static string GetBannedStr()
        {
            DelegateBridge bridge = __Hotfix_GetBannedStr;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp91();
            }
            LogicBlockChatClient client = PlayerCtx.GetLBChat() as LogicBlockChatClient;
            if (client != null)
            {
                DateTime bannedTime = client.GetBannedTime();
                string stringInStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ChatBannedTip, new object[0]);
                TimeSpan remaining = bannedTime - DateTime.Now;
                string remainingHours;
                // Above 54 minutes, whole hours are shown, rounded by "f0": 55 minutes is 0.917
                // hours, which shows as "1", and 150 minutes shows as "3".
                if (remaining.TotalMinutes > 54)
                {
                    remainingHours = remaining.TotalHours.ToString("f0");
                }
                else
                {
                    // At 54 minutes or less, the time is rounded up to the next tenth of an hour.
                    // For 20 minutes, 20/6 is 3.33, ceil gives 4, and /10 gives "0.4". For 54
                    // minutes the result is exactly "0.9", which joins smoothly with the hours
                    // branch.
                    float minutes = Mathf.Ceil((float)remaining.TotalMinutes / 6f) / 10f;
                    remainingHours = minutes.ToString("f1");
                }
                return string.Format(stringInStringTableWithId, remainingHours);
            }
            return string.Empty;
        }
    }
}
