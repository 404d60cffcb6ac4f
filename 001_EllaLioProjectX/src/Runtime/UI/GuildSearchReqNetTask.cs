/*
 * Searches guilds by a key string, with a flag sent alongside it to the player context, and
 * collects the GuildSimplestInfo entries delivered by the acknowledgement event. StartNetWorking
 * sends the search. The handler attached in RegisterNetworkEvent appends the results and stops the
 * task, and GuildSimplestInfoList returns them to the caller.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildSearchReqNetTask : NetWorkTransactionTask
    {
        private string m_key;
        private bool m_searchName;
        private List<GuildSimplestInfo> m_guildSimplestInfoList;

        public GuildSearchReqNetTask(string key, bool searchName) : base(10f, true, false, false)
        {
            m_key = key;
            m_searchName = searchName;
            // Allocated here and never reassigned, so the getter never returns null, even if the
            // task stops before any acknowledgement.
            m_guildSimplestInfoList = new List<GuildSimplestInfo>();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnGuildSearchAck += OnGuildSearchAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnGuildSearchAck -= OnGuildSearchAck;
            }
        }
        
        protected override bool StartNetWorking()
        {
             base.StartNetWorking();
             ProjectXPlayerContext playerCtx =
                 GameManager.Instance.PlayerContext as ProjectXPlayerContext;
             // Fails when the player context is missing or not a ProjectXPlayerContext; otherwise
             // success is whatever SendGuildSearchReq returns.
             return playerCtx != null && playerCtx.SendGuildSearchReq(m_key, m_searchName);
        }

        private void OnGuildSearchAck(List<GuildSimplestInfo> guildSimplestInfoList)
        {
            // AddRange throws on a null list, so the acknowledgement is expected to deliver a
            // list, possibly empty.
            m_guildSimplestInfoList.AddRange(guildSimplestInfoList);
            Stop();
        }

        public List<GuildSimplestInfo> GuildSimplestInfoList
        {
            get { return m_guildSimplestInfoList; }
        }
    }
}
