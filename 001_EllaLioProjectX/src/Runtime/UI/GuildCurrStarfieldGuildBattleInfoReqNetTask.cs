using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Asks for guild battle status of one star field and finishes on the next guild battle ack.
    /// </summary>
    public class GuildCurrStarfieldGuildBattleInfoReqNetTask : NetWorkTransactionTask
    {
        readonly int m_starFieldId;
        readonly uint m_dataVersion;

        /// <summary>
        /// Result code of the last guild battle ack received by this task.
        /// </summary>
        public int Result { get; private set; }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnGuildCurrStarfieldGuildBattleInfoAck += OnGuildCurrStarfieldGuildBattleInfoAck;

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            // This uses a direct cast, which throws if the player context is another type, where
            // the "as" in RegisterNetworkEvent would give null.
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildCurrStarfieldGuildBattleInfoAck -= OnGuildCurrStarfieldGuildBattleInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            return pc.SendGuildCurrStarfieldGuildBattleInfoReq(m_starFieldId, m_dataVersion);
        }

        /// <summary>
        /// The result code is kept in Result, so the caller can tell whether the server reported
        /// success or failure after the task stops.
        /// </summary>
        void OnGuildCurrStarfieldGuildBattleInfoAck(int result)
        {
            Result = result;
            Stop();
        }
    }
}
