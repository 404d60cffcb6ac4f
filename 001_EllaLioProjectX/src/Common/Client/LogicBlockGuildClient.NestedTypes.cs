/*
 * Defines helper types nested in LogicBlockGuildClient. One caches a guild's message board with a
 * check for more messages and soft deletion. Another holds the guild join apply list with a
 * version number. Two enums cover member list columns and sort arrows. A per-operation cooldown
 * timer covers guild fleet operations.
 */
#region using

using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

#endregion using


using EllaLio.ZendaNex.Runtime.Resource;



namespace EllaLio.ProjectX.Common.Client
{
    public partial class LogicBlockGuildClient : LogicBlockGuildBase
    {

        #region MessageBoard

        public class GuildMessageCacheInfo
        {
            public UInt32 guildId = 0;

            public GuildMessageBoardInfo listInfo = new GuildMessageBoardInfo();

            public DateTime earliestGuildMessageTime = DateTime.MinValue;
            /// <summary>
            /// Compares the last cached message's time with earliestGuildMessageTime: more remain
            /// while that message is later. An empty cache always reports more.
            /// </summary>
            public bool HasMore()
            {
                if(listInfo.m_messageList.Count > 0)
                {
                    return earliestGuildMessageTime < listInfo.m_messageList[listInfo.m_messageList.Count - 1].m_time;
                }
                return true;
            }

            /// <summary>
            /// Resets the version and earliest time too, so the cache looks as if nothing was ever
            /// loaded.
            /// </summary>
            public void Clear()
            {
                guildId = 0;
                listInfo.m_messageList.Clear();
                listInfo.m_version = 0;
                earliestGuildMessageTime = DateTime.MinValue;
            }

            /// <summary>
            /// Soft delete: the message stays in the list, flagged with the admin who removed it.
            /// Only the first match is marked and the version is bumped once. An unknown id leaves
            /// the version unchanged.
            /// </summary>
            public void Remove(UInt64 instanceId,string adminUserId,string adminName)
            {
                foreach(var item in listInfo.m_messageList)
                {
                    if(item.m_instanceId == instanceId)
                    {
                        item.m_delete = true;
                        item.m_deleteAdminGameUserId = adminUserId;
                        item.m_deleteAdminName = adminName;
                        listInfo.m_version ++;
                        break;
                    }
                }
            }

            /// <summary>
            /// Returns DateTime.MinValue when the cache is empty.
            /// </summary>
            public DateTime GetCacheLastGuildMessageTime()
            {
                if(listInfo.m_messageList.Count > 0)
                {
                    return listInfo.m_messageList[listInfo.m_messageList.Count - 1].m_time;
                }
                return DateTime.MinValue;
            }
        }



        #endregion


        #region GuildApply

        public class GuildApplyListInfo
        {
            /// <summary>
            /// Reset to 0 by Clear along with the list.
            /// </summary>
            public uint version = 0;

            public List<GuildJoinApplyViewInfo> applyList = new List<GuildJoinApplyViewInfo>();

            public void Clear()
            {
                applyList.Clear();
                version = 0;
            }
        }

        #endregion



        #region MemberTitleType

        /// <summary>
        /// Values run from 0 in declaration order, LastOnLine = 0 up to Grade = 5.
        /// </summary>
        public enum MemberTitleType
        {
            LastOnLine = 0,
            Job,
            Level,
            StationGalaxy,
            Contribution,
            Grade,
        }

        /// <summary>
        /// The sign shows the sort direction; Empty (0) shows no arrow.
        /// </summary>
        public enum MemberTitleArrowState
        {
            Down = -1,
            Empty = 0,
            Up = 1,
        }

        #endregion

        #region Operation CdTime

        /// <summary>
        /// m_nextOperationTime starts at DateTime.MinValue, so CheckOperationCdTime is true until
        /// UpdateNextOperationTime is first called. With an interval of 5, an update makes the
        /// check false for the next 5 seconds of local time.
        /// </summary>
        class GuildFleetOperationCDInfo
        {
            private GuildFleetOperationType m_operationType;
            private float m_intervalTime;
            private DateTime m_nextOperationTime;

            public GuildFleetOperationCDInfo(GuildFleetOperationType operationType, float intervalTime)
            {
                m_operationType = operationType;
                m_intervalTime = intervalTime;
            }

            public void UpdateNextOperationTime()
            {
                m_nextOperationTime = DateTime.Now.AddSeconds(m_intervalTime);
            }

            public bool CheckOperationCdTime()
            {
                // Strictly earlier, so at the exact cooldown end the operation is still blocked.
                return m_nextOperationTime < DateTime.Now;
            }

            public GuildFleetOperationType OperationType
            {
                get { return m_operationType; }
            }
        }



        #endregion

    }
}
