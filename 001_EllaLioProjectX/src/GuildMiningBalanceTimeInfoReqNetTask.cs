/*
 * Asks the server for the guild mining balance time and records the result code of its
 * acknowledgement. The ack handler is hooked to the player context only while the task is
 * registered, and the request carries no arguments. The ack stores its code in m_result and stops
 * the task for EventOnStop listeners.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

public class GuildMiningBalanceTimeInfoReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
{
    public int m_result;
    public GuildMiningBalanceTimeInfoReqNetTask()
        : base(10.0f, true, false, false)
    {
    }

    protected override void RegisterNetworkEvent()
    {
        base.RegisterNetworkEvent();
        var projectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        if (projectXPlayerCtx != null)
        {
            projectXPlayerCtx.EventOnGuildMiningBalanceTimeInfoAck += OnGuildMiningBalanceTimeInfoAck;
        }
    }

    protected override void UnregisterNetworkEvent()
    {
        base.UnregisterNetworkEvent();
        var projectXPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        if (projectXPlayerCtx != null)
        {
            projectXPlayerCtx.EventOnGuildMiningBalanceTimeInfoAck -= OnGuildMiningBalanceTimeInfoAck;
        }
    }

    protected override bool StartNetWorking()
    {
        base.StartNetWorking();
        var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        // False here means nothing was sent, because no ProjectXPlayerContext is active.
        return playerCtx == null ? false : playerCtx.SendGuildMiningBalanceTimeInfoReq();
    }

    private void OnGuildMiningBalanceTimeInfoAck(int result)
    {
        m_result = result;
        Stop();
    }

}
